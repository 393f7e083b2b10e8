/*
 * User control with a message text area and a button that toggles the area's visibility,
 * relabelling itself "Show Message" or "Hide Message" to match; showMessage fills the area's text.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
///		Summary description for HideableTextBox.
/// </summary>
public class HideableTextBox : System.Web.UI.UserControl
{
	protected System.Web.UI.WebControls.Panel Panel1;
	protected System.Web.UI.WebControls.Button OK;
	protected System.Web.UI.HtmlControls.HtmlTextArea MessageArea;

	bool OKClicked = false;
	
	protected void Page_Load(object sender, System.EventArgs e)
	{
		this.OK.Text = "Hide Message";
	}

	public void OnMouseOver(EventArgs e)
	{
		if (e.Equals(this.OK))
		{
			MessageArea.Visible = true;
		}

	}

	public void OnMouseExit(EventArgs e)
	{
		if (e.Equals(this.OK))
		{
			if (OKClicked == true)
			{
				MessageArea.Visible = false;
			}
		}
	}

	public void showMessage(String message)
	{
		MessageArea.Value = message;
	}

	/// <summary>
	/// Page_Load resets the label on every request, but this click handler runs after it, so the
	/// label set here is the one rendered.
	/// </summary>
	protected void OK_Click(object sender, System.EventArgs e)
	{
		if (MessageArea.Visible == true)
		{
			OK.Text = "Show Message";
			MessageArea.Visible = false;
		}
		else
		{
			OK.Text = "Hide Message";
			MessageArea.Visible = true;
		}

	}
}

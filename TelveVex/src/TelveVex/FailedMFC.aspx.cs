/*
 * Popup page for a failed add or update of a Measurable Fit Criterion. It picks one of two
 * messages from a session flag, and its OK button sends the user to AddReqVolere.aspx.
 */
namespace TelveVex
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for FailedMFC.
	/// </summary>
	public class FailedMFC : System.Web.UI.Page
	{
		#region Custom Control - Members
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button OKButton;
		#endregion

		/// <summary>
		/// The label is set only on the first request. When Session["NoUseCase"] is present, the
		/// use-case prompt is shown and the flag is removed, so later loads fall back to the
		/// general failure text.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
                if (!this.Page.IsPostBack)
                {
                    if (Session["NoUseCase"] != null)
                    {
                        Label1.Text = "Please enter a use case name first, before adding any requirements.";
                        Session.Remove("NoUseCase");
                    }
                    else
                    {
                        Label1.Text = "The Measurable Fit Crietia has not been added/updated - please contact systems administrator.";
                    }
                }
			}
			catch(Exception ex)
			{
				Response.Write(ex.ToString());
			}
		}

		protected void OKButton_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script language = Javascript>var win=window.close();</script>");
			Response.Redirect("AddReqVolere.aspx");
		}
	}
}

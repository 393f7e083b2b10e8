/*
 * Popup that shows the user-creation error message stored in session and removes it so that it
 * shows only once. If the message is missing, calling ToString on null throws. The catch then
 * stores the exception message and redirects to ErrorPage.aspx. Button1 closes the popup window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DBSelect_;

namespace TelveVex 
{
	/// <summary>
	/// Summary description for FailedUser.
	/// </summary>
	public class FailedUser : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button Button1;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//Put user code to initialize the page here
			try
			{
				if (!this.Page.IsPostBack)
				{
					Label1.Text = Session["ErrorMessageCreateUser"].ToString();
					Session.Remove("ErrorMessageCreateUser");
				}
			}
			catch (Exception exc)
			{
				Session["ErrorMsg"]=exc.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}
		
		protected void Button1_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}
	}
}

/*
 * Popup page that tells the user a requirement could not be saved. On the first load, a NoUseCase
 * session flag selects a message that asks for a use case name first. The flag is then removed so
 * that the message shows only once. Otherwise a general failure message is shown. OK closes the
 * window through written script.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TelveVex
{
	/// <summary>
	/// Summary description for FailedReq.
	/// </summary>
	public class FailedReq : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button OKButton;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//Put user code to initialize the page here
			try
			{
				if (!this.Page.IsPostBack)
				{
					if (Session["NoUseCase"]!=null)
					{
						Label1.Text = "Please enter a use case name first, before adding any requirements.";
						Session.Remove("NoUseCase");
					}
					else
					{
						Label1.Text = "The Requirement has not been added/updated - please contact systems administrator.";
					}
				}
			}
			catch(Exception exc)
			{
				// Only the message is kept, and the browser is sent to ErrorPage.aspx.
				Session["ErrorMsg"]=exc.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}
		protected void OKButton_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}
	}
}

/*
 * A confirmation page with an OK button whose handler reloads the windows that opened it and
 * closes itself. Load errors send the user to ErrorPage.aspx with the message in Session.
 */
namespace TelveVex
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class SuccessReq : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button OkButton;
  
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try{
				if (!Page.IsPostBack) {
				}
			}
			catch (Exception err) {
				// error has occured redirect user to error page
				Session["ErrorMsg"] = err.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		/// <summary>
		/// Reassigning location.href to its current value reloads the page. The first script does
		/// this for the opener, and the second for the opener's own opener.
		/// </summary>
		protected void OkButton_Click(object sender, System.EventArgs e) {
            Response.Write("<script language=JavaScript> var sLocation=opener.location.href;window.opener.location.href=sLocation;void(window.close()); </script>");
            Response.Write("<script language=JavaScript> var sLocation=opener.opener.location.href;window.opener.opener.location.href=sLocation;void(window.close()); </script>");
		}
	}
}

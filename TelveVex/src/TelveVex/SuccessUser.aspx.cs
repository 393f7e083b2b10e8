/*
 * Popup page that shows a message left in Session["PopUpMessage"], then on OK reloads the windows
 * that opened it and closes itself.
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
	/// Summary description for SuccessUser.
	/// </summary>
	public class SuccessUser : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Button OkButton;

		/// <summary>
		/// If no PopUpMessage is in session, the label keeps whatever text the page markup gives
		/// it. On an exception, the message is stored and the user goes to ErrorPage.aspx one
		/// folder up.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
                if (!this.Page.IsPostBack)
                {
                    if (Session["PopUpMessage"] != null)
                        Label1.Text = Session["PopUpMessage"].ToString();
                }
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"] = ex.Message;
                Response.Redirect("../ErrorPage.aspx");
			}
		}

		/// <summary>
		/// The first script reloads the opener by setting its URL to itself. The second does the
		/// same one level further up, for a popup that was opened from another popup.
		/// </summary>
		protected void OkButton_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script language=JavaScript> var sLocation=" +
                "opener.location.href;window.opener.location.href=sLocation;void(window.close()); </script>");
			Response.Write("<script language=JavaScript> var sLocation=" +
                "opener.opener.location.href;window.opener.opener.location.href=sLocation;void(window.close()); </script>");
		}
	}
}

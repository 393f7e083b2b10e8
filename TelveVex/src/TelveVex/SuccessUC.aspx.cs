/*
 * Confirmation page with no load logic; its OK button writes an inline script that closes the
 * browser window, saving nothing and leaving any session values unchanged.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TelveVex
{
	public class SuccessUC : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button OkButton;
		
		protected void Page_Load(object sender, System.EventArgs e)
		{		
		}

		protected void OkButton_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}
	}
}

/*
 * Confirmation page whose load does nothing; its OK button writes a script that closes the browser
 * window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DBSelect_;
using DBInsert_;
using DBDelete_;

namespace TelveVex
{
	public class SuccessPreQuery : System.Web.UI.Page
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

using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TelveVex
{
	/// <summary>
	/// Summary description for FailedUC.
	/// </summary>
	public class FailedUC : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button OKButton;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}

		protected void OKButton_Click(object sender, System.EventArgs e)
		{
			// Closes the popup that reports a failed use case update.
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}
	}
}

/*
 * Shows a failure page for a pre-query request: loading the page does nothing, and clicking OK
 * writes a script that asks the browser to close the current window.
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
	/// Summary description for failed_pre_query.
	/// </summary>
	public class FailedPreQuery : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button OKButton;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected void OKButton_Click(object sender, System.EventArgs e){
            // Browsers may ignore window.close() for a window that script did not open, so the
            // page can stay open after the click.
            Response.Write("<script language = Javascript>var win=window.close();</script>"); 
		}
	}
}

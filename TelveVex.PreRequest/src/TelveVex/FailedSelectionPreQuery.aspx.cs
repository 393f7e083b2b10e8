using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TelveVex
{
	/// <summary>
	/// FailedSelectionPreQuery class gives the designer/coder an HTML form to react to the failure
	/// while checking for prequery requests - either internal system error or invalid request.
	/// </summary>
	public class FailedSelectionPreQuery : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button OKButton;
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected void OKButton_Click(object sender, System.EventArgs e){
            // Closes the popup window from the client side; the server does nothing else on OK.
            Response.Write("<script language = Javascript>var win=window.close();</script>"); 
		}
	}
}

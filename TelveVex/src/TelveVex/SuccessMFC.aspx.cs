using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TelveVex 
{
	/// <summary>
	///		Summary description for SuccessMFC.
	/// </summary>
	public class SuccessMFC : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button OkButton;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//Put user code to initialize the page here
			try
			{
				// Nothing is set up on first load; any exception is traced.
				if (!this.Page.IsPostBack)
				{
				}
			}
			catch(Exception exc)
			{
				System.Diagnostics.Trace.TraceError(exc.ToString());
				Response.Write("An error occurred.");
			}
		}

		protected void OkButton_Click(object sender, System.EventArgs e)
		{
			// Closes the popup window this page was opened in, and returns the user to the window
			// that opened it.
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}
	}
}

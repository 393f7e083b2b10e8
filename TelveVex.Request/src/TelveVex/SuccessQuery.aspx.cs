/*
 * Page whose OK button picks the next step from Session "SelectedPatterns". When that key is set,
 * a script opening PatternMatching.aspx in a popup is written. Otherwise a script closing the
 * current window is written.
 */
namespace TelveVex
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	/// <summary>
	///		Summary description for SuccessQuery.
	/// </summary>
	public class SuccessQuery : System.Web.UI.Page
	{
		#region PROPERTIES DISPLAY
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button OkButton;
		#endregion

		#region PAGE_LOAD
		protected void Page_Load(object sender, System.EventArgs e)
		{
			
		}
		#endregion

		#region OKBUTTON_CLICK
		protected void OkButton_Click(object sender, System.EventArgs e)
		{
			// Response.Write in a click handler emits the script ahead of the rendered page
			// markup.
			if (Session["SelectedPatterns"]!=null )
				Response.Write ("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('PatternMatching.aspx','big','width=770,height=800,resizable=yes','true');</script>");
			else
				Response.Write ("<script language = Javascript>var win=window.close();</script>");
		}
		#endregion
	}
}

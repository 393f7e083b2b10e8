/*
 * Code-behind for an ASP.NET page whose load handler does nothing.
 */
using System;

namespace PreRequest
{
	public class _Default : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}

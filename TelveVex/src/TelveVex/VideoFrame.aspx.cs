using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TelveVex
{
	/// <summary>
	/// Summary description for VideoFrame.
	/// </summary>
	public class VideoFrame : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		/// <summary>
		/// Empty: the video to play is taken from Session["FileName"] and Session["FilePath"], set
		/// by Help.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}
	}
}

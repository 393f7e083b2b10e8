using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TelveVex
{
	/// <summary>
	/// Summary description for Message_aspx.
	/// </summary>
	public class message : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton OkButton;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if(!Page.IsPostBack)
				{
				}
			}
			catch(Exception error)
			{
				System.Diagnostics.Trace.TraceError(error.ToString());
				Response.Write("An error occurred.");
			}
		
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The click handler is wired before base.OnInit, so it is in place before the page
			// processes the postback.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.OkButton.Click += new System.Web.UI.ImageClickEventHandler(this.OkButton_Click);

		}
		#endregion

		#region 'Closing'
		/// <summary>
		/// OK button of the popup. It only writes the closing script and shows nothing else.
		/// </summary>
		private void OkButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The script runs in the popup when the response loads and closes that window.
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}
		#endregion

	}
}

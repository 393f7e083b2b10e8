namespace TelveVex
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Threading;
	using ClassComponents;

	/// <summary>
	///		Summary description for UploadForm.
	/// </summary>
	public class UploadForm : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label lblMsg;
        protected System.Web.UI.WebControls.Button btnSubmit;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// The session id is passed to the client script, which can poll the progress value
			// stored under that key.
			btnSubmit.Attributes.Add("OnClick","StartProcess('"+Session.SessionID.ToString()+"');");
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

		protected void btnSubmit_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				// About 30 seconds in total: 101 steps of 300 ms, storing progress 0 to 100 in
				// application state under this session's key.
				for (int i=0; i <= 100; i++)
				{
					Thread.Sleep(300);
					Application["progress_"+Session.SessionID] = i;
				}																	
				
				lblMsg.Text = "<h1>PROCES FINISHED!!</h1>";				
			}
		}
	}
}

namespace TelveVex
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using ClassComponents;
	using DBSelect_;
	using DBInsert_;

	/// <summary>
	/// Page with no controls or logic; loading it changes nothing.
	/// </summary>
	public class DelRequirements : System.Web.UI.Page
	{
		/// <summary>
		/// Nothing happens on load or postback.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{			
		}
	}
}

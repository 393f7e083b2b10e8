using System;
using System.Data.Odbc;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ClassComponents;
using skmDataGrid;
using DBSelect_;
using DBUpdate_;


namespace TelveVex
{
	public class ViewUseCases : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton SystemView;
		protected System.Web.UI.WebControls.ImageButton Logout;
		protected TelveVex.UseCaseDataGrid UseCaseDataGrid1;
		protected void Page_Load(object sender, System.EventArgs e)
		{

		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.SystemView.Click += new System.Web.UI.ImageClickEventHandler(this.SystemView_Click);
			this.Logout.Click += new System.Web.UI.ImageClickEventHandler(this.Logout_Click);
		}

		private void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			FormsAuthentication.SignOut();		
			System.Web.Security.Roles.DeleteCookie();		
			Response.Redirect("login.aspx");
		}

		private void SystemView_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("ViewSystems.aspx");
		}
	}
}

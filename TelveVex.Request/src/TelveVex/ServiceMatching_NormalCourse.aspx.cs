namespace TelveVex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Summary description for ServiceMatching_NormalCourse.
    /// </summary>
    public class ServiceMatching_NormalCourse : System.Web.UI.Page
	{
        /// <summary>
        /// Controls declared for the page markup; this page has no logic of its own.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Image Image1;
      

protected System.Web.UI.WebControls.DropDownList DropDownAgent1;
protected System.Web.UI.WebControls.TextBox TBoxAgent1;
protected System.Web.UI.WebControls.DropDownList DropDownAgent2;
protected System.Web.UI.WebControls.TextBox TBoxAgent2;

		/// <summary>
		/// Nothing is loaded here; the page relies only on its markup.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion


    }
}

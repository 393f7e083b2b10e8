using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace TelveVex
{
    public class ServiceMatching_System : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.DropDownList DropDownAgent1;
        protected System.Web.UI.WebControls.TextBox TBoxAgent1;
        protected System.Web.UI.WebControls.DropDownList DropDownAgent2;
        protected System.Web.UI.WebControls.TextBox TBoxAgent2;
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so any handlers it wires are in place before
        /// the page's own Init handlers.
        /// </summary>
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
        }
    }
}

using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.Odbc;

using XMLProc;
using PreRequest;
using ClassComponents;
using DBSelect_;

namespace TelveVex
{
    /// <summary>
    /// Displays just a big white rect: used for avoiding  closing the resource selection frame if the page id not yet available
    /// </summary>
    public class NoPage : System.Web.UI.Page
    {
        
        /// <summary>
        /// Nothing is rendered, so the frame stays open with a blank page until the real page is
        /// available.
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
            // The base OnInit is called after InitializeComponent so that any handlers wired there
            // are in place before Init fires.
            base.OnInit(e);
        }
		
        /// <summary>
        ///		Required method for DesignerCreated code. Do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
        
        }
        #endregion
    }
}

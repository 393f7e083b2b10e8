/*
 * Code-behind for a page with no content of its own: on load it sends the browser to the page
 * named in session under "src", or to AddManagement.aspx when nothing is stored there.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace TelveVex
{
    public class Content : System.Web.UI.Page
    {
        protected HtmlForm Form1;

         /// <summary>
        /// Page Load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string RedirPage = (string)Session["src"];
                if (RedirPage == null)
                {
                    RedirPage = "AddManagement.aspx";

                }
                Response.Redirect(RedirPage);
                
            }

            catch (Exception ex)
            {
                // If loading fails, the message is left in session under "ErrorMsg" and a script
                // is written that opens ErrorPage.aspx in a pop-up window.
                Session["ErrorMsg"] = ex.Message;
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
            }

        }
      
    
        ///<summary>
        ///Initialization
        ///</summary>
        ///<param name="e">The event data</param>
        protected override void OnInit(EventArgs e)
        {

            InitializeComponent();
            base.OnInit(e);
        }

       
        private void InitializeComponent()
        {   
        }
    }
}

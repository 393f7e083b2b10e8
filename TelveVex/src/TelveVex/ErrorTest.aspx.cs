/*
 * Test page that forces an exception, stores its message in session under "ErrorMsg" and opens
 * ErrorPage.aspx in a popup to show it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace TelveVex
{
    public class ErrorTest : System.Web.UI.Page
    {
        protected HtmlForm Form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try { 
                Response.Write ("hello");
                int a = 0;

                // a is zero, so this integer division throws DivideByZeroException and control
                // jumps to the catch after "hello" was written.
                Response.Write(9 / a);

            }

            catch (Exception ex)
            {

                Session["ErrorMsg"] = ex.Message;

                // newWindow is null in this script, so only window.open runs, opening a 670 by 385
                // window named big.
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");

               
            }
        }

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

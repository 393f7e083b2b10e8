/*
 * Popup page that shows an error message handed over through session state under "ErrorMsg", as
 * ErrorTest stores it, with an OK button that closes the window.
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
    public class ErrorPage : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected Label Label1;
        protected Button OKButton;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (Session["ErrorMsg"] != null)
                {
                    Label1.Text = Session["ErrorMsg"].ToString();
                    // Removing the entry makes each message show once; a later visit falls back to
                    // the generic text.
                    Session.Remove("ErrorMsg");
                }
                else
                    Label1.Text = "An error has occured.";
            }
            catch (Exception ex)
            {
                Label1.Text = "An error has occured.";
            }
        }

        protected void OKButton_Click(object sender, EventArgs e)
        {
            // Script sent to the browser closes this popup window.
            Response.Write("<script language = Javascript>var win=window.close();</script>");

        }
    }
}

/*
 * Explains why the service browser could not be created. A message left in Session["SBerror"] is
 * shown once and removed; otherwise a fixed message appears, and OK closes the window with client
 * script.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace TelveVex
{
    public class SBunavailable : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label error;
        protected System.Web.UI.WebControls.Button OKButton;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.Page.IsPostBack)
                {
                    if (Session["SBerror"] != null)
                    {
                        error.Text = Session["SBerror"].ToString();
                        // Removed after reading, so a later visit shows the default text.
                        Session.Remove("SBerror");
                    }
                    else
                    {
                        error.Text = "The service browser could not be generated - please contact systems administrator.";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the session falls back to the same fixed message.
                error.Text = "The service browser could not be generated - please contact systems administrator.";
            }
        }

        protected void OKButton_Click1(object sender, System.EventArgs e)
        {
            // Writes client script that closes the browser window.
            Response.Write("<script language = Javascript>var win=window.close();</script>");
        }
    }
}

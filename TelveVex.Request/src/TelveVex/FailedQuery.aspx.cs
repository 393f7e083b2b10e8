/*
 * Shows a failure message in a page that the user then closes. On first load, a message left in
 * session under "FailedQueryMessage" is shown and removed; without one, or on an exception, the
 * same generic text appears. The OK button writes a script that closes the browser window.
 */
namespace TelveVex
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class FailedQuery : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Button OKButton;

        /// <summary>
        /// Shows a one-time failure message from session, or generic text when none was set.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Postbacks, such as the OK click, leave the label text as it is.
                if (!Page.IsPostBack)
                {                   
                    if (Session["FailedQueryMessage"] != null)
                    {
                        Label1.Text = Session["FailedQueryMessage"].ToString();
                        // Removing the entry means a reload shows the generic text rather than the
                        // same message again.
                        Session.Remove("FailedQueryMessage");
                    }
                    else
                    {
                        Label1.Text = "The service request could not be processed - please contact systems administrator.";
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception while reading the session gives the same generic text as when no
                // message was set.
                Label1.Text = "The service request could not be processed - please contact systems administrator.";
            }
        }

        protected void OKButton_Click1(object sender, EventArgs ea)
        {            
            // Writes a script that closes the window. The page itself is not changed.
            Response.Write("<script language = Javascript>var win=window.close();</script>");             
        }
    }   
}

/*
 * Page that shows why a service request failed and lets the user close its window. On first load
 * it shows the message left in Session["FailedQueryMessage"] and removes it, so a reload shows the
 * generic administrator message instead. Any exception also falls back to that generic message.
 */
namespace TelveVex
{
    using System;
    using ClassComponents;
    using System.Collections.Generic;
    using System.Web.UI.HtmlControls;

    public class FailedViewServices : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Button OKButton;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                if (!Page.IsPostBack)
                {                   
                    if (Session["FailedQueryMessage"] != null)
                    {
                        Label1.Text = Session["FailedQueryMessage"].ToString();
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
                Label1.Text = "The service request could not be processed - please contact systems administrator.";
            }
        }

        protected void OKButton_Click(object sender, EventArgs ea)
        {            
            // The script closes the window only where the browser lets script close it, typically
            // a window that script opened.
            Response.Write("<script language = Javascript>var win=window.close();</script>");             
        }
    }   
}

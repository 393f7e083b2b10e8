using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class login : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Label lblMaintenance;
    protected System.Web.UI.WebControls.Login Login1;

    protected void Page_Load(object sender, EventArgs e)
    {

        // Any anonymous request carrying ReturnUrl is sent back to a bare login page, so the query string
        // never survives.
        if (!User.Identity.IsAuthenticated && Request.QueryString["ReturnUrl"] != null)
        {
            Response.Redirect("login.aspx");
        }

        // Authenticated users sent here with a ReturnUrl lack rights to that page.
        if (User.Identity.IsAuthenticated && Request.QueryString["ReturnUrl"] != null)
        {
            Response.Redirect("NotAuthorized.aspx");
        }
    }
    protected void LoginButton_Click(object sender, EventArgs e)
    {
    }
}

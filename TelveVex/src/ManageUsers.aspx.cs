/*
 * Ends the visitor's session in two ways. Logout abandons the session, signs out of forms
 * authentication, deletes the role cookie and sends the user to the login page. MainMenu only
 * abandons the session and returns to the default page.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ClassComponents;
using TelveVex;

public class ManageUsers : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.SiteMapPath SiteMapPath1;
    protected System.Web.UI.WebControls.ImageButton MainMenu;
    protected System.Web.UI.WebControls.ImageButton Logout;
    protected TelveVex.ListUsersControl ListUsersControl1;
    protected System.Web.UI.WebControls.Button SysGlossary;

    protected void Logout_Click(object sender, ImageClickEventArgs e)
    {
        Session.Abandon();
        FormsAuthentication.SignOut();
        Roles.DeleteCookie();
        Response.Redirect("../login.aspx");
    }
    protected void MainMenu_Click(object sender, ImageClickEventArgs e)
    {
        Session.Abandon();
        // Passing false lets the page finish instead of aborting the request thread at the
        // redirect.
        Response.Redirect("../default.aspx", false);
    }


}

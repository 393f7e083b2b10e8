/*
 * Admin menu page with logout and main-menu image buttons and buttons leading to user and role
 * management. Every load, postbacks included, is redirected at once to ManageUsers.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class _ManageMembership : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected ImageButton MainMenu;
    protected ImageButton Logout;
    protected Button ManageUsersButton;

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Redirect("ManageUsers.aspx");
    }
    protected void Logout_Click(object sender, ImageClickEventArgs e)
    {
        // Ends the session, drops the forms-authentication ticket and clears the cached role
        // cookie, in that order, before sending the user to the login page.
        Session.Abandon();
        FormsAuthentication.SignOut();
        Roles.DeleteCookie();
        Response.Redirect("../login.aspx");
    }
    protected void MainMenu_Click(object sender, ImageClickEventArgs e)
    {
        Session.Abandon();

        // Passing false lets the response keep running instead of ending it at once.
        Response.Redirect("../default.aspx", false);
    }
    protected void ManageUsersButton_Click(object sender, EventArgs e)
    {
        Response.Redirect("ManageUsers.aspx");
    }
    protected void ManageRolesButton_Click(object sender, EventArgs e)
    {
        Response.Redirect("ManageRoles.aspx");
    }   

}

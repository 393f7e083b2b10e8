/*
 * Code-behind for a menu page: one button sends the browser to ViewSystems.aspx and another to
 * ViewIStarModels.aspx, while the Logout image button ends the session and sign-in and returns to
 * login.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class MainMenu : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected ImageButton Logout;
    protected LoginView LoginView1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected override void OnInit(EventArgs e)
    {
        // The Logout click handler is attached here on every request, before base initialisation
        // runs.
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.Logout.Click += new System.Web.UI.ImageClickEventHandler(this.Logout_Click);
    }

    protected void UseCaseButton_Click(object sender, EventArgs e)
    {
        Response.Redirect("ViewSystems.aspx");
    }

    protected void IStarButton_Click(object sender, EventArgs e)
    {
        Response.Redirect("ViewIStarModels.aspx");
    }

    protected void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Abandoning the session and clearing the forms ticket and role cookie means the next
        // request arrives signed out.
        Session.Abandon();
        

        ////Sign out
        FormsAuthentication.SignOut();
        Roles.DeleteCookie();

        ////redirect
        Response.Redirect("login.aspx");


    }








}

using System;
using System.Web;
using System.Web.Security;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DBSelect_;
using DBUpdate_;
using DBDelete_;

namespace TelveVex
{
public class ListUsersControl : System.Web.UI.UserControl
{
    #region Members

    private MembershipUserCollection _MyUsers;
    protected skmDataGrid.PrettyDataGrid UsersGridView;
    protected System.Web.UI.WebControls.ImageButton Imagebutton3;
    protected System.Web.UI.WebControls.Label lblNewUser;
    protected System.Web.UI.WebControls.ImageButton AddUser;
    protected System.Web.UI.WebControls.ImageButton Del;
    protected System.Web.UI.WebControls.Label lblEditUser;
    protected System.Web.UI.WebControls.ImageButton EditUser;
    protected System.Web.UI.WebControls.Label BrowseLabel;
    protected System.Web.UI.WebControls.ImageButton BrowseButton;
    protected System.Web.UI.WebControls.ObjectDataSource allUsersDataSource;
    
    #endregion		

    protected void Page_Load(object sender, EventArgs e)
    {
		// The grid is rebound on every request, postbacks included, so that grid commands find
		// their rows.
		LoadUsersGrid();
		
		if (!IsPostBack)
        {
			// Restores the selection the user made before the page was last left.
			if(Session["UsersGridView.SelectedIndex"] != null)
	            UsersGridView.SelectedIndex = System.Convert.ToInt32(Session["UsersGridView.SelectedIndex"]);
        }
		
        if(HttpContext.Current.User.IsInRole("Project Manager"))
             lblNewUser.Text = "add User to Project...";
		else
             lblNewUser.Text = "add new User...";
			 		
        lblEditUser.Text = "edit User Details...";
		
        BrowseLabel.Text = "Select User Domains...";
    }
	
	override protected void OnInit(EventArgs e)
	{
		//
		// CODEGEN: This call is required by the ASP.NET Web Form Designer.
		//
		InitializeComponent();
		base.OnInit(e);
	}
		
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{    
		this.UsersGridView.ItemCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.UsersGridView_SelectItem);

	}
    protected void UsersGridView_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadUsersGrid();
    }
    protected void allUsersDataSource_Selected(object sender, ObjectDataSourceStatusEventArgs e)
    {
    }
	/// <summary>
	/// This method loads the users in the database into the Users gridview.
	/// If the user is in the Project Manager role, then those users that are in the ProjectManagerDetails table,
	/// will become available for the Project Manager to edit and see.
	/// </summary>
	protected void LoadUsersGrid() 
	{
		_MyUsers = new MembershipUserCollection();

		// A project manager sees only the users linked to them; every other role sees all users.
		if(HttpContext.Current.User.IsInRole("Project Manager"))
		     _MyUsers = GetUsersForProjectManager(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey);
		else
             _MyUsers = Membership.GetAllUsers();
			 
		UsersGridView.DataSource = _MyUsers;
        UsersGridView.DataBind();
		
	}
	
	/// <summary>
	/// If the user is in the Project Manager role, then return all the users that are in the ProjectManagerDetails table.
	/// The said Project Manager will become available for the Project Manager to edit and see.
	/// </summary>
	/// <param name="projectManagerID">The ProviderUserKey of the Project Manager</param>
	/// <returns></returns>
	protected MembershipUserCollection GetUsersForProjectManager(object projectManagerID)
	{
	    // Each returned key is resolved through Membership.GetUser; a linked key whose account
	    // was deleted is skipped.
	    DBSelect dbs = new DBSelect("useradmin");
        
        List<object> myList = dbs.GetUsersLinkedToProjectManager(projectManagerID);

        MembershipUserCollection theCollection = new MembershipUserCollection();
        
        foreach (object item in myList)
        {
						
			     MembershipUser user = Membership.GetUser(item);
			     if (user != null)
			         theCollection.Add(user);
						
        }
        
        return theCollection;
    }


    protected void AddUser_Click(object sender, ImageClickEventArgs e)
    {
		// A project manager links existing users to a project instead of creating accounts.
		if(HttpContext.Current.User.IsInRole("Project Manager"))
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('../Admin/SelectUsersToProject.aspx','big','width=780,height=555,resizable=yes','true');</script>");
        else
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('../Admin/CreateUser.aspx','big','width=470,height=355,resizable=yes','true');</script>");

        // Clears the current selection so the new popup does not act on a previously chosen user.
        UsersGridView.SelectedIndex = -1;
        Session.Remove("userName");
        Session.Remove("UsersGridView.SelectedIndex");
    }
    protected void UsersGridView_EditCommand(object source, DataGridCommandEventArgs e)
    {
        // Cell 0 holds the user name; ManageUser.aspx reads it from Session["userName"].
        Session["userName"] = e.Item.Cells[0].Text;
        Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ManageUser.aspx','big','width=670,height=545,resizable=yes','true');</script>");
    }
    protected void UsersGridView_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
        MembershipUser mu = Membership.GetUser(e.Item.Cells[0].Text);

        try
        {
			// A project manager only removes the link to the user. Other roles delete the account
			// and its related data.
			if(HttpContext.Current.User.IsInRole("Project Manager"))
            {
                DBDelete dbd = new DBDelete("useradmin");
	            Boolean res = dbd.DeleteUserLinkedToProjectManager(mu.ProviderUserKey, Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey);
            }
			else
			    Membership.DeleteUser(mu.UserName, true);
			    //aspnet_UsersInRoles table also deleted.
			
			UsersGridView.SelectedIndex = -1;
			Session.Remove("userName");
			Session.Remove("UsersGridView.SelectedIndex");

			// Only a delete that succeeded reloads the page; a failed one stays, so that the
			// browser runs the error popup script below instead of following a redirect.
			Response.Redirect(Server.HtmlEncode(Request.Path), false);
        }
        catch (Exception exc)
        {
			Session["ErrorMsg"] = exc.Message;
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('../ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
        }
    }
    protected void BrowseButton_Click(object sender, ImageClickEventArgs e)
    {
        // Clears the earlier domain selection before the explorer popup opens.
        Session.Remove("selectedInfo");
        Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('../Admin/DomainExplorer.aspx','explorer','width=722,height=810,resizable=no, scrollbars=yes','true');</script>");
    }
    protected void EditUser_Click(object sender, ImageClickEventArgs e)
    {
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ManageUser.aspx','big','width=670,height=545,resizable=yes','true');</script>");
    }
    //On Click of the User itemcell
    public void UsersGridView_SelectItem(object source, DataGridCommandEventArgs e)
    {
    
        try
        {
            Session["userName"] = e.Item.Cells[0].Text;
            // DataSetIndex is kept so that Page_Load can restore the selection on a later first
            // load.
            Session["UsersGridView.SelectedIndex"] = e.Item.DataSetIndex;
            UsersGridView.SelectedIndex = e.Item.DataSetIndex;
        }
        catch (Exception exc)
        {
			Session["ErrorMsg"]=exc.ToString();
            Response.Redirect("../ErrorPage.aspx");
        }
    }
    protected void AddUserToProject_Click(object sender, ImageClickEventArgs e)
    {
    }
}
}

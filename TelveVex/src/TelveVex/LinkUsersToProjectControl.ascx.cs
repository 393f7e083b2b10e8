/*
 * A user control that shows every membership user in a grid with a checkbox per row and links the
 * checked users to the signed-in user. On the first load the grid is bound to all users. When
 * Select is clicked, the checked rows become a list of user IDs looked up by name. That list goes
 * to DBInsert together with the current user's provider key, a success message is stored in
 * session, and the browser is sent to a success page. Cancel writes a script that closes the
 * browser window.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using skmDataGrid;
using System.Data.SqlClient;
using ClassComponents;
using DBInsert_;
using DBSelect_;
using DBUpdate_;




namespace TelveVex
{
    public class LinkUsersToProjectControl : System.Web.UI.UserControl
    {
        protected ArrayList selectedUsers;
        private MembershipUserCollection _MyUsers;
        protected PrettyDataGrid UsersGridView;
        protected Button btnSelectUsers;
        protected Button btnCancel;
        protected Label lblMessage;
        protected Label lblError;



        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is rebuilt on every request, and Page_Load runs before the click handler,
            // so it holds only the boxes checked in this postback.
            selectedUsers = new ArrayList();
            if (!Page.IsPostBack)
            {
                // Binding happens only on the first load; on postback the rows and their checkbox
                // states come back from view state.
                LoadUsersGrid();
            }


        }

        protected void LoadUsersGrid()
        {

            _MyUsers = new MembershipUserCollection();
            _MyUsers = Membership.GetAllUsers();

            // Bind the users' collection to the grid
            this.UsersGridView.DataSource = _MyUsers;
            this.UsersGridView.DataBind();
        }

        private void StoreSelectedUsers()
        {


            foreach (DataGridItem item in UsersGridView.Items)
            {
                if ((item.ItemType != ListItemType.Header) & (item.ItemType != ListItemType.Footer) & (item.ItemType != ListItemType.Pager)) //skip non-item rows)
                {
                    // The checkbox sits in the fourth cell, and the user name is read as the text
                    // of the first cell.
                    bool select = ((CheckBox)item.Cells[3].FindControl("cbUser")).Checked;
                    if (select)
                    {
                        string userName = item.Cells[0].Text;

                        DBSelect DBSelectUsers = new DBSelect("useradmin");
                        // Each checked row gets its own database lookup that turns the user name
                        // into an ID.
                        object userKey = DBSelectUsers.GetUserID(userName); //get user ID from user name
                        selectedUsers.Add(userKey);

                    }
                }
            }
            // An empty selection becomes null, which btnSelectUsers_Click uses as the sign that no
            // user was selected.
            if (selectedUsers.Count == 0)
                selectedUsers = null; 
        }


        

        protected void btnSelectUsers_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                   
                    StoreSelectedUsers();
                    if (selectedUsers != null)
                    {
                        DBInsert DBInsertLinkedUsers = new DBInsert("useradmin");
                        // The signed-in user's provider key is passed as a string, alongside the
                        // selected IDs.
                        Response.Write(DBInsertLinkedUsers.InsertUsersLinkedToProjectManager(selectedUsers, (Membership.GetUser(HttpContext.Current.User.Identity.Name)).ProviderUserKey.ToString()));
                        Session["PopUpMessage"] = "The User(s) have been linked successfully.";
                        Response.Redirect("../Admin/SuccessUser.aspx");
                    }
                    else
                        this.lblError.Text = "Select at least one User!";

                }
                catch (Exception ev)
                {
                    lblError.Text = ev.ToString();
                   

                }
              
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Write("<script language = Javascript>var win=window.close();</script>");

        }


    }

  

}

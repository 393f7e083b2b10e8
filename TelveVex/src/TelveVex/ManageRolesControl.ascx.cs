/*
 * User control that lists the application's roles and lets an admin add or delete them through the
 * ASP.NET Roles API. Each request clears both message labels. The list is filled on first load
 * only when role management is enabled, and after each add or delete it is reloaded from the
 * provider so it matches the stored roles.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace TelveVex
{
    public class ManageRolesControl : System.Web.UI.UserControl
    {
        protected TextBox txtRoleName;
        protected Label lblAddMessage;
        protected Button btnAddRole;
        protected ListBox lstRoles;
        protected Button btnDeleteRole;
        protected Label lblDeleteMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cleared on every request so a message shows only in the response to the action that
            // set it.
            lblAddMessage.Text = "";
            lblDeleteMessage.Text = "";

            if (!this.Page.IsPostBack)
            {
                if (System.Web.Security.Roles.Enabled)
                {
                    LoadListBox();
                }
            }
        }



        // Add the new role name to the list if the name
        // is not already in the list.
        protected void btnAddRole_Click(object sender, EventArgs e)
        {
            try
            {
                // ArgumentNullException derives from ArgumentException, so its catch must come
                // first; both show the same prompt, while other failures show their own message.
                // The text box is cleared only on success.
                Roles.CreateRole(txtRoleName.Text.ToString());

                LoadListBox();

                txtRoleName.Text = "";
            }
            catch (System.ArgumentNullException)
            {
                lblAddMessage.Text = "You must enter a Role name.";
            }
            catch (System.ArgumentException)
            {
                lblAddMessage.Text =
                    "You must enter a Role name.";
            }
            catch (Exception ex)
            {
                lblAddMessage.Text = ex.Message;
            }
        }



        // Remove the selected item(s) in the list.
        protected void btnDeleteRole_Click(object sender, EventArgs e)
        {
            // Each selected role is deleted on its own, so one failure doesn't stop the rest; the
            // label ends up with the result for the last selected role tried.
            foreach (ListItem li in lstRoles.Items)
            {
                if (li.Selected == true)
                {
                    try
                    {
                        Roles.DeleteRole(li.ToString());

                        lblDeleteMessage.Text = "Role deleted successfully!";
                    }
                    catch (Exception ex)
                    {
                        lblDeleteMessage.Text = ex.Message;
                    }
                }
            }
            // Reloaded after the loop, not inside it, so Items is not rebuilt while it is being
            // enumerated.
            LoadListBox();
        }



        // Load the ListBox by binding it to the
        // collection of role names.
        private void LoadListBox()
        {
            lstRoles.DataSource = Roles.GetAllRoles();
            lstRoles.DataBind();
        }

    }
}

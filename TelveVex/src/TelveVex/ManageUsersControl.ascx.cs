/*
 * User control for editing one membership account, chosen beforehand and named in session under
 * "userName"; without that name the visitor is sent to the error page. On first load it binds the
 * role checkboxes, fills the form from the membership record and ticks the roles the user holds.
 * Buttons update the profile and roles, delete the account along with a DBDelete call, reset the
 * password and display the new one, or close the window. Results go to lblError or lblMessage, or
 * to a pop-up success page through session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace TelveVex
{
    public class ManageUsersControl : System.Web.UI.UserControl
    {
        protected Label UsernameLabel;
        protected TextBox EmailText;
        protected Label AuthQuestion;
        protected Label LastLoginLabel;
        protected TextBox CommentText;
        protected CheckBox IsApprovedCheck;
        protected CheckBox IsLockedOutCheck;
        protected Repeater lstRoles;
        protected Button ActionUpdateUser;
        protected Button btnResetPassword;
        protected Button btnDeleteUser;
        protected Button btnCancel;
        protected Label lblMessage;
        protected Label lblError;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Every handler reads the user name from session, so the control does not run without
            // it.
            if (Session["userName"] != null)
            {
                if (!Page.IsPostBack)
                {

                    // Roles are bound first because SetRolesForUser walks lstRoles.Items, which
                    // stays empty until the repeater is data-bound.
                    LoadRolesDDL();

                    ToggleFields(true);

                    LoadSelectedUser();

                    SetRolesForUser();

                    // A dismissed confirm dialog returns false, which cancels the postback so the
                    // click handler never runs.
                    btnDeleteUser.Attributes.Add("onclick", "return confirm('Are you sure you want to Delete this user?');");

                    btnResetPassword.Attributes.Add("onclick", "return confirm('This will make the previous password unusable.  Do you want to continue?');");
                }
            }
            else
            {
                string SelectUser = "Please select a user first!";
                Session["ErrorMsg"] = SelectUser;
                Response.Redirect("../ErrorPage.aspx");
            }
        }

        /// <summary>
        /// Profile fields are saved first, and a failure there returns before any role changes;
        /// after the roles are updated, the checkboxes are reloaded from the role store.
        /// </summary>
        protected void ActionUpdateUser_Click(object sender, EventArgs e)
        {
            // Get selected user
            MembershipUser u = Membership.GetUser((string)Session["userName"]);

            // Update user with new values
            u.Email = EmailText.Text;
            u.Comment = CommentText.Text;
            // IsLockedOutCheck is not written back; it only displays the lock state loaded in
            // LoadSelectedUser.
            u.IsApproved = IsApprovedCheck.Checked;

            try
            {
                Membership.UpdateUser(u);
            }
            catch (Exception ex)
            {
                lblError.Text = ex.Message;
                return;
            }

            try
            {
                UpdateRoleMembership(u.UserName);
                SetRolesForUser();
                // Stored in session under "PopUpMessage" for the SuccessUser pop-up opened by the
                // script written next.
                Session["PopUpMessage"] = "The User has been updated successfully.";
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('../Admin/SuccessUser.aspx','big','width=670,height=385,resizable=yes','true');</script>");

            }
            catch (Exception ex)
            {
                lblError.Text = ex.Message;
            }
        }

        /// <summary>
        /// Removes the membership account with its related data, then calls
        /// DeleteUserInUsersInRoles through DBDelete for "useradmin" and writes that call's result
        /// into the response before the pop-up script.
        /// </summary>
        protected void btnDeleteUser_Click(object sender, EventArgs e)
        {
            // Get selected user
            MembershipUser u = Membership.GetUser((string)Session["userName"]);

            try
            {
                // Delete user
                Membership.DeleteUser(u.UserName, true); // delete associated data

                DBDelete_.DBDelete dbDel = new DBDelete_.DBDelete("useradmin");
                Response.Write(dbDel.DeleteUserInUsersInRoles(u.UserName).ToString());
                Session["PopUpMessage"] = "The User has been deleted successfully.";
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('../Admin/SuccessUser.aspx','big','width=670,height=385,resizable=yes','true');</script>");

            }
            catch (Exception ex)
            {
                lblError.Text = ex.Message;
            }
        }

        /// <summary>
        /// ResetPassword on the freshly read record generates the new password; any exception,
        /// MembershipPasswordException included, is shown in lblError and ends the handler.
        /// </summary>
        protected void btnResetPassword_Click(object sender, EventArgs e)
        {
            // Get selected user
            MembershipUser u = Membership.GetUser((string)Session["userName"]);

            string tempPassword;
            // Reset password
            MembershipUser tempUser = Membership.GetUser(u.UserName);
            try
            {
                tempPassword = tempUser.ResetPassword();
            }
            catch (MembershipPasswordException ex)
            {
                lblError.Text = ex.Message;
                return;
            }

            catch (Exception ex)
            {
                lblError.Text = ex.Message;
                return;
            }
            // A null result counts as failure; otherwise the HTML-encoded password is shown in
            // 10-point Courier New.
            if (tempPassword != null)
            {
                lblMessage.Font.Name = "Courier New";
                lblMessage.Font.Size = FontUnit.Point(10);
                lblMessage.Text = "Password reset. <br />Your new password is: " +
                  Server.HtmlEncode(tempPassword);
            }
            else
            {
                lblMessage.Text = "Password reset failed. Please re-enter your values and try again.";
            }
        }

        //Methods

        // Methods for Manage Users
        protected void LoadSelectedUser()
        {
            // Get selected user
            MembershipUser u = Membership.GetUser((string)Session["userName"]);

            // Update form
            UsernameLabel.Text = u.UserName;
            AuthQuestion.Text = u.PasswordQuestion;
            LastLoginLabel.Text = u.LastLoginDate.ToShortDateString();
            EmailText.Text = u.Email;
            CommentText.Text = u.Comment;
            IsApprovedCheck.Checked = u.IsApproved;
            IsLockedOutCheck.Checked = u.IsLockedOut;

            ToggleFields(true);
        }

        /// <summary>
        /// true enables the editable fields and the three action buttons and shows the role list,
        /// and false disables and hides them; the user name, question, last login and lock checkbox
        /// are untouched.
        /// </summary>
        protected void ToggleFields(bool enableFields)
        {
            if (enableFields)
            {
                EmailText.Enabled = true;
                CommentText.Enabled = true;
                IsApprovedCheck.Enabled = true;
                btnDeleteUser.Enabled = true;
                ActionUpdateUser.Enabled = true;
                btnResetPassword.Enabled = true;
                lstRoles.Visible = true;
            }
            else
            {
                EmailText.Enabled = false;
                CommentText.Enabled = false;
                IsApprovedCheck.Enabled = false;
                btnDeleteUser.Enabled = false;
                ActionUpdateUser.Enabled = false;
                btnResetPassword.Enabled = false;
                lstRoles.Visible = false;
            }
        }

        /// <summary>
        /// Empties the display fields and both message labels and unticks the two account
        /// checkboxes; the role checkboxes are left as they are.
        /// </summary>
        protected void ClearFields()
        {
            UsernameLabel.Text = "";
            AuthQuestion.Text = "";
            LastLoginLabel.Text = "";
            EmailText.Text = "";
            CommentText.Text = "";
            IsApprovedCheck.Checked = false;
            IsLockedOutCheck.Checked = false;
            lblMessage.Text = "";
            lblError.Text = "";
        }
        //methods

        protected void LoadRolesDDL()
        {
            // With the role manager off nothing is bound, lstRoles stays empty, and
            // SetRolesForUser and UpdateRoleMembership then do nothing.
            if (Roles.Enabled)
            {
                string[] roles = Roles.GetAllRoles();
                // Roles without "administrator" and "Project Manager"
                if (HttpContext.Current.User.IsInRole(@"Project Manager"))
                {
                    List<string> roles1 = new List<string>();

                    foreach (string role in roles)
                    {
                        if (!role.Equals("administrator") && !role.Equals(@"Project Manager"))
                        {
                            roles1.Add(role);
                        }
                    }

                    lstRoles.DataSource = roles1;
                }
                else
                {
                    lstRoles.DataSource = roles;
                }

                lstRoles.DataBind();
            }
        }

        /// <summary>
        /// All boxes are unticked first, then each box whose Text equals one of the user's roles is
        /// ticked after a second IsUserInRole lookup.
        /// </summary>
        protected void SetRolesForUser()
        {
            // Get selected user
            MembershipUser u = Membership.GetUser((string)Session["userName"]);

            string[] roles = Roles.GetRolesForUser(u.UserName);

            // Clear role checkboxes
            foreach (RepeaterItem lstRoleItem in lstRoles.Items)
            {
                // Each repeater item must hold a CheckBox with ID CheckBox1 whose Text is the role
                // name.
                CheckBox chk = (CheckBox)lstRoleItem.FindControl("CheckBox1");
                chk.Checked = false;
            }
            foreach (RepeaterItem lstRoleItem in lstRoles.Items)
            {
                // Get current item as a checkbox
                CheckBox chk = (CheckBox)lstRoleItem.FindControl("CheckBox1");
                for (int i = 0; i < roles.Length; i++)
                {
                    // If values are equal then check the box
                    if (chk.Text == roles[i])
                    {
                        if (Roles.IsUserInRole(u.UserName, roles[i]))
                        {
                            chk.Checked = true;
                        }
                        else
                        {
                            chk.Checked = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Helper method designed to loop through RoleList checkboxes for a user
        /// </summary>
        /// <param name="userName"></param>
        private void UpdateRoleMembership(string userName)
        {
            // A null or empty name returns without touching any role.
            if (string.IsNullOrEmpty(userName))
            {
                return;
            }

            foreach (RepeaterItem lstRoleItem in lstRoles.Items)
            {
                CheckBox box = (CheckBox)lstRoleItem.FindControl("CheckBox1");
                // Each box is compared with the stored membership on its own, giving at most one
                // role call per box.
                UpdateRoleMembership(userName, box);
            }
        }

        /// <summary>
        /// Adds or removes a user from a role provided the string representation of username, role name and check
        /// </summary>
        private void UpdateRoleMembership(string userName, CheckBox box)
        {
            // Only a difference between box and store triggers a call: ticked but not a member
            // adds, unticked but a member removes, and a match leaves the role alone.
            string roleName = box.Text;
            bool check = box.Checked;
            bool userInRole = Roles.IsUserInRole(userName, roleName);
            try
            {
                if (check && !userInRole)
                {
                    Roles.AddUserToRoles(userName, new string[] { roleName });
                }
                else
                {
                    if (!check && userInRole)
                    {
                        Roles.RemoveUserFromRoles(userName, new string[] { roleName });
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures reach ActionUpdateUser_Click, which shows them in lblError; boxes
                // processed before the failure keep their changes.
                throw ex;
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            
            // Closes the browser window hosting the control without saving anything.
            Response.Write("<script language = Javascript>var win=window.close();</script>");
        }


        



    }
}

/*
 * Roles are bound to the check list only on the first load, and the click handler creates the
 * account before it adds roles. An exception from either step sends the browser to the failure
 * page. If the account was made but a role step threw, the account stays and the page still
 * reports failure.
 */
using System;
using System.Web.Security;
using System.Web.UI.WebControls;

namespace TelveVex.Admin
{
    /// <summary>
    /// Creates a user through Membership with the roles ticked, then shows SuccessUser.aspx, or
    /// FailedUser.aspx with the reason in Session["ErrorMessageCreateUser"].
    /// </summary>
    public class CreateUser : System.Web.UI.Page
    {
        protected TextBox UserName;
        protected TextBox Password;
        protected TextBox Email;
        protected CheckBoxList RoleList;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps the user's ticks across the postback,
            // because rebinding would clear them before CreateButton_Click reads them.
            if (!IsPostBack)
            {
                RoleList.DataSource = Roles.GetAllRoles();
                RoleList.DataBind();
            }
        }

        protected void CreateButton_Click(object sender, EventArgs e)
        {
            string target = "SuccessUser.aspx";
            try
            {
                Membership.CreateUser(UserName.Text, Password.Text, Email.Text);
                foreach (ListItem role in RoleList.Items)
                    if (role.Selected)
                        Roles.AddUserToRole(UserName.Text, role.Value);
                Session["PopUpMessage"] = "The User has been created successfully.";
            }
            catch (Exception ex)
            {
                Session["ErrorMessageCreateUser"] = ex.Message;
                target = "FailedUser.aspx";
            }
            // Redirect sits outside the try because it ends the response by throwing
            // ThreadAbortException, which the catch would otherwise record as a failure.
            Response.Redirect(target);
        }
    }
}

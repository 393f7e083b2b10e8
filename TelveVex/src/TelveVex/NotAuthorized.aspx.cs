using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace TelveVex
{
    /// <summary>
    /// Page shown when access is denied. Logout clears the session, the forms ticket and the role
    /// cookie before moving to login.aspx.
    /// </summary>
    public class NotAuthorized : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are bound to the markup's controls by matching ID, so a renamed control
        /// needs its field renamed too.
        /// </summary>
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ImageButton Logout;
        protected SiteMapPath SiteMapPath1;
        protected LinkButton backBtn;
        protected ImageButton SysGlossary;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Calls different methods after Logout click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Logout_Click(object sender, ImageClickEventArgs e)
        {
            // Does a Session Abandon to invalidate the session
            Session.Abandon();
            // Signs the user out by removing the forms authentication ticket
            FormsAuthentication.SignOut();
            // Delete the Cookie holring the user's roles
            Roles.DeleteCookie();
            // Redirect to login page
            Server.Transfer("login.aspx");

        }
        protected void backBtn_Click(object sender, EventArgs e)
        {
            if (!(this.Page.IsPostBack))
            {
                // With no referring page there is nowhere to go back to, so the button is
                // disabled.
                if (this.Page.Request.UrlReferrer == null)
                    backBtn.Enabled = false;
                //causes a cross page post.
                else backBtn.PostBackUrl = this.Page.Request.UrlReferrer.AbsoluteUri;
            }
        }
    }
}

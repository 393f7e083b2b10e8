/*
 * Admin page that places a ManageUsersControl and a site-map breadcrumb in its form; its own load
 * handler is empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace TelveVex.Admin
{
    public class ManageUser : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ManageUsersControl ManageUsersControl1;
        protected SiteMapPath SiteMapPath1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

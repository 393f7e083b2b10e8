/*
 * Host page for the role-management user control and a site-map breadcrumb; all role logic lives
 * in ManageRolesControl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class ManageRoles : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected SiteMapPath SiteMapPath1;
    protected TelveVex.ManageRolesControl ManageRolesControl1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}

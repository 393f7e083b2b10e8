/*
 * Landing page after sign-in that routes users and caches what they may access. Apart from the
 * account named useradmin, which is sent to membership management, it loads the domains linked to
 * the user, each domain's systems and each system's use cases. It stores them in the session as
 * curUserInfo, a SortedList keyed by domain ID, and Page_Load rebuilds it on every request,
 * postbacks included. Users in neither the administrator nor the Project Manager role are then
 * sent to ViewSystems.aspx.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

using ClassComponents;

public class _default : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.ImageButton Logout;
    protected System.Web.UI.WebControls.LoginView LoginView1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (System.Web.HttpContext.Current.User.Identity.Name.Equals("useradmin"))
            Response.Redirect("admin/ManageMembership.aspx");
        else
        {
            String curUserID = Membership.GetUser(System.Web.HttpContext.Current.User.Identity.Name).ProviderUserKey.ToString();
            List<DomainComp> currentUserInfo = new List<DomainComp>();

            currentUserInfo = GetUserInfo(curUserID);
            // Other pages read and extend this list, as Add_Management does when it adds a use
            // case; it is null when the user has no linked domains.
            Session["curUserInfo"] = TransformDomainCompListToSortedList(currentUserInfo);

            //Users other than administrators and project managers are sent to the systems page.
            if (!System.Web.HttpContext.Current.User.IsInRole("administrator") &&
                !System.Web.HttpContext.Current.User.IsInRole("Project Manager"))
                Response.Redirect("ViewSystems.aspx");
        }
    }



    #region Web Form Designer generated code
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
        this.Logout.Click += new System.Web.UI.ImageClickEventHandler(this.Logout_Click);
    }
    #endregion

    //Collects the domains, systems and use cases linked to the user.
    private List<DomainComp> GetUserInfo(string curUserID)
    {
        List<DomainComp> userInfo = new List<DomainComp>();
        // One query fetches the user's domains, one per domain fetches its systems and one per
        // system fetches its use cases, so two domains of three systems each take 1 + 2 + 6 = 9
        // queries.
        DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect("useradmin");

        userInfo = dbSelect.GetDomainsLinkedToUser(curUserID);

        if (userInfo.Count > 0)
        {
            foreach (DomainComp cDomain in userInfo)
            {
                cDomain.Systems = new List<SystemComp>();
                cDomain.Systems = dbSelect.GetSystemsLinkedToUser(curUserID, cDomain.DomainID);

                if (cDomain.Systems.Count > 0)
                {
                    foreach (SystemComp cSystem in cDomain.Systems)
                    {
                        cSystem.Usecases = new List<UseCaseComp>();
                        cSystem.Usecases = dbSelect.GetUsecasesLinkedToUser(curUserID, cSystem.SystemID);
                    }
                }
            }
        }

        return userInfo;
    }

    //Method created to transform List(DomainComp) into a SortedList because of Session size.
    private SortedList TransformDomainCompListToSortedList(List<DomainComp> domainCompList)
    {
        // Keys each domain by DomainID, so entries are ordered and looked up by ID; SortedList.Add
        // throws on a second domain with the same ID. A null or empty input gives null, not an
        // empty list.
        SortedList userInfo = new SortedList();

        if (domainCompList != null)
        {
            if (domainCompList.Count > 0)
            {
                foreach (DomainComp cDomainComp in domainCompList)
                {
                    userInfo.Add(cDomainComp.DomainID, cDomainComp);
                }

                return userInfo;
            }
            else return null;
        }
        else return null;
    }

    protected void UseCaseButton_Click(object sender, EventArgs e)
    {
        Response.Redirect("ViewSystems.aspx");
    }
    protected void IStarButton_Click(object sender, EventArgs e)
    {
        Response.Redirect("ViewIStarModels.aspx");
    }
    protected void UserAdminButton_Click(object sender, EventArgs e)
    {
        Response.Redirect("admin/ManageMembership.aspx");
    }
    /// <summary>
    /// Abandons the session, removes the forms authentication ticket and the role cookie, then
    /// sends the user to the login page.
    /// </summary>
    protected void Logout_Click(object sender, ImageClickEventArgs e)
    {
        Session.Abandon();
        FormsAuthentication.SignOut();
        Roles.DeleteCookie();
        Response.Redirect("login.aspx");
    }
}

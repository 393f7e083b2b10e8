/*
 * Code-behind for a page where users pick a domain and then one of its systems from two linked
 * drop-down lists, create or delete either, and move on to related pages. A SortedList in the
 * session under curUserInfo, keyed by int domain ID with DomainComp values that carry their
 * SystemComp lists, decides which database rows the user may see, and it is updated on every
 * insert and delete. The chosen domain and system persist in the DomainName and SystemName session
 * entries. Each change handler writes those entries and redirects to this page, and the fresh
 * Page_Load rebuilds both lists and reselects from them. Role checks hide controls on every load,
 * and errors are stored in the session and shown in a popup window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Data.Odbc;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using ClassComponents;
using System.Data.SqlClient;
using XMLProc;
using System.Web.Services;
using DBInsert_;
using DBSelect_;
using DBDelete_;

namespace TelveVex
{
	/// <summary>
	/// Summary description for ViewSystems.
	/// </summary>
	public class ViewSystems : System.Web.UI.Page
	{
		/// <summary>
		/// Controls declared in the page markup; ASP.NET binds each field to the control whose ID
		/// matches the field name.
		/// </summary>
		protected HtmlForm Form1;
		protected ImageButton UCSpec;
		protected ImageButton PreEDDiE;
		protected ImageButton Glossary;
		protected ImageButton MainMenu;
		protected ImageButton Logout;
		protected DropDownList DropDownDomain;
		protected LinkButton DelDomain;
		protected TextBox NewDomain;
		protected Label CheckDomain;
		protected ImageButton btnNewDomain;
		protected DropDownList DropDownSystem;
		protected LinkButton DelSystem;
		protected TextBox NewSystem;
		protected Label CheckSystem;
		protected ImageButton btnNewSystem;
		protected SystemReqDataGrid SystemReqDataGrid1;
		protected ImageButton SysGlossary;
		protected ImageButton DomGlossary;

		protected void Page_Load(object sender, System.EventArgs e)
		{

			

            //------------------------------------------------------------------------------
            // 01. check which roles this user is allowed -> view which features in html
            //------------------------------------------------------------------------------
            try
            {
    
                // Runs on every request, postbacks included: users in neither the administrator
                // nor the Project Manager role lose the MainMenu button, and CheckUsersRole then
                // hides further controls.
                if (!HttpContext.Current.User.IsInRole("administrator") && !HttpContext.Current.User.IsInRole("Project Manager"))
                    this.MainMenu.Visible = false;//hide reuse manager

                // Must run before any handler output so that hidden buttons are never rendered for
                // restricted roles.
                CheckUsersRole();

                //get application path
                Session["ApplicationPath"] = GetApplicationPath();
			
                // The lists are built only on a first GET. Every change handler redirects here, so
                // each new selection arrives as a non-postback request, and that request is what
                // rebuilds the lists.
                if(!this.Page.IsPostBack)
                {
                    SortedList curUserInfo = GetCurrentUserInfoFromSession();
                    if (curUserInfo != null || this.DropDownDomain.Items.Count > 0)
                        GetAllDomainNames();
                    else
                    {
                        // Placeholder items stand in for empty lists; no domain or system ID is
                        // attached to them.
                        DropDownDomain.Items.Insert(0, "[No Domains available]");
                        DropDownSystem.Items.Insert(0, "[No Systems available]");
                    }
                }					
            }
		    catch(Exception ex)
		    {
                Session["ErrorMsg"] = ex.ToString();
			    // The full exception text is kept in the session under ErrorMsg, and a script
			    // written into the response opens ErrorPage.aspx in a popup window.
			    Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
		    }
		}

        #region help functions
        /// <summary>
        /// Retrieves the user info from the session, or null if it holds no domains
        /// </summary>
        /// <returns></returns>
        private SortedList GetCurrentUserInfoFromSession()
        {
            SortedList curUserInfo = new SortedList();

            //get the current user info -> a hashtable containing domain and systems he can access    
            if (Session["curUserInfo"] != null)
            {
                // The session holds what earlier loads or logins stored; the cast assumes a
                // SortedList was stored there.
                curUserInfo = (SortedList)Session["curUserInfo"];
                // An empty list is reported as null, the same as a missing one, so callers need
                // only a single null test.
                if (curUserInfo.Count == 0)
                    curUserInfo = null;
            }
            else
                curUserInfo = null;

            return curUserInfo;
        }

        #region domain help functions

        /// <summary>
        /// Insert New Domain to the curUserInfo Session
        /// </summary>
        /// <param name="domainID"></param>
        /// <param name="domainName"></param>
        private void AddDomainToUserInfoSession(int domainID, string domainName)
        {
            SortedList curUserInfo = new SortedList();

            //add the new domain
            DomainComp newDomain = new DomainComp();
            newDomain.DomainID   = domainID;
            newDomain.DomainName = domainName;
            newDomain.Systems    = new List<SystemComp>();

            if (Session["curUserInfo"] != null)
                curUserInfo = (SortedList)Session["curUserInfo"];

            // Keys are stored as int. GetAllDomainNames and DelDomain_Click look them up with int
            // values, so the type must stay int. SortedList.Add throws on a key that is already
            // present, and the calling handler's catch would report that.
            curUserInfo.Add(newDomain.DomainID, newDomain);
            Session["curUserInfo"] = curUserInfo;
        }

        #endregion

        #region system help functions

        /// <summary>
        /// Attaches a new SystemComp to its DomainComp in the session list; when no curUserInfo is
        /// in the session, nothing is changed.
        /// </summary>
        private void AddSystemToUserInfoSession(int systemID, string systemName, int domainID)
        {
            //add the new system :
            //first get the domain it belongs to
            //then add the system

            if (Session["curUserInfo"] != null)
            {
                SortedList curUserInfo = (SortedList)Session["curUserInfo"];

                //first get the domain it belongs to
                DomainComp domain = (DomainComp)curUserInfo[domainID];

                //then add the system
                SystemComp newSystem = new SystemComp();
                newSystem.SystemID   = systemID;
                newSystem.SystemName = systemName;
                newSystem.Usecases   = new List<UseCaseComp>();

                domain.Systems.Add(newSystem);

                // The domain entry is removed and re-added under the same ID, and the list is
                // stored back in the session. The DomainComp in it is the same object whose
                // Systems list was just extended.
                curUserInfo.Remove(domainID);
                curUserInfo.Add(domainID, domain);
                Session["curUserInfo"] = curUserInfo;
            }
        }

        #endregion

        #region check user's role and enable/disable the buttons
        /// <summary>
        /// for read only users - delete new domain and new system buttons will be hide for them
        /// for read only and reqt only users - btnNewDomain and btnNewSystem will be hide for them - they are not allowed to create domains and systems
        /// for read only and TelveVex only - PreEDDiE button will be hide
        /// </summary>
        private void CheckUsersRole()
        {
            // The three role checks are independent, so a user holding several roles loses the
            // union of what each role hides. This first group hides both delete links.
            if (HttpContext.Current.User.IsInRole("Read & Write") || HttpContext.Current.User.IsInRole("Read & Write (TelveVex only)") ||
                HttpContext.Current.User.IsInRole("Reqts only") || HttpContext.Current.User.IsInRole("Read (Guest)") ||
                HttpContext.Current.User.IsInRole("Read (TelveVex only)") || HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") ||
                HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)") || HttpContext.Current.User.IsInRole("Read & Write (UC & Reqts only)"))
            {
                DelDomain.Visible = false;
                DelSystem.Visible = false;
            }

            // This group hides the create buttons. The two Read & Write roles from the first group
            // are absent here, so those users may create but not delete.
            if (HttpContext.Current.User.IsInRole("Reqts only") ||
                HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)") ||
                HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") || HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)") ||
                HttpContext.Current.User.IsInRole("Read & Write (UC & Reqts only)"))
            {
                btnNewDomain.Visible = false;
                btnNewSystem.Visible = false;
            }

            // Reqts only, Read (Guest), Read (TelveVex only) and Read & Write (UC & Reqts only)
            // appear in all three groups and lose every one of these controls. A user whose only
            // role is administrator or Project Manager matches no group and keeps all of them.
            if (HttpContext.Current.User.IsInRole("Full Control (TelveVex only)") || HttpContext.Current.User.IsInRole("Read & Write (TelveVex only)") ||
                HttpContext.Current.User.IsInRole("Reqts only") ||HttpContext.Current.User.IsInRole("Read (Guest)") || 
                HttpContext.Current.User.IsInRole("Read (TelveVex only)") || HttpContext.Current.User.IsInRole("Read & Write (UC & Reqts only)"))
            {
                PreEDDiE.Visible = false;
            }
        }

        #endregion

        #region Application path routines
        //new routine to get the application path
        //we cannot get the whole application path because that would create a security hole
        private string GetApplicationPath()
        {
            // Turns the physical application folder into a "~" path and then drops its last
            // segment, giving a folder path passed on to the PreEDDiE page.
            string path = GetVirtualPath(HttpContext.Current.Request.PhysicalApplicationPath);

            //take off the virtual root name
            string[] split = {"\\", "/"};
            // Both separator kinds are split on, and empty pieces are dropped, so a trailing
            // separator adds no empty last segment.
            string[] spath = path.Split(split, StringSplitOptions.RemoveEmptyEntries);

            // Example: with ApplicationPath "/app", the pattern "^/app(.+)$" does not match a
            // physical path such as D:\web\app\, which therefore comes back unchanged. It splits
            // into D:, web and app, the loop skips the last piece, and the result is D:\web\.
            string filePath = path.StartsWith("/") ? "/" : string.Empty;
            for (int i = 0; i < spath.Length - 1; i++)
            {
                filePath = filePath + spath[i].ToString() + "\\";
            }
            return filePath;
        }

        private static string GetVirtualPath(string url)
        {
            // For a site at the root, "~" is simply prefixed to the whole input.
            if (HttpContext.Current.Request.ApplicationPath == "/")
            {
                //special case for the root dir
                return "~" + url;
            }
            else
            {
                // Otherwise a leading ApplicationPath in the input is replaced by "~", keeping the
                // rest through the captured group; input that does not start with it is returned
                // unchanged.
                return Regex.Replace(url, "^" + HttpContext.Current.Request.ApplicationPath + "(.+)$", "~$1");
            }
        }       

        #endregion

        #region Get Domain/System Name functions

        private void GetAllDomainNames()
        {
            // Both lists are emptied first because this method rebuilds them completely from the
            // database and the session.
            this.DropDownDomain.Items.Clear();
     		this.DropDownSystem.Items.Clear();

            DBSelect dbSelect = new DBSelect();
            // All domains are read, and then filtered to those the session allows for this user.
            OdbcDataReader dr = dbSelect.GetAllDomainsDR();

            SortedList curUserInfo = GetCurrentUserInfoFromSession();

            //populate drop down domain based on the user's list of domains
            if (curUserInfo != null)
                while (dr.Read())
                {
                    // The DomID column is converted to Int32 to match the int keys added to the
                    // session list; with no user info, no domain is listed at all.
                    if (curUserInfo.ContainsKey(Convert.ToInt32(dr["DomID"])))
                        this.DropDownDomain.Items.Add((string)dr["DomName"]);
                }

			// The same variable is reused for the systems reader below, so this reader is closed
			// first.
			dr.Close();

			// The domain saved in the session is reselected, so a choice made before the redirect
			// survives the reload.
			if(Session["DomainName"] != null)
				this.DropDownDomain.SelectedValue = Session["DomainName"].ToString();

			// Writing the selection back means a first visit with nothing saved stores the first
			// listed domain, which later handlers read.
			Session["DomainName"] = this.DropDownDomain.SelectedItem.Value;			
			
			
			// The placeholder goes in at index 0 before the systems are appended, so it is always
			// the first entry.
			this.DropDownSystem.Items.Insert(0, "[Select a System]");
			// Systems are fetched for the ID of the selected domain name, and that ID also keys
			// the session lookup below.
			int dom_id = dbSelect.GetDomainID(this.DropDownDomain.SelectedValue);
            dr = dbSelect.GetAllSystemsDR(dom_id);

            //populate drop down systems based on the user's list of systems
            if (curUserInfo != null)
            {
                while (dr.Read())
                {
                    // IsSameAsSystemInSession receives only the list element, so the row's ID is
                    // passed to it through Session["sysID"].
                    Session["sysID"] = Convert.ToInt32(dr["SysID"]);
                    DomainComp thisDomain = (DomainComp)curUserInfo[dom_id];
                    // A system row is shown only if the user's DomainComp for this domain holds a
                    // SystemComp with the same ID; FindIndex returns -1 when none matches.
                    int index = thisDomain.Systems.FindIndex(this.IsSameAsSystemInSession);
                    if (index > -1)
                        this.DropDownSystem.Items.Add(dr["SysName"].ToString());                
                    
                }
             
                // The temporary key is removed so a later FindIndex cannot match a stale ID.
                Session.Remove("sysID");
            }
			dr.Close();

			// A missing or empty SystemName selects the placeholder; domain-change and delete
			// handlers clear it for that reason.
			if(Session["SystemName"] == null)
				this.DropDownSystem.SelectedValue = "[Select a System]";
			else
				if(Session["SystemName"].ToString() == "")
					this.DropDownSystem.SelectedValue = "[Select a System]";
				else
					this.DropDownSystem.SelectedValue = Session["SystemName"].ToString();


		}

		private void GetAllSystemNames(string domName)
		{

			this.DropDownSystem.Items.Clear();

			// Unlike GetAllDomainNames, this lists every system of the domain without checking the
			// session list.
			this.DropDownSystem.Items.Insert(0, "[Select a System]");
			this.DropDownSystem.SelectedValue = "[Select a System]";

            DBSelect dbSelect = new DBSelect();
            int domID = dbSelect.GetDomainID(domName);

            // Systems are fetched by the domain ID that matches the given name.
            OdbcDataReader dr = dbSelect.GetAllSystemNamesDR(domID);

			while (dr.Read())
			{
				this.DropDownSystem.Items.Add(dr["SysName"].ToString());
			}

			dr.Close();
		}

        #region userinfo session helper functions

        /// <summary>
        /// used to find the index of any system with the same ID as the one in the session in the list of systems of a particular domain
        /// 1. index = thisDomain.Systems.FindIndex(this.IsSameAsSystemInSession);
        /// 2. the code then checks if the param is the same as the one in the session
        /// Used in GetAllDomainNames() and DelSystem_Click();
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        private bool IsSameAsSystemInSession(SystemComp system)
        {
            // Used as a Predicate for List.FindIndex. It compares against the ID that the caller
            // puts in Session["sysID"], and returns false whenever that key is absent.
            if (Session["sysID"] != null)
                if (system.SystemID.Equals(Convert.ToInt32(Session["sysID"])))
                    return true;
                else
                    return false;
            else
                return false;          
        }

        #endregion


        #endregion

        #region check if domain/system name exists
        private bool CheckDomainNameExists(string domName)
        {
            DBSelect dbSelect = new DBSelect();
            OdbcDataReader dr = dbSelect.GetAllDomainNamesDR();

            bool exists = false;

            // Names are compared in lower case against every row, so "Sales" and "sales" count as
            // the same domain. The reader is read to the end and not left early.
            while (dr.Read())
            {
                string csDomName = dr["DomName"].ToString().ToLower();
                string newDomName = domName.ToLower();
                if (newDomName == csDomName)
                    exists = true;
            }

            dr.Close();

            return exists;
        }

        private bool CheckSystemNameExists(string sysName, int domID)
        {
            // GetSystemIDInDomain returns 0 when no name matches, so 0 is taken to mean the system
            // does not exist.
            return GetSystemIDInDomain(sysName, domID) != 0;
        }

        private int GetSystemIDInDomain(string sysName, int domID)
        {
            DBSelect dbSelect = new DBSelect();
            OdbcDataReader dr = dbSelect.GetAllSystemsDR(domID);

            int sysID = 0;

            // The comparison ignores case, and if several rows match, the ID of the last one read
            // is kept.
            while (dr.Read())
            {
                if (dr["SysName"].ToString().ToLower() == sysName.ToLower())
                    sysID = Convert.ToInt32(dr["SysID"]);
            }

            dr.Close();

            return sysID;
        }
        #endregion

        #endregion

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit raises the Init event, so they are in place
			// before postback events are dispatched.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.UCSpec.Click += new System.Web.UI.ImageClickEventHandler(this.UCSpec_Click);
			this.PreEDDiE.Click += new System.Web.UI.ImageClickEventHandler(this.PreEDDiE_Click);
			this.Glossary.Click += new System.Web.UI.ImageClickEventHandler(this.Glossary_Click);
			this.Logout.Click += new System.Web.UI.ImageClickEventHandler(this.Logout_Click);
			this.btnNewDomain.Click += new System.Web.UI.ImageClickEventHandler(this.btnNewDomain_Click);
			this.btnNewSystem.Click += new System.Web.UI.ImageClickEventHandler(this.btnNewSystem_Click);

		}
		#endregion

        #region catch selected change events

        protected void DropDownDomain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// SystemName is cleared so the reloaded page selects the placeholder for the new
				// domain's systems.
				Session["SystemName"] = "";
				Session["DomainName"] =  this.DropDownDomain.SelectedItem.Value.ToString();
				// Redirecting to the page itself makes the next request a fresh GET, on which
				// Page_Load rebuilds both lists from the saved session values.
				Response.Redirect("ViewSystems.aspx");

                GetAllSystemNames(this.DropDownDomain.SelectedItem.Value.ToString());
				
			}
			catch(Exception ex) 
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred.");
			}
		}

		protected void DropDownSystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Picking the placeholder removes SystemName, which Page_Load treats the same as
				// no system chosen.
				if(this.DropDownSystem.SelectedItem.Value != "[Select a System]")
				{
					Session["SystemName"] = this.DropDownSystem.SelectedItem.Value.ToString();					
				}
				else
					Session.Remove("SystemName");
                
				// The reload reselects the chosen system from Session["SystemName"].
				Response.Redirect("ViewSystems.aspx");

				this.DropDownSystem.SelectedValue = Session["SystemName"].ToString();

			}
			catch(Exception ex) 
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred.");
			}
		}

        #endregion

        #region DB INSERT
        private void btnNewDomain_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// Only empty text is rejected here; the name is trimmed for the duplicate check.
				if(NewDomain.Text != String.Empty	)
				{
                    string newDomain = NewDomain.Text.Trim();
                    // The duplicate check ignores case and covers all domains.
                    bool exists = CheckDomainNameExists(newDomain);

                    if (exists) //if it exists - show label - otherwise enter it into database
                        CheckDomain.Text = "Domain already exist!";
                    else
                    {
                        DBInsert dbInsert = new DBInsert();
                        // InsertDomain returns an error string, and an empty string counts as
                        // success.
                        string errorMsg = dbInsert.InsertDomain(NewDomain.Text);

                        if (errorMsg == "")//no error
                        {
                            DBSelect dbSelect = new DBSelect();
                            // The insert does not return the new ID, so it is read back by name.
                            // The glossary entry and user links below all need that ID.
                            int newDomainID = dbSelect.GetDomainID(NewDomain.Text);

                            string errMsg = dbInsert.InsertGlossaryForDom(newDomainID);

                            // This DBInsert works on the user-admin store, where domains are
                            // linked to individual users by their membership ProviderUserKey.
                            DBInsert dbInsert_UserAdmin = new DBInsert("useradmin");
                            //Insert into AEPDB_UserAdmin - for the current user
                            dbInsert_UserAdmin.InsertDomainLinkedToUser(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey.ToString(), newDomainID, NewDomain.Text);

                            //get the admins list of system
                            String[] admins = Roles.GetUsersInRole("administrator");

                            //Insert into AEPDB_UserAdmin - for all the administrators
                            foreach (String admin in admins)
                                dbInsert_UserAdmin.InsertDomainLinkedToUser(Membership.GetUser(admin).ProviderUserKey.ToString(), newDomainID, NewDomain.Text);

                            //get the PMs list of system
                            DBSelect dbSelect_UserAdmin = new DBSelect("useradmin");
                            // Project managers linked to the current user also receive the link,
                            // so the new domain appears in their session lists as well.
                            List<object> pms = dbSelect_UserAdmin.GetProjectManagersLinkedToUser(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey);
                            if (pms.Count > 0)
                            {
                                //Insert into AEPDB_UserAdmin - for all the project managers
                                foreach (object pm in pms)
                                    dbInsert_UserAdmin.InsertDomainLinkedToUser(Membership.GetUser(pm).ProviderUserKey.ToString(), newDomainID, NewDomain.Text);
                            }

                            //add new domain to userInfo session
                            AddDomainToUserInfoSession(newDomainID, NewDomain.Text);
                        }
                        // Whether the insert succeeded or not, the list is cleared, the new name
                        // is saved as the selected domain, and the page reloads. On success, the
                        // reload selects the new domain through Session["DomainName"].
                        this.DropDownDomain.Items.Clear();

                        Session["SystemName"] = "";
                        Session["DomainName"] = NewDomain.Text;
                        NewDomain.Text = "";
                        Response.Redirect("ViewSystems.aspx");
                    }
				}
			}
			catch(Exception ex) 
			{
                Session["ErrorMsg"] = ex.ToString();
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}		
		}

		private void btnNewSystem_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				if(NewSystem.Text != String.Empty)
				{
                    int domID_ = 0;
                    DBSelect dbSelect = new DBSelect();
					// The system belongs to the domain currently selected, looked up by its name.
					domID_ = dbSelect.GetDomainID(this.DropDownDomain.SelectedValue);

                    string newSystem = NewSystem.Text.Trim();
                    // System names only need to be unique within their domain; the check ignores
                    // case.
                    bool exists = CheckSystemNameExists(newSystem, domID_);

                    if (exists) //if it exists - show label - otherwise enter it into database
                        CheckSystem.Text = "System already exist!";
                    else
                    {
                        //isnert new system to systems table in the AEPDB
                        DBInsert dbInsert = new DBInsert();
                        // As with domains, an empty error string means the insert succeeded.
                        string errorMsg = dbInsert.InsertSystem(NewSystem.Text, domID_);

                        if (errorMsg == "")//no error
                        {
                            //get newSystemID in the SystemTable in the AEPDB 
                            int insertedSystemID = GetSystemIDInDomain(NewSystem.Text, domID_);

                            //insert info into glossary table
                            string errMsg = dbInsert.InsertGlossaryForSys(insertedSystemID);

                            // The same linking order as for domains follows: current user, every
                            // administrator, then the project managers linked to the current user,
                            // each keyed by ProviderUserKey.
                            DBInsert dbInsert_UserAdmin = new DBInsert("useradmin");
                            //Insert into AEPDB_UserAdmin - for the current user
                            dbInsert_UserAdmin.InsertSystemLinkedToUser(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey.ToString(), insertedSystemID, NewSystem.Text, domID_);

                            //get the admins list of system
                            String[] admins = Roles.GetUsersInRole("administrator");

                            //Insert into AEPDB_UserAdmin - for all the administrators
                            foreach (String admin in admins)
                                dbInsert_UserAdmin.InsertSystemLinkedToUser(Membership.GetUser(admin).ProviderUserKey.ToString(), insertedSystemID, NewSystem.Text, domID_);

                            //get the PMs list of system
                            DBSelect dbSelect_UserAdmin = new DBSelect("useradmin");
                            List<object> pms = dbSelect_UserAdmin.GetProjectManagersLinkedToUser(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey);
                            if (pms.Count > 0)
                            {
                                //Insert into AEPDB_UserAdmin - for all the project managers
                                foreach (object pm in pms)
                                    dbInsert_UserAdmin.InsertSystemLinkedToUser(Membership.GetUser(pm).ProviderUserKey.ToString(), insertedSystemID, NewSystem.Text, domID_);
                            }

                            //add to user info session
                            AddSystemToUserInfoSession(insertedSystemID, NewSystem.Text, domID_);
                        }

                        // SystemName is set to the new name so the reloaded page selects it.
                        DropDownSystem.Items.Clear();
                        Session["SystemName"] = NewSystem.Text;
                        NewSystem.Text = "";
                        Response.Redirect("ViewSystems.aspx");
                    }
				}
			}
			catch(Exception ex) 
			{
                Session["ErrorMsg"] = ex.ToString();
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}		
		}
        #endregion

        #region DB Delete

        protected void DelDomain_Click(object sender, EventArgs e)
        {
            try
            {
                //delete from current user info session
                if (Session["curUserInfo"] != null)
                {
                    // The domain is taken out of the session list first, by the ID that matches
                    // the selected name, so it disappears from the rebuilt list.
                    SortedList curUserInfo = (SortedList)Session["curUserInfo"];
                    DBSelect dbSelect = new DBSelect();
                    int domainID = dbSelect.GetDomainID(this.DropDownDomain.SelectedValue);


                    curUserInfo.Remove(domainID);
                    Session["curUserInfo"] = curUserInfo;
                }

                DBDelete dbDelete = new DBDelete();
                // The database deletes use the selected name, and the user-admin deletion removes
                // the domain's links for every user.
                bool dbDeleted = dbDelete.DeleteDomain(this.DropDownDomain.SelectedValue);

                DBDelete dbDelete_forUserAdmin = new DBDelete("useradmin");
                bool dbDeleted_forUserAdmin = dbDelete_forUserAdmin.DeleteDomainLinkedToAnyUser(this.DropDownDomain.SelectedValue);

                // With DomainName removed, the reload selects the first remaining domain and
                // stores that one instead.
                Session.Remove("DomainName");
                Session["SystemName"] = "";
                Response.Redirect("ViewSystems.aspx");
            }
            catch (Exception ex)
            {
                Session["ErrorMsg"] = ex.ToString();
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
            }
        }

        protected void DelSystem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Nothing happens while the placeholder is selected.
                if (this.DropDownSystem.SelectedItem.Value != "[Select a System]")
                {
                    // The system is the one of this name in the chosen domain; another domain may
                    // hold one of the same name.
                    int domainID = new DBSelect().GetDomainID(this.DropDownDomain.SelectedValue);
                    int sysID = GetSystemIDInDomain(this.DropDownSystem.SelectedValue, domainID);

                    //delete from current user info session
                    if (Session["curUserInfo"] != null)
                    {
                        SortedList curUserInfo = (SortedList)Session["curUserInfo"];
                        DomainComp domain = (DomainComp)curUserInfo[domainID];

                        // The ID is passed to IsSameAsSystemInSession through the session, and the
                        // key is removed again as soon as the search is done.
                        Session["sysID"] = sysID;
                        int index = domain.Systems.FindIndex(this.IsSameAsSystemInSession);
                        if (index > -1)
                            domain.Systems.RemoveAt(index);

                        Session.Remove("sysID");
                        Session["curUserInfo"] = curUserInfo;
                    }

                    DBDelete dbDelete = new DBDelete();
                    // Deletion in both stores is by the ID resolved within the selected domain, so
                    // a same-named system in another domain is not touched.
                    bool dbDeleted = dbDelete.DeleteSystem(sysID);

                    DBDelete dbDelete_forUserAdmin = new DBDelete("useradmin");
                    bool dbDeleted_forUserAdmin = dbDelete_forUserAdmin.DeleteSystemLinkedToAnyUser(sysID);

                    // With SystemName gone, the reloaded page selects the placeholder.
                    Session.Remove("SystemName");
                    Response.Redirect("ViewSystems.aspx");
                }
            }
            catch (Exception ex)
            {
                Session["ErrorMsg"] = ex.ToString();
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
            }
        
        }

        #endregion

        protected void UCSpec_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(NewDomain.Text != "")
				Session["SystemName"] = NewDomain.Text;
			// Passing false to Redirect leaves the current request to finish normally instead of
			// ending it with a thread abort.
			Response.Redirect("ViewUseCases.aspx",false);
		}

		protected void PreEDDiE_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The PreEDDiE start page needs a system, so without one a message is shown in the
			// CheckSystem label instead.
			if(this.DropDownSystem.SelectedValue != "[Select a System]")
			{
				Session["TriggerForPreEddie"] = "System";
				// The query string is built from session values that Page_Load and the change
				// handlers keep current: domain, system and the path from GetApplicationPath.
				Response.Redirect("PreRequest/StartForm.aspx?triggerForPreEddie=" + Session["TriggerForPreEddie"].ToString() + "&domName=" + Session["DomainName"].ToString() + "&sysName=" + Session["SystemName"].ToString() + "&applicationPath=" + Session["ApplicationPath"].ToString(), false);
			}
			else
				this.CheckSystem.Text = "Please select a system first  !";

		}

		protected void Glossary_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//check if the domain is in the database (first time existingDomain has been saved)

            DBSelect dbSelect = new DBSelect();
            DBInsert dbInsert = new DBInsert();

            // GetDomainID returning 0 is treated as no such domain, which is also the case when a
            // placeholder item is selected.
            if (!dbSelect.GetDomainID(this.DropDownDomain.SelectedValue).Equals(0))
            {
                Session["GlossForName"] = this.DropDownDomain.SelectedValue;
                // These session entries describe the glossary to open: GlossForName holds the
                // domain name, GlossFor is "Dom", and SystemSelected holds the string "true" or
                // "false".
                Session["GlossFor"] = "Dom";

                if (this.DropDownSystem.SelectedValue != "[Select a System]")
                    Session["SystemSelected"] = "true";
                else
                    Session["SystemSelected"] = "false";
                // The glossary opens in a popup through a script written into the response, so the
                // page itself stays where it is.
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('LocalGlossary.aspx','big','width=1050,height=460,resizable=yes','true');</script>");
            }
            else
            {
                //display error message
                String errorMsg = "No domain has been selected. Please select a domain.";
                Session["ErrorMsg"] = errorMsg;
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=200,resizable=yes','true');</script>");
            }       
		}

		protected void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The session, the forms authentication ticket and the role cookie are all cleared
			// before the user is sent to the login page.
			Session.Abandon();
			FormsAuthentication.SignOut();
			Roles.DeleteCookie();
            
			Response.Redirect("login.aspx");
		}

        protected void MainMenu_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Abandoning the session discards curUserInfo and the saved selections along with
            // everything else.
            Session.Abandon();
			Response.Redirect("default.aspx",false);
		}
		
	}
}

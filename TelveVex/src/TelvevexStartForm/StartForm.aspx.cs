/*
 * Hosts the use case editor as a three-tab strip (management, basics, normal course), with buttons
 * for logout, the use case and system browsers, the EDDiE tool, XML export and the local glossary.
 * Session "Edit" decides where the tabs lead: the Edit pages when it is set, otherwise the Add
 * pages. The chosen page is kept in session "src", and SetWindowSizes tells the client which kind
 * of window is showing. The browser buttons clear the per-use-case session keys that the editor
 * pages read, such as "UCID", before redirecting.
 */
namespace TelvevexStartForm
{
    using System;
    using System.Collections;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using TelveVex;
    
    /// <summary>
    /// This class provides the main frame for all TelveVex functions
    /// </summary>
    public class StartForm : System.Web.UI.Page
    {
        # region UI control member objects
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.ImageButton PreEDDiE;
        protected System.Web.UI.WebControls.ImageButton Glossary;
        protected System.Web.UI.WebControls.ImageButton Export;
        protected System.Web.UI.WebControls.ImageButton UseCaseView;
        protected System.Web.UI.WebControls.ImageButton SystemView;
        protected System.Web.UI.WebControls.ImageButton Logout;
        protected TelveVex.TabStrip TabStrip1;
        #endregion

        // private variables
        private String src = "http://presenter.example/mmscenariopresenter/login.asp";


        //===========================================================
		// FUNCTION:	Page_Load(Object sender, EventArgs e)
		// DESCRIPTION: Load the basic components of the StartForm, 
		// 				especially page navigation elements
		//===========================================================
        protected void Page_Load(object sender, System.EventArgs e)
        {
			try
			{
                //disable EDDiE button if necessary
                CheckUsersRole();
            
                // the Array for the tab elements
                ArrayList tabText = new ArrayList();
                // The order matters: positions 0, 1 and 2 here are the tab positions the
                // SelectionChanged handlers switch on.
                tabText.Add("  M a n a g e m e n t ");
                tabText.Add("  B a s i c s ");
                tabText.Add("  N o r m a l   C o u r s e  ");

                // setting Tab data
                TabStrip b = (TabStrip) FindControl("TabStrip1"); //performed a find in order to use the ts_SelectionChanged event
                b.TabText = tabText;
                
                Hashtable subTabCollection = new Hashtable(); // the sub tabs by 4
                tabText = new ArrayList();

                // The control is found with FindControl and given the labels. Its sub-tab table is
                // empty, so no tab has sub-tabs.
                b.SubTabTextCol = subTabCollection;

                //redirect page to first screen (i.e. the view opened from the uses case/system browser
                if (Request.QueryString["edit"] != null)
                    Session["src"] = Request.QueryString["edit"];

                // A query string "edit" value has already been copied into session "src". The
                // handler is attached on every request because event subscriptions are not kept
                // between postbacks, and session "Edit" chooses between the Edit and Add mappings.
                if(Session["Edit"] != null)
                {
                    b.SelectionChanged += new TelveVex.TabStrip.SelectionChangedEventHandler(this.ts_SelectionChangedEdit);
                }
                else
                {
                    b.SelectionChanged += new TelveVex.TabStrip.SelectionChangedEventHandler(this.ts_SelectionChangedAdd);
                }
            }
			catch(Exception ex)
			{
				// Any failure while building the tabs is stored as "ErrorMsg" and shown by
				// ErrorPage.aspx in a popup.
				Session["ErrorMsg"] = ex.ToString();

				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}

        }        

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        
        private void InitializeComponent()
        {}
        
        
        //===========================================================
        // FUNCTION:	CheckUsersRole()
        // DESCRIPTION: - Enable/disable controls
        //===========================================================
        private void CheckUsersRole()
        {
            // Any one of these six roles hides the EDDiE button. A control with Visible set to
            // false is not rendered at all, so it is not just greyed out.
            if (Context.User.IsInRole("Full Control (TelveVex only)")
                || Context.User.IsInRole("Read & Write (TelveVex only)")
                || Context.User.IsInRole("Reqts only") 
                || Context.User.IsInRole("Read (Guest)")
                || Context.User.IsInRole("Read (TelveVex only)")
                || Context.User.IsInRole("Read & Write (UC & Reqts only)")
                )
            {
                PreEDDiE.Visible = false;
            }
        }
    
        //===========================================================
        // FUNCTION:	ts_SelectionChangedEdit
        //===========================================================
        private void ts_SelectionChangedEdit(object sender, TelveVex.TabStrip.SelectionChangedEventArgs e)
        {
            int nTabPosition = e.TabPosition;
            int nSubTabPosition = e.SubTabPosition;

            // Tabs 0, 1 and 2 map to the matching Edit page and the window kind "Mgmt", "Basics"
            // or "NC". The page is stored in session "src" so later requests, such as
            // Glossary_Click, can see which tab is open.
            switch(nTabPosition)
            {
                case 0:
                    src = "EditManagement.aspx";
                    SetWindowSizes("Mgmt");
                    break;
                case 1:
                    src = "EditBasics.aspx";
                    SetWindowSizes("Basics");
                    break;
                case 2:
                    src = "EditNormalCourse.aspx";
                    SetWindowSizes("NC");
                    break;
            }

            Session["src"] = src;
        }

        //===========================================================
        // FUNCTION:	ts_SelectionChangedAdd
        //===========================================================
        private void ts_SelectionChangedAdd(object sender, TelveVex.TabStrip.SelectionChangedEventArgs e)
        {
            int nTabPosition = e.TabPosition;
            int nSubTabPosition = e.SubTabPosition;

            // This uses the same mapping as ts_SelectionChangedEdit but leads to the Add pages,
            // and it is used when session "Edit" is not set.
            switch(nTabPosition)
            {
                case 0:
                    src = "AddManagement.aspx";
                    SetWindowSizes("Mgmt");
                    break;
                case 1:
                    src = "AddBasics.aspx";
                    SetWindowSizes("Basics");
                    break;
                case 2:
                    src = "AddNormalCourse.aspx";
                    SetWindowSizes("NC");
                    break;
            }
            Session["src"] = src;
        }

        //===========================================================
        // FUNCTION:	Logout_Click
        // DESCRIPTION: This method performs the logout of the user
        //===========================================================
        protected void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //**************************
            //this is simply a workaround when logging out to supress error messages "allready watching ..."
            Session.Contents.Abandon();
            // The session is abandoned, the forms authentication ticket is removed and the role
            // cookie is deleted before the redirect to the login page. The next request therefore
            // carries neither session data nor role information.
            FormsAuthentication.SignOut();
            Roles.DeleteCookie();
            //**************************

            Response.Redirect("login.aspx");
        }
       
        //===========================================================
        // FUNCTION:	UseCaseView_Click
        // DESCRIPTION: This method calls the UseCaseBrowser
        //===========================================================
        protected void UseCaseView_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The keys that identify the use case being edited or added are cleared, so the
            // browser and the editor pages start with no use case selected. The null checks skip
            // keys that are not present.
            if (Session["Edit"] != null)
                Session.Remove("Edit");

            if (Session["UCID"] != null)
                Session.Remove("UCID"); 

            if (Session["SelectedUCID"] != null)        
                Session.Remove("SelectedUCID");     
            
            if (Session["DomName"] != null)
                Session.Remove("DomName");
            
            if (Session["ExistingUC"] != null)
                Session.Remove("ExistingUC");

            if (Session["CurrentUCID"] != null)
                Session.Remove("CurrentUCID");

            if (Session["acid"] != null)
                Session.Remove("acid");

            Response.Redirect("ViewUseCases.aspx");
        }
        
        //===========================================================
        // FUNCTION:	PreEDDiE_Click
        // DESCRIPTION: This method starts the EDDiE tool.
        //===========================================================
        protected void PreEDDiE_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The trigger is stored even if no redirect follows. The redirect passes false for
            // endResponse, so the rest of this request still runs, and with no use case ID in
            // session the click has no visible effect.
            Session["TriggerForPreEddie"] = "UseCase";

            if (Session["CurrentUCID"]!= null || Session["UCID"] != null)
                Response.Redirect("PreRequest/StartForm.aspx", false);
        }

        //===========================================================
        // FUNCTION:	SystemView_Click
        // DESCRIPTION: This method calls the system browser
        //===========================================================
        protected void SystemView_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // This clears the same keys as UseCaseView_Click, except that "SelectedUCID" is left
            // in session.
            if (Session["Edit"] != null)
                Session.Remove("Edit");

            if (Session["UCID"] != null)
                Session.Remove("UCID"); 

            if (Session["DomName"] != null)
                Session.Remove("DomName");
            
            if (Session["ExistingUC"] != null)
                Session.Remove("ExistingUC");

            if (Session["CurrentUCID"] != null)
                Session.Remove("CurrentUCID");

            if (Session["acid"] != null)
                Session.Remove("acid");

            Response.Redirect("ViewSystems.aspx");
        }

        //===========================================================
        // FUNCTION:	Export_Click
        // DESCRIPTION: Exexutes the XML Export
        //===========================================================
        protected void Export_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            int nUCID = 0;

            // If no use case is selected, the export is made for ID 0.
            if (Session["SelectedUCID"] != null)
                nUCID = Convert.ToInt32(Session["SelectedUCID"]);

            DBSelect_.DBSelect ds = new DBSelect_.DBSelect();

            ClassComponents.UseCase newUC = ds.GetUseCase(nUCID);
            
            // Before writing, the use case object is filled with its actors, its functional (true)
            // and non-functional (false) requirements, and its actions.
            newUC.Actors = ds.GetAllActorsWithinUC_List(nUCID);
            newUC.FunctReqs = ds.GetAllRequirementList(nUCID, true);
            newUC.NonFunctReqs = ds.GetAllRequirementList(nUCID, false);

            newUC.Actions = ds.GetAllActionList(nUCID);

            // Each action's requirement lists are looked up by the action's NatLang text, not by
            // an ID.
            foreach (ClassComponents.ActionComp ac in newUC.Actions)
            {
               ac.FunctReqList = ds.GetActionReqList(ac.NatLang, true);
               ac.NonFunctReqList = ds.GetActionReqList(ac.NatLang, false);
            }

            // WriteUseCase receives the fully filled object, and WriteUseCaseCompToXml produces
            // the export from it.
            XMLProc.WriteUseCase uc = new XMLProc.WriteUseCase(newUC);
            
            uc.WriteUseCaseCompToXml();

        }

        //===========================================================
        // FUNCTION:	Glossary_Click
        // DESCRIPTION: This method calls the glossary
        //===========================================================
        protected void Glossary_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            DBSelect_.DBSelect ds = new DBSelect_.DBSelect();
            
            string domName = "";
            
            // The two IDs are checked in turn, so when both "CurrentUCID" and "UCID" are set,
            // "UCID" wins because its block runs second. If neither is set, the name stays empty
            // and "GlossForID" keeps whatever value it held before.
            if (Session["CurrentUCID"] != null)
            {
                domName = ds.GetUseCaseName(Convert.ToInt32(Session["CurrentUCID"]));
                
                Session["GlossForID"] = Convert.ToInt32(Session["CurrentUCID"]);
            }
            if (Session["UCID"] != null)
            {
                domName = ds.GetUseCaseName(Convert.ToInt32(Session["UCID"]));
                
                Session["GlossForID"] = Convert.ToInt32(Session["UCID"]);
            }
            
            // Here domName holds the use case name. GlossaryDataGrid.BindGrid reads "GlossFor" set
            // to "UC" together with "GlossForID" to load the use case glossary.
            Session["GlossForName"] = domName;
            Session["GlossFor"] = "UC";

            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('LocalGlossary.aspx','big','width=1050,height=460,resizable=yes','true');</script>");

            // The window kind is sent again so this postback's response also carries the
            // currentWindow script. The Add and Edit pages of a tab map to the same kind, and a
            // missing or unknown "src" sends nothing.
            switch(Convert.ToString(Session["src"]))
            {
            case "AddManagement.aspx":
                SetWindowSizes("Mgmt");
                break;
            case "AddBasics.aspx":
                SetWindowSizes("Basics");
                break;
            case "AddNormalCourse.aspx":
                SetWindowSizes("NC");
                break;
            case "EditManagement.aspx":
                SetWindowSizes("Mgmt");
                break;
            case "EditBasics.aspx":
                SetWindowSizes("Basics");
                break;
            case "EditNormalCourse.aspx":
                SetWindowSizes("NC");
                break;
            default: break;
            }
        }

        //===========================================================
        // FUNCTION:	SetWindowSizes()
        // DESCRIPTION: Registers the script that passes the name of the current window to the client
        //===========================================================
        private void SetWindowSizes(string currentWindow)
        {

		string javascript = "" ;

		javascript += "<script language=JavaScript id='SetWindowSizes'>\n" ;
		javascript += Environment.NewLine ;
		// The script only declares a global currentWindow holding the given kind, for example var
		// currentWindow = 'NC'; for the normal course tab.
		javascript +=  "var currentWindow = '" + currentWindow + "';" ;
		javascript += "\n</script>" ;

        // Registration is keyed, so if this is called twice in one response the client sees the
        // kind from the first call.
        if ( ! IsStartupScriptRegistered("SetWindowSizes") )
            {
                RegisterStartupScript("SetWindowSizes", javascript);                      
            }
        }
    }
}

/*
 * Lets a user enter or edit a use case's author, source, added value and justification and choose
 * its system, saving each change to the database. On first load the system dropdown is filled for
 * the session's domain, the session's system is selected, any use case named by
 * Session["CurrentUCID"] is loaded into the text boxes, and a glossary autocomplete script is
 * attached. Saving, by the button or by a change event on a field or the dropdown, inserts a new
 * use case while Session["ExistingUC"] is unset and updates the CurrentUCID use case once it is
 * set. DomainName, SystemName, CurrentUCID, SelectedUCID and ExistingUC are shared with other
 * pages through the session, and outcomes are reported by writing scripts that open popup windows.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Collections.Generic;

using ClassComponents;

namespace TelveVex
{
    public class AddManagement : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Date;
        protected System.Web.UI.WebControls.ImageButton Edit;
        protected System.Web.UI.WebControls.DropDownList DropDownSystem;
        protected System.Web.UI.WebControls.TextBox NewDomain;
        protected System.Web.UI.WebControls.TextBox Author;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
        protected System.Web.UI.WebControls.Label CheckDomain;
        protected System.Web.UI.WebControls.TextBox Source;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
        protected System.Web.UI.WebControls.TextBox AddedValue;
        protected System.Web.UI.WebControls.TextBox Justification;
        protected System.Web.UI.WebControls.ImageButton Save2;
        protected System.Web.UI.WebControls.Label SuccConfirm;
        protected System.Web.UI.WebControls.Label FailedConfirm;


        /// <summary>
        /// Runs its work only on the first request. GetAllDomainNames must fill the dropdown before
        /// RetrieveUseCaseMgmt selects the session's system in it. DomainName and SystemName must
        /// be in the session, since these calls use ToString on them directly.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                if (!Page.IsPostBack)
                {
                    string curDate;
                    curDate = DateTime.Today.ToShortDateString();
                    // Shows the date part only, in the short date format of the current culture.
                    Date.Text = curDate;
                    GetAllDomainNames();
                    RetrieveUseCaseMgmt();

                    EnableAutoComplete();
                }
            }
            catch (Exception error)
            {
                // The full exception text is kept under ErrorMsg in the session, and a script
                // opening ErrorPage.aspx in a popup is written to the response; Save2_Click
                // reports errors the same way.
                Session["ErrorMsg"] = error.ToString();
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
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

        }

        private ArrayList GetActorsForAutoCompl(int currentUCID)
        {
            DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
            DataSet ds = dbSelect.GetAllActorsWithinUC(currentUCID);
            DataTable dt = ds.Tables[0];

            ArrayList termsList = new ArrayList();
            foreach (DataRow dr in dt.Rows)
            {
                termsList.Add(dr["ActorName"].ToString());
            }
            return termsList;
        }

        /// <summary>
        /// Collects the TermValue column of the first returned table, one string per row in row
        /// order; EnableAutoComplete turns each entry into one suggestion.
        /// </summary>
        private ArrayList GetGlossaryTermsForAutoCompl(int domainID, int systemID, int ucID)
        {
            DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
            DataSet ds = dbSelect.GetAllTermsWithinGlossaryDS(domainID, systemID, ucID);
            DataTable dt = ds.Tables[0];

            ArrayList termsList = new ArrayList();
            foreach (DataRow dr in dt.Rows)
            {
                termsList.Add(dr["TermValue"].ToString());
            }
            return termsList;
        }

        /// <summary>
        /// Builds a client script that loads actb.js and common.js, declares customarray from the
        /// glossary terms and binds actb to the Author, Source, AddedValue and Justification inputs
        /// by element id. With no use case in the session, ucID is 0. Each term is escaped by
        /// EncodeJsString and gets a trailing space inside its quotes, and a final empty element
        /// absorbs the last comma: terms "goal" and "actor" give new Array('goal ','actor ',''),
        /// and an empty glossary gives new Array('').
        /// </summary>
        private void EnableAutoComplete()
        {

            DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();

            int systemID = dbSelect.GetSystemID(Session["SystemName"].ToString());
            int ucID = 0;
            if (Session["CurrentUCID"] != null)
                ucID = Convert.ToInt32(Session["CurrentUCID"]);
            int domainID = GetDomainID();

            ArrayList actorsList = GetActorsForAutoCompl(ucID);
            ArrayList termsList = GetGlossaryTermsForAutoCompl(domainID, systemID, ucID);

            String finalStr = "";
            finalStr += "<script language=javascript src=javascript/actb.js></script>\n";
            finalStr += "<script language=javascript src=javascript/common.js></script>\n";
            finalStr += "<script language=JavaScript id='AutoComplete'>\n";
            finalStr += "var customarray=new Array(";
            for (int termIndex = 0; termIndex < termsList.Count; termIndex++)
            {
                finalStr += "'" + EncodeJsString(termsList[termIndex].ToString()) + " ',";
            }
            finalStr += "'');";
            finalStr += System.Environment.NewLine;
            finalStr += "var obj1 = actb(document.getElementById('Author'),customarray);";
            finalStr += System.Environment.NewLine;
            finalStr += "var obj2 = actb(document.getElementById('Source'),customarray);";
            finalStr += System.Environment.NewLine;
            finalStr += "var obj3 = actb(document.getElementById('AddedValue'),customarray);";
            finalStr += System.Environment.NewLine;
            finalStr += "var obj4 = actb(document.getElementById('Justification'),customarray);";
            finalStr += "\n</script>";

            // Several change events in one postback each reach this method through
            // AttributeTextChanged; the key check leaves a single AutoComplete script in the
            // response.
            if (!IsStartupScriptRegistered("AutoComplete"))
            {
                RegisterStartupScript("AutoComplete", finalStr);
            }
        }

        private static string EncodeJsString(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (char.IsLetterOrDigit(c) || c == ' ')
                    sb.Append(c);
                else
                    sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Looks up the ID for the session's DomainName, passing an empty name instead of calling
        /// ToString on null when the session has none.
        /// </summary>
        private int GetDomainID()
        {
            DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
            String domainName = "";

            if (Session["DomainName"] != null)
                domainName = Session["DomainName"].ToString();

            int domainID = dbSelect.GetDomainID(domainName);

            return domainID;
        }
        #endregion

        /// <summary>
        /// Adds the SysName of each system in the session's domain to the dropdown. Items are
        /// appended to whatever the list already holds, and Page_Load calls this only on the first
        /// request.
        /// </summary>
        private void GetAllDomainNames()
        {
            DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
            int domainID = dbSelect.GetDomainID(Session["DomainName"].ToString());

            // Holding all system domains in a datareader
            System.Data.Odbc.OdbcDataReader dr = dbSelect.GetAllSystemNamesDR(domainID);
            while (dr.Read())
            {
                DropDownSystem.Items.Add((string)dr["SysName"]);
            }
            dr.Close(); //Close the datareader

        }
        /// <summary>
        /// Selects the session's system in the dropdown, which must already contain that name. When
        /// CurrentUCID is in the session, the stored use case's four management fields are copied
        /// into the text boxes; otherwise the boxes keep their markup values.
        /// </summary>
        public void RetrieveUseCaseMgmt()
        {
            DropDownSystem.SelectedValue = Session["SystemName"].ToString();
            if (Session["CurrentUCID"] != null)
            {
                DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
                UseCase useCase = dbSelect.GetUseCase(Convert.ToInt32(Session["CurrentUCID"]));

                Author.Text = useCase.Author;
                Source.Text = useCase.Source;
                AddedValue.Text = useCase.AddedValue;
                Justification.Text = useCase.Justification;

            }

        }
        /// <summary>
        /// Returns the highest use case number recorded for the system currently selected in the
        /// dropdown; callers add one to it to number a new use case in that system.
        /// </summary>
        private int GetMaxUseCaseID()
        {
            String systemName = DropDownSystem.SelectedItem.Value;
            DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
            int sysID = dbSelect.GetSystemID(systemName);
            int maxUseCaseID = dbSelect.GetMaxUseCaseID(sysID);

            return maxUseCaseID;


        }
        /// <summary>
        /// Creates a use case numbered currentUcID + 1 in the selected system, using the session's
        /// domain and the four text box values: a system whose maximum is 7 gets use case 8. The
        /// insert reports success as an empty status string, and any other text makes this return
        /// false.
        /// </summary>
        private Boolean InsertUseCase(int currentUcID)
        {
            String systemName = DropDownSystem.SelectedItem.Value;
            DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
            int sysID = dbSelect.GetSystemID(systemName);
            UseCase useCase = new UseCase();
            useCase.UseCaseID = currentUcID + 1;
            useCase.DomainName = Session["DomainName"].ToString();
            useCase.Author = Author.Text;
            useCase.Source = Source.Text;
            useCase.AddedValue = AddedValue.Text;
            useCase.Justification = Justification.Text;
            useCase.SysID = sysID;
            DBInsert_.DBInsert dbInsert = new DBInsert_.DBInsert();
            string status = dbInsert.InsertUseCaseMgmt(useCase);

            Boolean result;
            if (status == "")
                result = true;
            else result = false;

            return result;
        }

        /// <summary>
        /// Rewrites the use case stored under currentUCID with the current text box values, keeping
        /// the stored domain. If the dropdown now names another system, the use case is renumbered
        /// to useCaseID + 1, where useCaseID is that system's maximum, and its requirements are
        /// moved with UpdateReqChangedDomain. Otherwise it keeps its old number. Example: use case
        /// 3 of system 2 moved to system 5, whose maximum is 9, becomes use case 10 of system 5.
        /// </summary>
        private Boolean UpdateUseCase(int currentUCID, int useCaseID)
        {
            DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
            // currentUCID is the stored key taken by GetUseCase and UpdateUseCaseMgmt, separate
            // from the per-system UseCaseID number held in the record.
            UseCase oldUC = dbSelect.GetUseCase(currentUCID);
            String systemName = DropDownSystem.SelectedItem.Value;
            int systemID;

            int sysID = dbSelect.GetSystemID(systemName);

            if (sysID != oldUC.SysID)
                systemID = sysID;
            else systemID = oldUC.SysID;

            UseCase useCase = new UseCase();

            //A changed system gets a new use case ID, otherwise two use cases would be connected to the system.
            if (sysID != oldUC.SysID)
                useCase.UseCaseID = useCaseID + 1;
            else
                useCase.UseCaseID = oldUC.UseCaseID;

            useCase.DomainName = oldUC.DomainName;
            useCase.Author = Author.Text;
            useCase.Source = Source.Text;
            useCase.AddedValue = AddedValue.Text;
            useCase.Justification = Justification.Text;
            useCase.SysID = systemID;
            DBUpdate_.DBUpdate dbUpdate = new DBUpdate_.DBUpdate();
            string status = dbUpdate.UpdateUseCaseMgmt(useCase, currentUCID);
            Boolean result1;

            if (status == "")
                result1 = true;
            else result1 = false;


            //Update the changed requirements when the system changes.
            //currentUCID: previous UC
            //useCaseID + 1: new UCID

            string status2 = "";
            if (sysID != oldUC.SysID)
            {
                status2 = dbUpdate.UpdateReqChangedDomain(sysID, oldUC.SysID, useCaseID + 1, oldUC.UseCaseID);
            }

            Boolean result2;

            // True only when the use case update and, after a system change, the requirement move
            // both return an empty status; with no system change status2 stays empty and the use
            // case update alone decides.
            if (result1 && status2 == "")
                result2 = true;
            else result2 = false;

            return result2;
        }

        /// <summary>
        /// Runs only when the page validators pass. The first successful save switches the page to
        /// update mode by setting ExistingUC and storing the new use case's key in CurrentUCID, and
        /// later clicks update that use case. Unlike AttributeTextChanged, this insert path does
        /// not link the use case to users, to the cached user info or to a glossary.
        /// </summary>
        protected void Save2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Page.IsValid) //when button is pressed execute validator method
            {
                try
                {
                    int useCaseID;
                    bool result;
                    if (Session["ExistingUC"] == null)
                    {
                        useCaseID = GetMaxUseCaseID();
                        result = InsertUseCase(useCaseID);
                        if (result)
                        {
                            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");

                            //Code to advance text boxes
                            Session["ExistingUC"] = "true";
                            String systemName = DropDownSystem.SelectedItem.Value;
                            DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
                            int sysID = dbSelect.GetSystemID(systemName);

                            // The two-argument GetUseCase turns the new per-system number and
                            // system ID into the key that UpdateUseCase expects; the same value
                            // goes into both CurrentUCID and SelectedUCID.
                            Session["CurrentUCID"] = Session["SelectedUCID"] = dbSelect.GetUseCase(useCaseID + 1, sysID);
                        }
                        else
                            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
                    }
                    else
                    {
                        useCaseID = GetMaxUseCaseID();
                        result = UpdateUseCase(Convert.ToInt32(Session["CurrentUCID"]), useCaseID);
                        if (result)
                            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
                        else
                            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
                    }
                }
                catch (Exception error)
                {
                    Session["ErrorMsg"] = error.ToString();
                    Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
                }
            }
        }

        /// <summary>
        /// Adds a use case with this ID and an empty name to the matching system in the cached user
        /// info, a SortedList of DomainComp keyed by domain ID. FindIndex passes its predicate only
        /// the system, so the wanted ID travels through Session["sysID"], which is removed
        /// afterwards. Nothing is added when curUserInfo is absent or no system matches, and a use
        /// case already present by List.Contains, which uses UseCaseComp's Equals, is not added
        /// twice.
        /// </summary>
        private void AddUsecaseToUserInfoSession(int domainID, int systemID, int ucID)
        {
            if (Session["curUserInfo"] != null)
            {
                SortedList curUserInfo = (SortedList)Session["curUserInfo"];
                DomainComp cDomain = (DomainComp)curUserInfo[domainID];

                Session["sysID"] = systemID;
                int cSystemIndex = cDomain.Systems.FindIndex(IsSameAsSystemInSession);

                if (cSystemIndex > -1)
                {
                    SystemComp cSystem = cDomain.Systems[cSystemIndex];
                    UseCaseComp newUC = new UseCaseComp();

                    newUC.UseCaseID = ucID;
                    newUC.UseCaseName = string.Empty;

                    if (cSystem.Usecases != null)
                    {
                        if (!cSystem.Usecases.Contains(newUC))
                            cSystem.Usecases.Add(newUC);
                    }
                    else
                    {
                        cSystem.Usecases = new List<UseCaseComp>();
                        cSystem.Usecases.Add(newUC);
                    }

                    // The domain is removed and added back under the same key, and the list is
                    // stored in the session again, so the session holds the updated entry.
                    curUserInfo.Remove(domainID);
                    curUserInfo.Add(domainID, cDomain);
                }

                Session.Remove("sysID");
                Session["curUserInfo"] = curUserInfo;
            }
        }

        /// <summary>
        /// Predicate for FindIndex: it matches a system whose SystemID equals Session["sysID"] and
        /// matches nothing when that key is absent.
        /// </summary>
        private bool IsSameAsSystemInSession(SystemComp system)
        {
            if (Session["sysID"] != null)
                if (system.SystemID.Equals(Convert.ToInt32(Session["sysID"])))
                    return true;
                else
                    return false;
            else
                return false;
        }

        /// <summary>
        /// Shared save for the field and dropdown change events. A first save inserts the use case
        /// as Save2_Click does, then links it to the signed-in user, to every member of the
        /// administrator role and to each project manager linked to the signed-in user, adds it to
        /// the cached user info and creates its glossary. Later saves update the CurrentUCID use
        /// case. No validation runs and no popup is written here.
        /// </summary>
        private void AttributeTextChanged()
        {
            //Do the same as save button when any text box is changed or move the focus away from the text box OR
            //when system drop down is changed.
            int useCaseID;
            bool result;
            if (Session["ExistingUC"] == null)
            {
                useCaseID = GetMaxUseCaseID();
                result = InsertUseCase(useCaseID);
                if (result)
                {
                    //Code to advance text boxes
                    Session["ExistingUC"] = "true";
                    String systemName = DropDownSystem.SelectedItem.Value;
                    DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
                    DBInsert_.DBInsert dbInsert = new DBInsert_.DBInsert();
                    DBInsert_.DBInsert dbInsert2 = new DBInsert_.DBInsert("useradmin");
                    int sysID = dbSelect.GetSystemID(systemName);

                    // useCaseID is reused here and now holds the key returned for the new number
                    // and system, not the system's maximum.
                    useCaseID = dbSelect.GetUseCase(useCaseID + 1, sysID);
                    Session["CurrentUCID"] = Session["SelectedUCID"] = useCaseID;

                    //Insert Use case to User
                    dbInsert2.InsertUsecaseLinkedToUser(Membership.GetUser(System.Web.HttpContext.Current.User.Identity.Name).ProviderUserKey.ToString(),
                                                        useCaseID, string.Empty, sysID);

                    string[] adminUsers = System.Web.Security.Roles.GetUsersInRole("administrator");

                    foreach (string user in adminUsers)
                        dbInsert2.InsertUsecaseLinkedToUser(Membership.GetUser(user).ProviderUserKey.ToString(), useCaseID, string.Empty, sysID);

                    DBSelect_.DBSelect dbSelect2 = new DBSelect_.DBSelect("useradmin");
                    List<object> currentPMs = dbSelect2.GetProjectManagersLinkedToUser(
                                                Membership.GetUser(System.Web.HttpContext.Current.User.Identity.Name).ProviderUserKey);

                    if (currentPMs.Count > 0)
                    {
                        foreach (object PM in currentPMs)
                            dbInsert2.InsertUsecaseLinkedToUser(Membership.GetUser(PM).ProviderUserKey.ToString(), useCaseID, string.Empty, sysID);
                    }

                    //Insert Use case to User info session.
                    AddUsecaseToUserInfoSession(GetDomainID(), sysID, useCaseID);

                    string result2 = dbInsert.InsertGlossaryForUC(Convert.ToInt32(Session["CurrentUCID"]));
                }
            }
            else
            {
                useCaseID = GetMaxUseCaseID();
                result = UpdateUseCase(Convert.ToInt32(Session["CurrentUCID"]), useCaseID);
            }

            // A startup script applies only to the response it is registered in, so the
            // autocomplete script is registered again after each postback.
            EnableAutoComplete();
        }
        /// <summary>
        /// Each of the four text boxes and the system dropdown hands its change event to
        /// AttributeTextChanged, so an edited field is saved on the postback that reports it.
        /// </summary>
        protected void Author_TextChanged(object sender, System.EventArgs e)
        {
            AttributeTextChanged();
        }

        protected void Source_TextChanged(object sender, System.EventArgs e)
        {
            AttributeTextChanged();
        }

        protected void AddedValue_TextChanged(object sender, System.EventArgs e)
        {
            AttributeTextChanged();
        }

        protected void Justification_TextChanged(object sender, System.EventArgs e)
        {
            AttributeTextChanged();
        }

        protected void DropDownSystem_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            AttributeTextChanged();
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using DBSelect_;
using DBInsert_;
using DBUpdate_;
using ClassComponents;
/// <summary> 
/// Code to add entries for normal course of events of a use case
/// </summary>
namespace TelveVex
{
    /// <summary>
    /// Page that edits a use case's trigger, preconditions and success and failure ends.
    /// Session["ExistingUC"] decides between insert and update. Session["CurrentUCID"] names the
    /// use case once it exists.
    /// </summary>
    public class AddNormalCourse : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected System.Web.UI.WebControls.TextBox TriggerEvent;
        protected System.Web.UI.WebControls.TextBox Preconditions;
        protected ActionDataGrid1 ActionDataGrid1;
        protected System.Web.UI.WebControls.TextBox Successful;
        protected System.Web.UI.WebControls.TextBox Unsuccessful;
        protected System.Web.UI.WebControls.ImageButton Save2;
        protected System.Web.UI.WebControls.Button Save;

        /// <summary>
        /// Event handler to take care of the functions executed during Page_Load.
        /// In this case, it checks if this is the first load of the page. If 
        /// yes, it executes the function.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are loaded from the database only on first load, so post-backs keep what the
            // user typed.
            if (!this.Page.IsPostBack)
            {
                RetrieveUseCaseNormalCourse();
                EnableAutoComplete();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Save2.Click += new System.Web.UI.ImageClickEventHandler(this.Save2_Click);
        }

        private ArrayList GetActorsForAutoCompl(int currentUCID)
        {
            DBSelect dbselect = new DBSelect();
            DataSet allActorsDS = dbselect.GetAllActorsWithinUC(currentUCID);
            DataTable allActors = allActorsDS.Tables[0];
            ArrayList actorsArr = new ArrayList();

            foreach (DataRow row in allActors.Rows)
            {
                actorsArr.Add(row["ActorName"].ToString());
            }

            return actorsArr;
        }

        private ArrayList GetGlossaryTermsForAutoCompl(int domainID, int systemID, int ucID)
        {
            DBSelect dbselect = new DBSelect();
            DataSet glossaryTermsDS = dbselect.GetAllTermsWithinGlossaryDS(domainID, systemID, ucID);
            DataTable glossaryTerms = glossaryTermsDS.Tables[0];
            ArrayList glossaryTermsArr = new ArrayList();

            foreach (DataRow row in glossaryTerms.Rows)
            {
                glossaryTermsArr.Add(row["TermValue"].ToString());
            }

            return glossaryTermsArr;
        }

        private void EnableAutoComplete()
        {
            //get all the names of actors in the actor database
            DBSelect dbselect = new DBSelect();
            // Session["SystemName"] must be set. A missing value throws here.
            int systemID = dbselect.GetSystemID(Session["SystemName"].ToString());

            int currentUCID = 0;

            if (Session["CurrentUCID"] != null)
                currentUCID = Convert.ToInt32(Session["CurrentUCID"]);

            int domainID = GetDomainID();

            //get the actors as collection of strings
            ArrayList actorsArr = GetActorsForAutoCompl(currentUCID);

            //get the term values from the glossary as collection
            ArrayList glossaryTerms = GetGlossaryTermsForAutoCompl(domainID, systemID, currentUCID);

            //now put the array as string for javascript
            string scriptContent = "";
            scriptContent += "<script language=javascript src=javascript/actb.js></script>\n";
            scriptContent += "<script language=javascript src=javascript/common.js></script>\n";
            scriptContent += "<script language=JavaScript id='AutoComplete'>\n";

            scriptContent += "var customarray=new Array(";

            for (int i = 0; i < glossaryTerms.Count; i++)
            {
                // Quotes, backslashes, line breaks and "<" are escaped, so a term can neither close the JS string
                // nor end the script block.
                string term = EditNormalCourse.EncodeJsString(glossaryTerms[i].ToString());
                // Each term is emitted with a trailing space, for example 'Order ' for "Order".
                scriptContent = scriptContent + "'" + term + " ',";
            }

            // The final empty string closes the comma list, so the array always ends with one
            // blank entry, even with no terms.
            scriptContent += "'');";
            scriptContent += Environment.NewLine;

            // The element IDs must match the rendered client IDs of the four text boxes, or actb
            // gets null.
            scriptContent += "var obj1 = actb(document.getElementById('TriggerEvent'),customarray);";
            scriptContent += Environment.NewLine;

            scriptContent += "var obj2 = actb(document.getElementById('Preconditions'),customarray);";
            scriptContent += Environment.NewLine;

            scriptContent += "var obj3 = actb(document.getElementById('Successful'),customarray);";
            scriptContent += Environment.NewLine;

            scriptContent += "var obj4 = actb(document.getElementById('Unsuccessful'),customarray);";
            scriptContent += "\n</script>";

            // Registered once per request under the key "AutoComplete". A second call in the same
            // request leaves the first script in place.
            if (!IsStartupScriptRegistered("AutoComplete"))
            {
                RegisterStartupScript("AutoComplete", scriptContent);
            }
        }

        private int GetDomainID()
        {
            DBSelect dbSelect = new DBSelect();
            string DomainName = "";
            // An empty domain name is passed on when the session has none.
            if (Session["DomainName"] != null)
                DomainName = Session["DomainName"].ToString();
            int DomainID = dbSelect.GetDomainID(DomainName);

            return DomainID;
        }

        /// <summary>
        /// Retrieves the Use Case from the database (already saved) and displays 
        /// the normal course of events in the upper text area.
        /// </summary>
        public void RetrieveUseCaseNormalCourse()
        {
            if (Session["CurrentUCID"] != null)
            {
                DBSelect dbSelect = new DBSelect();
                UseCase tempUseCase = dbSelect.GetUseCase(Convert.ToInt32(Session["CurrentUCID"]));
                TriggerEvent.Text = tempUseCase.Trigger;
                Preconditions.Text = tempUseCase.Preconditions;
                Successful.Text = tempUseCase.SuccessEnd;
                Unsuccessful.Text = tempUseCase.FailedEnd;
            }
        }

        /// <summary>
        /// For a new use case the system comes from the session. For an existing one it comes from
        /// the stored use case.
        /// </summary>
        private int GetMaxUseCaseID()
        {
            DBSelect dbselect = new DBSelect();
            int sysID;
            if (Session["ExistingUC"] == null)
                sysID = dbselect.GetSystemID(Session["SystemName"].ToString());
            else
            {
                UseCase uc = dbselect.GetUseCase(Convert.ToInt32(Session["CurrentUCID"]));
                sysID = uc.SysID;
            }

            int maxUseCaseID = dbselect.GetMaxUseCaseID(sysID);

            return maxUseCaseID;
        }

        /// <summary>
        /// Inserts the Use Case values into the database.
        /// <param name="currentUcID">
        /// the use case to be inserted
        /// </param>
        /// </summary>
        private bool InsertUseCase(int currentUcID)
        {
            DBSelect dbSelect = new DBSelect();
            UseCase tempUseCase = new UseCase();
            tempUseCase.DomainName = Session["DomainName"].ToString();
            // The new number is the highest number in the system plus one, for example max 7 gives
            // 8. It is read separately from the insert, so two users saving at once can get the
            // same number.
            tempUseCase.UseCaseID = currentUcID + 1;
            tempUseCase.Trigger = TriggerEvent.Text;
            tempUseCase.Preconditions = Preconditions.Text;
            tempUseCase.SuccessEnd = Successful.Text;
            tempUseCase.FailedEnd = Unsuccessful.Text;
            tempUseCase.SysID = dbSelect.GetSystemID(Session["SystemName"].ToString());

            DBInsert dbInsert = new DBInsert();
            string inserted = dbInsert.InsertUseCaseNormalCourse(tempUseCase);

            // The insert layer returns an empty string on success and any other text on failure.
            if (inserted == "")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Updates the Use Case values in the database.
        /// <param name="currentUCID">
        /// the use case to be updated
        /// </param>
        /// </summary>
        private bool UpdateUseCase(int currentUCID)
        {
            UseCase tempUseCase = new UseCase();
            tempUseCase.Trigger = TriggerEvent.Text;
            tempUseCase.Preconditions = Preconditions.Text;
            tempUseCase.SuccessEnd = Successful.Text;
            tempUseCase.FailedEnd = Unsuccessful.Text;

            DBUpdate dbUpdate = new DBUpdate();
            // Only the four text fields are set. Other use case fields are not sent to the update.
            string updated = dbUpdate.UpdateUseCaseNormalCourse(tempUseCase, currentUCID);
            if (updated == "")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Event handler to take care of the actions that need to happen every time 
        /// the "Save2" button is clicked.  In this case, the use case is 
        /// saved to the database.
        /// </summary>
        private void Save2_Click(System.Object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Nothing is saved when page validation fails.
            if (this.Page.IsValid)
            {
                try
                {
                    int maxUseCaseID;
                    bool itemUpdated;

                    if (Session["ExistingUC"] == null)
                    {
                        maxUseCaseID = GetMaxUseCaseID();
                        itemUpdated = this.InsertUseCase(maxUseCaseID);

                        if (itemUpdated)
                        {
                            int ucID;
                            DBSelect dbselect = new DBSelect();
                            // Looks up the database ID of the row just inserted by its number
                            // (max+1) and system.
                            ucID = dbselect.GetUseCase((maxUseCaseID + 1), dbselect.GetSystemID(Session["SystemName"].ToString()));
                            Session["CurrentUCID"] = Session["SelectedUCID"] = ucID; //get the use case ID to use to update it with the alternate course of events

                            //opens a window giving the user the option of closing the window or modifying the alternate
                            //course of events.
                            Response.Write("<script language = Javascript> "
                                + "var newWindow = null; "
                                + "if (newWindow){ "
                                + "if (!newWindow.closed){ "
                                + "newWindow.focus(); }} "
                                + "var win=window.open"
                                + "('SuccessUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");

                            // Set only after the ID is stored, so later saves update this row
                            // rather than inserting again.
                            Session["ExistingUC"] = "true";
                        }
                        else
                            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
                    }
                    else
                    {
                        itemUpdated = UpdateUseCase(Convert.ToInt32(Session["CurrentUCID"]));
                        if (itemUpdated)
                        {
                            Response.Write("<script language = Javascript> "
                                + "var newWindow = null; "
                                + "if (newWindow){ "
                                + "if (!newWindow.closed){ "
                                + "newWindow.focus(); }} "
                                + "var win=window.open"
                                + "('" + "SuccessUC.aspx" + "','big','width=670,height=385,resizable=yes','true');</script>");
                        }
                        else
                            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text is passed through the session for ErrorPage.aspx to
                    // show.
                    Session["ErrorMsg"] = ex.ToString();
                    Response.Write("<script language = Javascript> "
                        + "var newWindow = null; "
                        + "if (newWindow){ "
                        + "if (!newWindow.closed){ "
                        + "newWindow.focus(); }} "
                        + "var win=window.open"
                        + "('" + "ErrorPage.aspx" + "','big','width=670,height=385,resizable=yes','true');</script>");
                }
            }
        }

        /// <summary>
        /// Keeps the cached per-user tree of domain, systems and use cases in step with the
        /// database after an insert. Does nothing when the tree is not cached.
        /// </summary>
        private void AddUsecaseToUserInfoSession(int domainID, int systemID, int ucID)
        {
            if (Session["curUserInfo"] != null)
            {
                SortedList curUserInfo = (SortedList)Session["curUserInfo"];
                DomainComp curDomain = (DomainComp)(curUserInfo[domainID]);

                // Session["sysID"] is a temporary parameter for the FindIndex predicate and is
                // removed afterwards.
                Session["sysID"] = systemID;

                int index = curDomain.Systems.FindIndex(IsSameAsSystemInSession);
                if (index > -1)
                {
                    SystemComp curSystem = (SystemComp)(curDomain.Systems[index]);

                    UseCaseComp curUsecase = new UseCaseComp();
                    curUsecase.UseCaseID = ucID;
                    curUsecase.UseCaseName = string.Empty;

                    if (curSystem.Usecases != null)
                    {
                        // Contains uses UseCaseComp equality. Unless Equals is overridden this
                        // compares references, so a duplicate ID may still be added.
                        if (!curSystem.Usecases.Contains(curUsecase))
                            curSystem.Usecases.Add(curUsecase);
                    }
                    else
                    {
                        curSystem.Usecases = new List<UseCaseComp>();
                        curSystem.Usecases.Add(curUsecase);
                    }

                    // Removed and re-added because SortedList.Add throws on a key that is already
                    // present.
                    curUserInfo.Remove(domainID);
                    curUserInfo.Add(domainID, curDomain);
                }

                Session.Remove("sysID");

                Session["curUserInfo"] = curUserInfo;
            }
        }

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
        /// Runs on every auto-postback from one of the four boxes. The first change inserts the use
        /// case, and every later change updates it.
        /// </summary>
        private void AttributeTextChanged()
        {
            int maxUseCaseID;
            bool itemUpdated;

            //this part is executed when the trigger, preconditions, successful, and unsuccessful events text 
            //boxes are set to autopostback.  Everytime the data is changed inside these text boxes, the value
            //is immediately updated into the database.
            if (Session["ExistingUC"] == null)
            {
                maxUseCaseID = GetMaxUseCaseID();
                itemUpdated = this.InsertUseCase(maxUseCaseID);

                if (itemUpdated)
                {
                    int ucID;
                    DBSelect dbselect = new DBSelect();
                    DBInsert dbInsert = new DBInsert();
                    DBInsert dbInsert2 = new DBInsert("useradmin");
                    ucID = dbselect.GetUseCase((maxUseCaseID + 1), dbselect.GetSystemID(Session["SystemName"].ToString()));
                    Session["CurrentUCID"] = Session["SelectedUCID"] = ucID; //get the use case ID to use to update it with the alternate course of events
                    Session["ExistingUC"] = "true";

                    int sysID = dbselect.GetSystemID(Session["SystemName"].ToString());

                    // The new use case is linked to the current user, to every administrator, and
                    // to the user's project managers, all with an empty name.
                    dbInsert2.InsertUsecaseLinkedToUser(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey.ToString(), ucID, string.Empty, sysID);

                    string[] admins = Roles.GetUsersInRole("administrator");

                    foreach (string administrator in admins)
                        dbInsert2.InsertUsecaseLinkedToUser(Membership.GetUser(administrator).ProviderUserKey.ToString(), ucID, string.Empty, sysID);

                    DBSelect dbselect2 = new DBSelect("useradmin");

                    List<object> pms = dbselect2.GetProjectManagersLinkedToUser(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey);
                    if (pms.Count > 0)
                    {
                        foreach (object pm in pms)
                            dbInsert2.InsertUsecaseLinkedToUser(Membership.GetUser(pm).ProviderUserKey.ToString(), ucID, string.Empty, sysID);
                    }

                    //add the new use case to the session that holds a sorted list of the domaind id and content
                    AddUsecaseToUserInfoSession(GetDomainID(), sysID, ucID);

                    //****************** Add Glossary ********************//
                    string result = dbInsert.InsertGlossaryForUC(ucID);
                    //*********************************************************//
                }
            }
            else
            {
                itemUpdated = UpdateUseCase(Convert.ToInt32(Session["CurrentUCID"]));
            }

            //if one of the fields are modified, refresh the autocomplete
            EnableAutoComplete();
        }

        protected void TriggerEvent_TextChanged(object sender, System.EventArgs e)
        {
            AttributeTextChanged();
        }

        protected void Preconditions_TextChanged(object sender, System.EventArgs e)
        {
            AttributeTextChanged();
        }

        protected void Successful_TextChanged(object sender, System.EventArgs e)
        {
            AttributeTextChanged();
        }

        protected void Unsuccessful_TextChanged(object sender, System.EventArgs e)
        {
            AttributeTextChanged();
        }
    }
}

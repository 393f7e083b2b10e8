using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Xml;
using ClassComponents;
using XMLProc;
using QueryExpansion;
using QueryPreparation;
using QueryMatching;
using DBSelect_;
using DBInsert_;
using DBDelete_;
using NLP;
using WSD;
using WordNet;
using WordsMatching;
using skmDataGrid;
using DBSelect = DBSelect_.DBSelect;
using DBInsert = DBInsert_.DBInsert;

namespace TelveVex
{
    public partial class ConstructQueryUC : System.Web.UI.Page
    {
        #region Code of WebPage

        /// <summary>
        /// Working copy of the registry selection: keys are registry IDs (int) and values are
        /// RegistryComp objects with their chosen properties. Handlers load it from
        /// Session["selectedRegistries"], change it and write it back, because this field itself
        /// does not survive to the next request.
        /// </summary>
        protected SortedList selectedRegistriesTemp = new SortedList();
        /// <summary>
        /// Flat list filled by StoreAllSelectedReqs with alternating ID and description entries,
        /// one pair per functional requirement. It is set to null when the request has no
        /// functional requirements.
        /// </summary>
        protected ArrayList functionalReqTypes = new ArrayList();
        /// <summary>
        /// Flat list of ID, type and description triples, one triple per non-functional
        /// requirement, or null when the request has none. For example, two requirements give six
        /// entries.
        /// </summary>
        protected ArrayList nonFunctionalReqTypes = new ArrayList();
        StringBuilder completeQuery = new StringBuilder();
        StringBuilder unstructQuery = new StringBuilder();
        StringBuilder functionalQuery = new StringBuilder();
        StringBuilder nonFunctionalQuery = new StringBuilder();
        /// <summary>
        /// Terms produced by gloss expansion in CreateQueryTerms. It stays the initial empty list
        /// unless 'Terms in definition' is selected, and PrepareQueryTerms returns it as its third
        /// element.
        /// </summary>
        ArrayList additionalTermList = new ArrayList();
        ArrayList compoundTermList = new ArrayList();
        /// <summary>
        /// Next term ID to hand out. It is set to 1 only on the first load; on a postback the new
        /// page object starts it at the default 0. CreateQueryTerms and ExpandTerms advance it so
        /// that IDs stay unique within one query build.
        /// </summary>
        int termIDCounter;
        /// <summary>
        /// Context captured when the page object is created; ProcessQuery reassigns it when
        /// decomposition is off.
        /// </summary>
        HttpContext context = HttpContext.Current;
        /// <summary>
        /// Whether StoreAllSelectedReqs splits the request into sub-requests. It is read from the
        /// checkbox on postbacks and forced on by InitListBoxes when a query range is stored. It is
        /// cleared after one decomposition, so later loop passes do not split again.
        /// </summary>
        bool decomposeOrNot;
        /// <summary>
        /// Result of DecomposeUseCaseRequest.Decompose. ProcessQuery reads a sub-request ID at
        /// index i-1 and a file reference at index i, and uses the list's count as its loop bound.
        /// It stays null when no decomposition ran in this request.
        /// </summary>
        ArrayList subRequestIDsAndFileRefs;

        /// <summary>
        /// Per-run list to which the scoring overload of ExecuteVSM appends each VSM_SR's service
        /// descriptions. ProcessQuery creates it, so that overload may only run inside
        /// ProcessQuery.
        /// </summary>
        ArrayList serviceDescriptionsSet;
        /// <summary>
        /// Matcher from the most recent scoring run of ExecuteVSM. ProcessQuery calls its
        /// NormalizeMultipleMatchedScores after all sub-request passes, so it holds the last pass's
        /// instance.
        /// </summary>
        protected VSM_SR vsm;

        /// <summary>
        /// On the first GET, loads the request or saved query into the fields, then restores the
        /// list controls and grids. On postbacks only decomposeOrNot is refreshed from the
        /// checkbox, because the controls come back with their own state. Errors are traced and a
        /// short message is written instead.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!Page.IsPostBack)
                {
                    termIDCounter = 1;
                    int id = 0;
                    // Without a stored request ID, 0 is used, which gives the file name
                    // ServiceRequest_0.xml.
                    if (Session["CurrentServiceRequestID"] != null)
                        id = Convert.ToInt32(Session["CurrentServiceRequestID"]);

                    // A saved query takes precedence over the plain service request.
                    // GetQueryFromXml also puts its registry, part-of-speech, expansion,
                    // max-results, owner and provider choices into session. InitListBoxes and the
                    // grid code below read those values, so this call must run first.
                    if (Session["CurrentQueryID"] == null)
                        GetServiceRequestFromXml("ServiceRequest_" + id.ToString() + ".xml");
                    else
                        GetQueryFromXml("Query_" + Session["CurrentQueryID"].ToString() + ".xml");

                    // Reset QueryPattern on back event //
                    if (!Page.IsPostBack)
                    {
                        // The revised-request button and its label stay hidden unless a pattern
                        // step has just succeeded.
                        requestp.Visible = false;
                        ReqLab.Visible = false;

                        if (Session["PatternSuccess"] != null)
                        {
                            requestp.Visible = true;
                            ReqLab.Visible = true;

                            // Overwrites the fields just loaded with the revised use case from the
                            // same request file.
                            GetRevisedServiceRequestFromXml("ServiceRequest_" + id.ToString() + ".xml");
                        }
                        // Removing the flag makes the revised view appear once; the next fresh
                        // load shows the plain request again.
                        Session.Remove("PatternSuccess");
                    }

                    // List items are added only on the first load; on postbacks the lists come
                    // back with their items and selections.
                    InitListBoxes();
                    // The registry grid must be bound before the check-all or from-session code
                    // below, since both walk its rows.
                    BindGridRegistries();

                    // With a registry already chosen in this session, its properties are shown;
                    // otherwise the placeholder path for registry 0 runs.
                    if (Session["Regid"] != null)
                        BindGridRegProperties("PropertyID");
                    else
                        BindGridRegProperties();

                    // A first visit selects every registry except local federations, with all
                    // their properties. Otherwise the stored selection is ticked again.
                    if (Session["selectedRegistries"] == null)
                        CheckAllRegistriesAndProperties();
                    else
                        CheckRegistriesFromSession();
                }
                else
                {
                    // Keeps the field in step with the checkbox for this postback, since field
                    // values from the earlier request are gone.
                    decomposeOrNot = DecomposeCheckBox.Checked;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred while loading the page.");
            }
        }

        /// <summary>
        /// Shows the history grid with its two filters and labels, and sets the toggle text to Hide
        /// so that BtnHideOrShowHistory_Click switches back.
        /// </summary>
        private void RequestHistoryEnabled()
        {
            BtnHideOrShowHistory.Text = "Hide";
            RequestHistoryDataGrid1.Visible = true;
            DDLDateFilter.Visible = true;
            DDLOwner.Visible = true;
            Label1.Visible = true;
            Label3.Visible = true;
        }

        /// <summary>
        /// Mirror of RequestHistoryEnabled: hides the same controls and sets the toggle text to
        /// Show.
        /// </summary>
        private void RequestHistoryDisabled()
        {
            BtnHideOrShowHistory.Text = "Show";
            RequestHistoryDataGrid1.Visible = false;
            DDLDateFilter.Visible = false;
            DDLOwner.Visible = false;
            Label1.Visible = false;
            Label3.Visible = false;
        }

        /// <summary>
        /// Looks up the user IDs linked to the project manager in the useradmin database. Each ID
        /// is turned into a MembershipUser through the membership provider, in the order the IDs
        /// were returned.
        /// </summary>
        protected MembershipUserCollection GetUsersForProjectManager(object projectManagerID)
        {
            DBSelect dbSelect = new DBSelect("useradmin");
            List<object> userIDs = dbSelect.GetUsersLinkedToProjectManager(projectManagerID);

            MembershipUserCollection users = new MembershipUserCollection();
            MembershipUser user;
            foreach (object userID in userIDs)
            {
                user = Membership.GetUser(userID);
                users.Add(user);
            }
            return users;
        }

        /// <summary>
        /// Fills the option controls and restores each one from its session key, with these
        /// defaults: all expansion and part-of-speech items selected, 20 results, today's date, and
        /// the current user as owner. The option texts added here are the exact strings that the
        /// Determine* methods and CreateQueryTerms compare against, so renaming an item changes
        /// what those methods recognise.
        /// </summary>
        private void InitListBoxes()
        {
            // With no stored choice the history is hidden. Any stored value other than Enabled or
            // Disabled leaves the controls as the markup set them.
            if (Session["selectedRequestHistory"] == null)
            {
                RequestHistoryDisabled();

            }
            else
            {
                if (Session["selectedRequestHistory"].ToString().Equals("Enabled"))
                    RequestHistoryEnabled();
                else if (Session["selectedRequestHistory"].ToString().Equals("Disabled"))
                    RequestHistoryDisabled();
            }

            string d = DateTime.Today.ToShortDateString();

            // The stored date is reformatted to the server culture's short date form.
            if (Session["selectedRequestDate"] == null)
                Date.Text = d;
            else
                Date.Text = Convert.ToDateTime(Session["selectedRequestDate"]).ToShortDateString();
            if (Session["selectedProvider"] != null)
                Provider.Text = Session["selectedProvider"].ToString();

            DDLDateFilter.Items.Add("All");
            DDLDateFilter.Items.Add("Today");
            DDLDateFilter.Items.Add("Last 7 days");
            DDLDateFilter.Items.Add("Last Month");
            DDLDateFilter.Items.Add("Last Year");

            // The date filter defaults to All, and that default is written back so later requests
            // see a stored choice.
            if (Session["selectedDateRange"] == null)
            {
                DDLDateFilter.SelectedValue = "All";
                Session["selectedDateRange"] = DDLDateFilter.SelectedValue;
            }
            else
                DDLDateFilter.SelectedValue = Session["selectedDateRange"].ToString();

            // The current user is always the first owner option. A user in the Project Manager
            // role gets the users linked to them, even when also an administrator. An
            // administrator who is not a project manager gets every membership user except
            // themselves.
            DDLOwner.Items.Add(HttpContext.Current.User.Identity.Name);
            if (HttpContext.Current.User.IsInRole("Project Manager") || HttpContext.Current.User.IsInRole("administrator"))
            {
                MembershipUserCollection users = new MembershipUserCollection();
                if (HttpContext.Current.User.IsInRole("Project Manager"))
                    users = GetUsersForProjectManager(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey);
                else
                {
                    users = Membership.GetAllUsers();
                    users.Remove(HttpContext.Current.User.Identity.Name);
                }
                foreach (MembershipUser u in users)
                    DDLOwner.Items.Add(u.UserName);

            }
            // The owner text box mirrors the selected owner; GetQueryOwner later reads the same
            // session value for new queries.
            if (Session["selectedOwner"] == null)
            {
                DDLOwner.SelectedValue = HttpContext.Current.User.Identity.Name;
                Session["selectedOwner"] = DDLOwner.SelectedValue;
                Owner.Text = HttpContext.Current.User.Identity.Name;
            }
            else
            {
                DDLOwner.SelectedValue = Session["selectedOwner"].ToString();
                Owner.Text = Session["selectedOwner"].ToString();
            }

            ExpansionType.Items.Add("Similar Terms (Synonym)");
            ExpansionType.Items.Add("Generic Terms (Hypernym)");
            ExpansionType.Items.Add("Terms in definition");

            // With no stored choice, all three expansion types start selected.
            if (Session["selectedTermExpansion"] == null)
            {
                foreach (ListItem li in ExpansionType.Items)
                {
                    li.Selected = true;
                }
            }
            else
            {
                // Each stored enum selects the item at a fixed index. The Items.Add order above
                // (synonym, hypernym, definition) must therefore stay in step with these indices.
                List<ExpansionType> selectedTermExpansions = (List<ExpansionType>)Session["selectedTermExpansion"];
                for (int i = 0; i < selectedTermExpansions.Count; i++)
                {
                    ExpansionType et = selectedTermExpansions[i];

                    if (et.Equals(ClassComponents.ExpansionType.SYNONYM))
                        ExpansionType.Items[0].Selected = true;
                    if (et.Equals(ClassComponents.ExpansionType.HYPERNYM))
                        ExpansionType.Items[1].Selected = true;
                    if (et.Equals(ClassComponents.ExpansionType.GLOSS))
                        ExpansionType.Items[2].Selected = true;
                }
            }

            PosSelection.Items.Add("Noun");
            PosSelection.Items.Add("Verb");
            PosSelection.Items.Add("Adverb");
            PosSelection.Items.Add("Adjective");

            if (Session["selectedPartOfSpeech"] == null)
            {
                foreach (ListItem li in PosSelection.Items)
                {
                    li.Selected = true;
                }
            }
            else
            {
                // Indices follow the Add order Noun, Verb, Adverb, Adjective; for example, a
                // stored list of VERB and ADJECTIVE selects items 1 and 3.
                List<PartOfSpeechType> posTypes = (List<PartOfSpeechType>)Session["selectedPartOfSpeech"];
                for (int i = 0; i < posTypes.Count; i++)
                {
                    if (posTypes[i].Equals(PartOfSpeechType.NOUN))
                        PosSelection.Items[0].Selected = true;
                    if (posTypes[i].Equals(PartOfSpeechType.VERB))
                        PosSelection.Items[1].Selected = true;
                    if (posTypes[i].Equals(PartOfSpeechType.ADVERB))
                        PosSelection.Items[2].Selected = true;
                    if (posTypes[i].Equals(PartOfSpeechType.ADJECTIVE))
                        PosSelection.Items[3].Selected = true;
                }
            }

            MaxResults.Items.Add("5");
            MaxResults.Items.Add("10");
            MaxResults.Items.Add("20");
            MaxResults.Items.Add("30");
            MaxResults.Items.Add("50");
            MaxResults.Items.Add("100");

            // The stored value must be one of the six options above, because setting SelectedValue
            // to a value not in the list throws.
            if (Session["selectedMaxResults"] == null)
                MaxResults.SelectedValue = "20";
            else
                MaxResults.SelectedValue = Session["selectedMaxResults"].ToString();

            // A stored query ID range means the last run was decomposed, so the checkbox is forced
            // on. Otherwise the stored DecomposeOrNot flag is used, which is false when absent.
            if (Session["CurrentRangeOfQueryIDs"] != null)
            {
                decomposeOrNot = true;
                DecomposeCheckBox.Checked = decomposeOrNot;
            }
            else
            {
                decomposeOrNot = Convert.ToBoolean(Session["DecomposeOrNot"]);

                DecomposeCheckBox.Checked = decomposeOrNot;
            }
        }

        /// <summary>
        /// Resolves the session's domain name to its database ID. A missing name is passed as the
        /// empty string, and the result is whatever GetDomainID returns for it.
        /// </summary>
        private int GetCurrentDomainID()
        {
            DBSelect dbSelect = new DBSelect();
            string domainName = "";
            if (Session["DomainName"] != null)
                domainName = Session["DomainName"].ToString();
            int domainId = dbSelect.GetDomainID(domainName);
            return domainId;
        }

        /// <summary>
        /// Same lookup as GetCurrentDomainID, for the session's system name.
        /// </summary>
        private int GetCurrentSystemID()
        {
            DBSelect dbSelect = new DBSelect();
            string systemName = "";
            if (Session["SystemName"] != null)
                systemName = Session["SystemName"].ToString();
            int systemId = dbSelect.GetSystemID(systemName);

            return systemId;
        }

        /// <summary>
        /// Selected use case ID from session, or 0 when none is stored.
        /// </summary>
        private int GetCurrentUseCaseID()
        {
            int curUseCaseID = 0;
            if (Session["SelectedUCID"] != null)
                curUseCaseID = Convert.ToInt32(Session["SelectedUCID"]);
            return curUseCaseID;
        }

        /// <summary>
        /// Component type stored in session, or the empty string. The save methods only write
        /// anything when it equals UseCaseComp.
        /// </summary>
        private string DetermineComponentType()
        {
            string componentType = string.Empty;
            if (Session["ServiceRequestType"] != null)
                componentType = Session["ServiceRequestType"].ToString();
            return componentType;
        }

        /// <summary>
        /// Always returns SECSE, so every caller that branches on it takes its SECSE path.
        /// </summary>
        private RegistryType DetermineRegistryType()
        {
            return RegistryType.SECSE;
        }

        /// <summary>
        /// Builds the enum list from the selected items by their text. A ListItem added from a
        /// plain string uses that string as its Value, so these comparisons match the texts from
        /// InitListBoxes. The result follows list order; for example, Noun and Adverb selected give
        /// [NOUN, ADVERB].
        /// </summary>
        private List<PartOfSpeechType> DeterminePartOfSpeechTypes()
        {
            List<PartOfSpeechType> posTypes = new List<PartOfSpeechType>();
            foreach (ListItem li in PosSelection.Items)
            {
                if (li.Selected)
                {
                    if (li.Value == "Noun")
                        posTypes.Add(PartOfSpeechType.NOUN);
                    if (li.Value == "Verb")
                        posTypes.Add(PartOfSpeechType.VERB);
                    if (li.Value == "Adjective")
                        posTypes.Add(PartOfSpeechType.ADJECTIVE);
                    if (li.Value == "Adverb")
                        posTypes.Add(PartOfSpeechType.ADVERB);
                }
            }
            return posTypes;
        }

        /// <summary>
        /// Same mapping for expansion types; with nothing selected the list is empty.
        /// </summary>
        private List<ExpansionType> DetermineExpansionTypes()
        {
            List<ExpansionType> expTypes = new List<ExpansionType>();
            foreach (ListItem li in ExpansionType.Items)
            {
                if (li.Selected)
                {
                    if (li.Value == "Similar Terms (Synonym)")
                        expTypes.Add(ClassComponents.ExpansionType.SYNONYM);
                    if (li.Value == "Generic Terms (Hypernym)")
                        expTypes.Add(ClassComponents.ExpansionType.HYPERNYM);
                    if (li.Value == "Terms in definition")
                        expTypes.Add(ClassComponents.ExpansionType.GLOSS);
                }
            }
            return expTypes;
        }

        /// <summary>
        /// Maps a displayed part-of-speech name to the short tag form passed to
        /// CheckAndGetStemsForAll (noun, verb, adv, adj). An unknown name gives the empty string.
        /// </summary>
        private string DeterminePosSelection(string inputPos)
        {
            string posType = "";

            if (inputPos == "Noun")
                posType = "noun";
            if (inputPos == "Verb")
                posType = "verb";
            if (inputPos == "Adverb")
                posType = "adv";
            if (inputPos == "Adjective")
                posType = "adj";

            return posType;
        }

        /// <summary>
        /// Maps Gloss/Definition to OVERVIEW and Hypernym to HYPERPTR. Any other input, including
        /// the list texts from InitListBoxes, gives the empty string.
        /// </summary>
        private string DetermineExpansionType(string inputType)
        {
            string expType = "";
            if (inputType == "Gloss/Definition")
                expType = "OVERVIEW";
            if (inputType == "Hypernym")
                expType = "HYPERPTR";
            return expType;
        }

        /// <summary>
        /// Reads the use case from the named service request file and copies each non-empty field
        /// into its text box. An empty field hides both the box and its label, so only the filled
        /// parts of the request are shown.
        /// </summary>
        private void GetServiceRequestFromXml(string fileRef)
        {
            UseCaseComp useCaseComp;

            ReadServiceRequest serviceRequest = new ReadServiceRequest(fileRef, "ServiceRequest");
            useCaseComp = serviceRequest.GetUseCaseCompFromXML();

            if (!useCaseComp.UseCaseName.Equals(string.Empty))
                UCName.Text = useCaseComp.UseCaseName;
            else
            {
                LabelUCName.Visible = false;
                UCName.Visible = false;
            }

            if (!useCaseComp.Actors.Equals(string.Empty))
                TBoxActors.Text = useCaseComp.Actors;
            else
            {
                LabelActors.Visible = false;
                TBoxActors.Visible = false;
            }

            if (!useCaseComp.Precis.Equals(string.Empty))
                Precis.Text = useCaseComp.Precis;
            else
            {
                LabelPrecis.Visible = false;
                Precis.Visible = false;
            }

            if (!useCaseComp.ProblemStmt.Equals(string.Empty))
                ProblemStmt.Text = useCaseComp.ProblemStmt;
            else
            {
                LabelProblemStmt.Visible = false;
                ProblemStmt.Visible = false;
            }

            if (!useCaseComp.Assumptions.Equals(string.Empty))
                Assumptions.Text = useCaseComp.Assumptions;
            else
            {
                LabelAssumptions.Visible = false;
                Assumptions.Visible = false;
            }

            if (!useCaseComp.Preconditions.Equals(string.Empty))
                Preconditions.Text = useCaseComp.Preconditions;
            else
            {
                LabelPreconditions.Visible = false;
                Preconditions.Visible = false;
            }

            if (!useCaseComp.SuccessEnd.Equals(string.Empty))
                SuccessEnd.Text = useCaseComp.SuccessEnd;
            else
            {
                LabelSuccEnd.Visible = false;
                SuccessEnd.Visible = false;
            }

            if (!useCaseComp.FailedEnd.Equals(string.Empty))
                UnSuccessEnd.Text = useCaseComp.FailedEnd;
            else
            {
                LabelUnSuccEnd.Visible = false;
                UnSuccessEnd.Visible = false;
            }

            if (!useCaseComp.Trigger.Equals(string.Empty))
                TriggerEvent.Text = useCaseComp.Trigger;
            else
            {
                LabelTrigger.Visible = false;
                TriggerEvent.Visible = false;
            }

            // Other is never hidden. The stored value none is shown as a blank box, and an empty
            // value leaves the box as it was.
            if (!useCaseComp.Other.Equals(string.Empty))
            {
                if (useCaseComp.Other != "none")
                    Other.Text = useCaseComp.Other;
                else
                    Other.Text = string.Empty;
            }

        }

        /// <summary>
        /// Collects the request's requirements, and may decompose it, before writing. This order
        /// matters because the writer takes the functionalReqTypes and nonFunctionalReqTypes lists
        /// that StoreAllSelectedReqs fills. Nothing is written unless the component type is
        /// UseCaseComp.
        /// </summary>
        private void SaveServiceRequestToXml(int serviceRequestID, string fileRef)
        {
            UseCaseComp useCaseComp;

            string componentType = DetermineComponentType();

            StoreAllSelectedReqs(serviceRequestID, fileRef);

            if (componentType == "UseCaseComp")
            {
                useCaseComp = StoreSelectedUseCaseAttributes();

                WriteServiceRequest writer = new WriteServiceRequest(fileRef, useCaseComp, componentType);
                writer.WriteUseCaseCompToXml(serviceRequestID, functionalReqTypes, nonFunctionalReqTypes);

            }

        }

        /// <summary>
        /// Restores a saved query into session for InitListBoxes: part-of-speech and expansion
        /// lists, max results, owner and provider. The registry selection is stored only when it
        /// holds at least one registry, so an empty saved list leaves the session selection alone.
        /// The use case fields are shown with the same hide-when-empty rule as
        /// GetServiceRequestFromXml.
        /// </summary>
        private void GetQueryFromXml(string fileRef)
        {
            UseCaseComp useCaseComp;

            ReadQuery query = new ReadQuery(fileRef);

            SortedList slRegistries = query.GetRegistriesFromXML();
            if (slRegistries.Count > 0)
                Session["selectedRegistries"] = slRegistries;

            List<PartOfSpeechType> posTypes = query.GetPartOfSpeechFromXML();
            Session["selectedPartOfSpeech"] = posTypes;

            List<ExpansionType> expTypes = query.GetTermExpansionFromXML();
            Session["selectedTermExpansion"] = expTypes;

            Session["selectedMaxResults"] = query.GetMaxResultsFromXML();

            Session["selectedOwner"] = query.GetOwnerFromXML();

            Session["selectedProvider"] = query.GetProviderFromXML();

            useCaseComp = query.GetUseCaseCompFromXML();

            if (!useCaseComp.UseCaseName.Equals(string.Empty))
                UCName.Text = useCaseComp.UseCaseName;
            else
            {
                LabelUCName.Visible = false;
                UCName.Visible = false;
            }

            if (!useCaseComp.Actors.Equals(string.Empty))
                TBoxActors.Text = useCaseComp.Actors;
            else
            {
                LabelActors.Visible = false;
                TBoxActors.Visible = false;
            }

            if (!useCaseComp.Precis.Equals(string.Empty))
                Precis.Text = useCaseComp.Precis;
            else
            {
                LabelPrecis.Visible = false;
                Precis.Visible = false;
            }

            if (!useCaseComp.ProblemStmt.Equals(string.Empty))
                ProblemStmt.Text = useCaseComp.ProblemStmt;
            else
            {
                LabelProblemStmt.Visible = false;
                ProblemStmt.Visible = false;
            }

            if (!useCaseComp.Assumptions.Equals(string.Empty))
                Assumptions.Text = useCaseComp.Assumptions;
            else
            {
                LabelAssumptions.Visible = false;
                Assumptions.Visible = false;
            }

            if (!useCaseComp.Preconditions.Equals(string.Empty))
                Preconditions.Text = useCaseComp.Preconditions;
            else
            {
                LabelPreconditions.Visible = false;
                Preconditions.Visible = false;
            }

            if (!useCaseComp.SuccessEnd.Equals(string.Empty))
                SuccessEnd.Text = useCaseComp.SuccessEnd;
            else
            {
                LabelSuccEnd.Visible = false;
                SuccessEnd.Visible = false;
            }

            if (!useCaseComp.FailedEnd.Equals(string.Empty))
                UnSuccessEnd.Text = useCaseComp.FailedEnd;
            else
            {
                LabelUnSuccEnd.Visible = false;
                UnSuccessEnd.Visible = false;
            }

            if (!useCaseComp.Trigger.Equals(string.Empty))
                TriggerEvent.Text = useCaseComp.Trigger;
            else
            {
                LabelTrigger.Visible = false;
                TriggerEvent.Visible = false;
            }

            if (!useCaseComp.Other.Equals(string.Empty))
            {
                if (useCaseComp.Other != "none")
                    Other.Text = useCaseComp.Other;
                else
                    Other.Text = string.Empty;
            }

        }

        /// <summary>
        /// Writes Query_&lt;fileRef&gt; from the selected use case terms and requirements, then
        /// runs matching chosen by the registry selection. Only a selection of exactly one registry
        /// can pick the pattern or SeCSE paths. Any other count, for example two registries, leaves
        /// all three flags false and sends the saved query text to the remote bridge service.
        /// Session["selectedRegistries"] must be set, because the registry list is read through
        /// TransformSessionRegistryToRegistiesCompList.
        /// </summary>
        private void SaveQueryToXml(int queryID, string fileRef)
        {
            int serviceRequestId = 0;

            if (Session["CurrentServiceRequestID"] != null)
                serviceRequestId = Convert.ToInt32(Session["CurrentServiceRequestID"]);

            // StoreAttributeSelection gathers the current request's terms using the selected parts
            // of speech and expansion types, plus the domain, system and use case IDs from
            // session.
            StoreAttributeSelection saSelection = new StoreAttributeSelection(serviceRequestId,
                Session["SelectedPatterns"], DetermineRegistryType(), GetCurrentDomainID(), GetCurrentSystemID(), GetCurrentUseCaseID(),
                DeterminePartOfSpeechTypes(), DetermineExpansionTypes());

            UseCaseTermListComp useCaseTermListComp;
            ArrayList functReqCompList = new ArrayList();
            ArrayList nonFunctReqCompList = new ArrayList();

            string componentType = DetermineComponentType();

            if (componentType == "UseCaseComp")
            {
                useCaseTermListComp = saSelection.StoreSelectedUseCaseTLAttributes();
                functReqCompList = saSelection.StoreAllSelectedFunctReqComp(functionalReqTypes);
                nonFunctReqCompList = saSelection.StoreAllSelectedNonFunctReqComp(nonFunctionalReqTypes);

                WriteQuery queryWriter = new WriteQuery("Query_" + fileRef, useCaseTermListComp, componentType,
                    Convert.ToInt32(MaxResults.SelectedValue), DeterminePartOfSpeechTypes(), DetermineExpansionTypes(),
                    Provider.Text, TransformSessionRegistryToRegistiesCompList(), GetQueryOwner());
                // The query file must be written before matching, since the SeCSE and bridge paths
                // below read it back from disk.
                queryWriter.WriteUseCaseCompToXml(queryID, 3, functReqCompList, nonFunctReqCompList);

                bool contains_SeCSELocal = false;
                bool contains_SeCSE = false;
                bool contains_Patterns = false;

                List<RegistryComp> localRegTypes = TransformSessionRegistryToRegistiesCompList();

                if (localRegTypes.Count == 1)
                {
                    foreach (RegistryComp rc in localRegTypes)
                    {
                        if (rc.RegistryType.Equals("SeCSE federations (local)"))
                            contains_SeCSELocal = true;
                        else if (rc.RegistryType.Equals("SeCSE federations"))
                            contains_SeCSE = true;
                        else if (rc.RegistryType.Equals("Pattern Catalogue"))
                            contains_Patterns = true;
                    }
                }

                if (contains_Patterns)
                {
                    // the pattern catalogue alone: its patterns are matched and offered in PatternMatching.aspx
                    ExecuteXQuery("MatchedPatterns_" + fileRef, useCaseTermListComp, componentType, functReqCompList, nonFunctReqCompList, RegistryType.ESD);
                    // The pattern matcher gets fileRef as its part reference. Storing the registry
                    // list under SelectedPatterns is what makes ProcessQuery open
                    // PatternMatching.aspx instead of SuccessQuery.aspx.
                    ExecuteVSM("MatchedPatterns_" + fileRef, fileRef, useCaseTermListComp, componentType, functReqCompList, nonFunctReqCompList, RegistryType.ESD);
                    Session["SelectedPatterns"] = localRegTypes;
                }
                else if (contains_SeCSELocal || contains_SeCSE)
                {
                    // A local federation wins when chosen. Check_Clicked_Registry keeps a local
                    // federation as the only selected registry, which lets it reach this
                    // single-registry branch.
                    RegistryType registryTypeLocal = RegistryType.SECSE;
                    // check for 'SeCSE federations (local)'
                    if (contains_SeCSELocal)
                        registryTypeLocal = RegistryType.SECSE_LOCAL;
                    else
                        registryTypeLocal = RegistryType.SECSE;


                    // Step 1: read the query file
                    XMLProc.ESDQuerySerialized.Query querySerialized = ObjectXMLSerializer<XMLProc.ESDQuerySerialized.Query>.Load
                        (SettingsTool.GetSetting("XmlFilePath") + @"Query\Query_" + fileRef);

                    // Step 2: get the UCComp out of it
                    XMLProc.ESDQuerySerialized.QuerySubQuery querySubQuery = querySerialized.SubQuery[0];

                    // Takes the first item of the first sub-query, which WriteUseCaseCompToXml
                    // wrote just above. The cast throws if that item is not a use case component.
                    XMLProc.ESDQuerySerialized.UseCaseComponent useCaseComp = (XMLProc.ESDQuerySerialized.UseCaseComponent)querySubQuery.Items[0];

                    // Step 3: serialize the UCComp, so that it can be used for the XQuery construction
                    ComponentCreation cc = new ComponentCreation();
                    UseCaseTermListComp ucTermListComp = (UseCaseTermListComp)cc.CreateESDQueryComponent(useCaseComp, componentType);

                    // The requirement lists are replaced by ones rebuilt from the saved file, so
                    // matching sees the requirements as they were serialized.
                    functReqCompList = cc.CreateESDQueryFunctReqComp(useCaseComp.FunctReqs);
                    nonFunctReqCompList = cc.CreateESDQueryNonFunctReqComp(useCaseComp.NonFunctReqs);

                    // Step 4: execute the query on the selected SeCSE federations
                    ExecuteXQuery("MatchedServices_" + fileRef, useCaseTermListComp, componentType, functReqCompList, nonFunctReqCompList, registryTypeLocal);
                    // No part reference is passed for service matching; VSM_SR is built with the
                    // selected max results.
                    ExecuteVSM("MatchedServices_" + fileRef, null, useCaseTermListComp, componentType, functReqCompList, nonFunctReqCompList, registryTypeLocal);

                }
                else
                {
                    // Read query file
                    string filepath = SettingsTool.GetSetting("XmlFilePath") + @"Query\Query_" + fileRef;
                    // The whole query XML is read as text because the bridge service takes the
                    // document as a string.
                    FileStream fileStr = new FileStream(filepath, FileMode.Open, FileAccess.Read);

                    StreamReader sr = new StreamReader(fileStr);
                    string fileContent = sr.ReadToEnd();
                    sr.Close();

                    fileStr.Close();

                    global::Request.ESDUSQLBridge.ESDUSQLBridgeService service = new global::Request.ESDUSQLBridge.ESDUSQLBridgeService();
                    // The service returns its matches as an XML string, which is stored as the
                    // detailed result file.
                    string xml = service.executeQuery(fileContent);

                    string path = SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Detailed\" + "MatchedServices_" + fileRef;
                    // FileMode.Create overwrites any earlier result file with this name.
                    // Encoding.ASCII writes any character outside ASCII as a question mark.
                    FileStream fr = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    StreamWriter sw = new StreamWriter(fr, Encoding.ASCII);

                    sw.Write(xml);
                    sw.Flush();
                    sw.Close();
                    fr.Close();

                    WriteMatchedServices writerMS = new WriteMatchedServices("MatchedServices_" + fileRef);
                    // The Basic result set is written, sorted and then cut to the selected
                    // maximum, in that order. Convert.ToInt16 is enough because the largest option
                    // is 100.
                    writerMS.WriteDifferentVersionMatchedServicesToXml("Basic");
                    writerMS.TransformXmlToSortedXml("Basic");
                    writerMS.FilterResults(Convert.ToInt16(MaxResults.SelectedValue), "Basic");
                   
                }
            }

        }

        /// <summary>
        /// Variant used for sub-request passes; it writes the query the same way. Its registry type
        /// comes from DetermineRegistryType, which always returns SECSE, so the first branch runs.
        /// That branch merges its per-service initial scores into finalOverallScoreValuesInitial
        /// for later normalization.
        /// </summary>
        private void SaveQueryToXml(int queryID, string fileRef, ref LookupCollection finalOverallScoreValuesInitial)
        {
            int serviceRequestId = 0;

            if (Session["CurrentServiceRequestID"] != null)
                serviceRequestId = Convert.ToInt32(Session["CurrentServiceRequestID"]);

            StoreAttributeSelection saSelection = new StoreAttributeSelection(serviceRequestId,
            Session["SelectedPatterns"], DetermineRegistryType(), GetCurrentDomainID(), GetCurrentSystemID(), GetCurrentUseCaseID(),
            DeterminePartOfSpeechTypes(), DetermineExpansionTypes());

            UseCaseTermListComp useCaseTermListComp;
            ArrayList functReqCompList = new ArrayList();
            ArrayList nonFunctReqCompList = new ArrayList();

            string componentType = DetermineComponentType();

            if (componentType == "UseCaseComp")
            {
                useCaseTermListComp = saSelection.StoreSelectedUseCaseTLAttributes();
                functReqCompList = saSelection.StoreAllSelectedFunctReqComp(functionalReqTypes);
                nonFunctReqCompList = saSelection.StoreAllSelectedNonFunctReqComp(nonFunctionalReqTypes);

                WriteQuery queryWriter = new WriteQuery("Query_" + fileRef, useCaseTermListComp, componentType,
                    Convert.ToInt32(MaxResults.SelectedValue), DeterminePartOfSpeechTypes(), DetermineExpansionTypes(),
                    Provider.Text, TransformSessionRegistryToRegistiesCompList(), GetQueryOwner());
                queryWriter.WriteUseCaseCompToXml(queryID, 3, functReqCompList, nonFunctReqCompList);

                if (DetermineRegistryType().Equals(RegistryType.SECSE))
                {
                    ExecuteXQuery("MatchedServices_" + fileRef, useCaseTermListComp, componentType, functReqCompList, nonFunctReqCompList, RegistryType.SECSE);
                    // The scoring overload of ExecuteVSM also records the matcher in vsm and its
                    // service descriptions in serviceDescriptionsSet.
                    BuildFinalOverallScoreValuesInitial(ExecuteVSM("MatchedServices_" + fileRef, null, useCaseTermListComp, componentType, functReqCompList, nonFunctReqCompList, RegistryType.SECSE, true), ref finalOverallScoreValuesInitial);
                }
                else if (DetermineRegistryType().Equals(RegistryType.SECSE_LOCAL))
                {
                    ExecuteXQuery("MatchedServices_" + fileRef, useCaseTermListComp, componentType, functReqCompList, nonFunctReqCompList, RegistryType.SECSE_LOCAL);
                    BuildFinalOverallScoreValuesInitial(ExecuteVSM("MatchedServices_" + fileRef, null, useCaseTermListComp, componentType, functReqCompList, nonFunctReqCompList, RegistryType.SECSE_LOCAL, true), ref finalOverallScoreValuesInitial);
                }
                else if (DetermineRegistryType().Equals(RegistryType.ESD))
                {
                    ExecuteXQuery("MatchedPatterns_" + fileRef, useCaseTermListComp, componentType, functReqCompList, nonFunctReqCompList, RegistryType.ESD);
                    ExecuteVSM("MatchedPatterns_" + fileRef, fileRef, useCaseTermListComp, componentType, functReqCompList, nonFunctReqCompList, RegistryType.ESD);

                }
            }

        }

        private void BuildFinalOverallScoreValuesInitial(LookupCollection latestOverallScoreValuesInitial, ref LookupCollection finalOverallScoreValuesInitial)
        {
            double latestScore, finalScore;

            foreach (string key in latestOverallScoreValuesInitial.Keys)
            {
                latestScore = Convert.ToDouble(latestOverallScoreValuesInitial[key]);

                if (!finalOverallScoreValuesInitial.Contains(key))
                {
                    finalOverallScoreValuesInitial.Add(key, latestScore);
                }
                else
                {
                    finalScore = Convert.ToDouble(finalOverallScoreValuesInitial[key]);
                    if (latestScore > finalScore)
                    {
                        finalOverallScoreValuesInitial[key] = latestScore;
                    }
                }

            }
        }

        /// <summary>
        /// Writes QueryTerms.xml under the XmlFilePath setting, replacing any existing file. Each
        /// row becomes a TermClass_i element, and each term is wrapped in a Term element holding a
        /// Term&lt;j&gt; child. For example, [[a, b], [c]] gives TermClass_0 with Term0=a and
        /// Term1=b, and TermClass_1 with Term0=c.
        /// </summary>
        private void CreateQueryTermsToXml(int queryID, string[][] expandedQueryTerms)
        {
            XmlTextWriter writer = new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath") + "QueryTerms.xml", null);

            writer.WriteStartDocument();
            writer.WriteStartElement("Query");
            writer.WriteAttributeString("queryid", queryID.ToString());

            for (int i = 0; i < expandedQueryTerms.Length; i++)
            {
                writer.WriteStartElement("TermClass_" + i);

                for (int j = 0; j < expandedQueryTerms[i].Length; j++)
                {
                    writer.WriteStartElement("Term");

                    writer.WriteElementString("Term" + j, expandedQueryTerms[i][j].ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Builds a UseCaseComp from the text boxes. Empty boxes get the placeholder empty, and an
        /// empty Other gets none, which the readers above turn back into a blank box.
        /// </summary>
        private UseCaseComp StoreSelectedUseCaseAttributes()
        {
            UseCaseComp useCaseComp = new UseCaseComp();

            if (!UCName.Text.Equals(string.Empty))
                useCaseComp.UseCaseName = UCName.Text;
            else useCaseComp.UseCaseName = "empty";

            if (!TBoxActors.Text.Equals(string.Empty))
                useCaseComp.Actors = TBoxActors.Text;
            else useCaseComp.Actors = "empty";

            if (!Precis.Text.Equals(string.Empty))
                useCaseComp.Precis = Precis.Text;
            else useCaseComp.Precis = "empty";

            if (!ProblemStmt.Text.Equals(string.Empty))
                useCaseComp.ProblemStmt = ProblemStmt.Text;
            else useCaseComp.ProblemStmt = "empty";

            if (!Assumptions.Text.Equals(string.Empty))
                useCaseComp.Assumptions = Assumptions.Text;
            else useCaseComp.Assumptions = "empty";

            if (!Preconditions.Text.Equals(string.Empty))
                useCaseComp.Preconditions = Preconditions.Text;
            else useCaseComp.Preconditions = "empty";

            if (!SuccessEnd.Text.Equals(string.Empty))
                useCaseComp.SuccessEnd = SuccessEnd.Text;
            else useCaseComp.SuccessEnd = "empty";

            if (!UnSuccessEnd.Text.Equals(string.Empty))
                useCaseComp.FailedEnd = UnSuccessEnd.Text;
            else useCaseComp.FailedEnd = "empty";

            if (!TriggerEvent.Text.Equals(string.Empty))
                useCaseComp.Trigger = TriggerEvent.Text;
            else useCaseComp.Trigger = "empty";

            if (!Other.Text.Equals(string.Empty))
                useCaseComp.Other = Other.Text;
            else useCaseComp.Other = "none";

            return useCaseComp;
        }

        /// <summary>
        /// Reads the functional and non-functional requirements of the request file into the flat
        /// type lists. When decomposeOrNot is set, it gathers all of them into one GenericReqComp
        /// array and decomposes the use case into sub-requests. Decomposition needs a use case and
        /// more than one requirement: one functional plus one non-functional qualifies, a single
        /// functional requirement does not.
        /// </summary>
        private void StoreAllSelectedReqs(int serviceRequestID, string fileRef)
        {
            string reqComponents = "";
            reqComponents = "ServiceRequest";
            ReadServiceRequest srRead = new ReadServiceRequest(fileRef, reqComponents);
            ArrayList functReqComps = srRead.GetReqCompsFromXML("functional", "UseCase");
            bool functRequirements = false;
            bool nonFunctRequirements = false;

            // Fresh lists on each call, so a second call does not append to the first call's
            // entries.
            functionalReqTypes = new ArrayList();
            nonFunctionalReqTypes = new ArrayList();

            if (functReqComps != null)
            {
                functRequirements = true;
                // Pairs are stored flat; for example, requirement 7 with text 'log in' adds 7 and
                // then 'log in'.
                for (int i = 0; i < functReqComps.Count; i++)
                {
                    FunctReqComp reqComp = (FunctReqComp)functReqComps[i];

                    functionalReqTypes.Add(reqComp.FunctReqID);
                    functionalReqTypes.Add(reqComp.DescriptionString);

                }

            }
            else
                functionalReqTypes = null;

            ArrayList nonFunctReqComps = srRead.GetReqCompsFromXML("nonFunctional", "UseCase");

            if (nonFunctReqComps != null)
            {
                nonFunctRequirements = true;

                for (int i = 0; i < nonFunctReqComps.Count; i++)
                {
                    NonFunctReqComp reqComp = (NonFunctReqComp)nonFunctReqComps[i];

                    nonFunctionalReqTypes.Add(reqComp.NonFunctReqID);
                    nonFunctionalReqTypes.Add(reqComp.ReqType);
                    nonFunctionalReqTypes.Add(reqComp.DescriptionString);

                }

            }
            else
                nonFunctionalReqTypes = null;
            //3. Decompose UC (and thus creating subrequests)
            if (decomposeOrNot)
            {
                UseCaseComp useCase;
                string decomposeDebug = "";

                GenericReqComp[] listOfRelevantRequirements;
                int numberOfRequirements = 0;

                if (functRequirements && nonFunctRequirements)
                {
                    // Functional requirements fill the first slots and non-functional ones follow.
                    // ArrayList.CopyTo into a typed array requires each element to be assignable
                    // to GenericReqComp.
                    numberOfRequirements = functReqComps.Count + nonFunctReqComps.Count;
                    listOfRelevantRequirements = new GenericReqComp[numberOfRequirements];
                    functReqComps.CopyTo(listOfRelevantRequirements, 0);
                    nonFunctReqComps.CopyTo(listOfRelevantRequirements, functReqComps.Count);
                }
                else if (functRequirements)
                {
                    numberOfRequirements = functReqComps.Count;
                    listOfRelevantRequirements = new GenericReqComp[numberOfRequirements];
                    functReqComps.CopyTo(listOfRelevantRequirements, 0);
                }
                else if (nonFunctRequirements)
                {
                    numberOfRequirements = nonFunctReqComps.Count;
                    listOfRelevantRequirements = new GenericReqComp[numberOfRequirements];
                    nonFunctReqComps.CopyTo(listOfRelevantRequirements, 0);
                }
                else
                {
                    listOfRelevantRequirements = null;
                }

                useCase = srRead.GetUseCaseCompFromXML();

                if (useCase != null && listOfRelevantRequirements != null && (listOfRelevantRequirements.Length > 1))
                {
                    string srFileRef = "ServiceRequest_" + serviceRequestID.ToString();
                    DecomposeUseCaseRequest decomposer = new DecomposeUseCaseRequest(srFileRef,
                        GetCurrentUseCaseID(), useCase, listOfRelevantRequirements, serviceRequestID);

                    // The returned list is what ProcessQuery loops over in its later passes.
                    subRequestIDsAndFileRefs = decomposer.Decompose();
                    // Cleared so that sub-request passes, which call this method again, do not
                    // decompose once more.
                    decomposeOrNot = false;
                }
                else
                {
                    decomposeDebug += "No requirements found to decompose or no UseCaseComp...";

                }
            }
        }

        /// <summary>
        /// Builds the three-part term list for a target text. The parts are the expanded terms from
        /// CreateQueryTerms on the lower-cased text, a compound list holding one placeholder term
        /// none, and the gloss terms in additionalTermList. CreateQueryTerms must run first because
        /// it sets both termIDCounter and additionalTermList.
        /// </summary>
        private ArrayList PrepareQueryTerms(string targetText)
        {
            ArrayList useCaseTerms = new ArrayList();
            ArrayList expandedUseCaseTerms;

            expandedUseCaseTerms = CreateQueryTerms(targetText.ToLower());

            ArrayList compoundTermList = new ArrayList();
            // The placeholder takes the next ID after every term CreateQueryTerms numbered; for
            // example, 12 when the counter ended at 12.
            CompoundTerm ct = new CompoundTerm();
            ct.TermID = termIDCounter++;
            ct.TermValue = "none";
            compoundTermList.Add(ct);

            useCaseTerms.Add(expandedUseCaseTerms);
            useCaseTerms.Add(compoundTermList);
            useCaseTerms.Add(additionalTermList);

            return useCaseTerms;
        }

        /// <summary>
        /// Turns text into numbered query terms. The steps are glossary matching, successive-word
        /// grouping, stop-word removal, tagging, part-of-speech split, WordNet stems for each
        /// selected part of speech, duplicate removal, and then synonym, hypernym and gloss
        /// expansion. Only the parts of speech and expansion types selected in the lists take part,
        /// while glossary terms are always kept.
        /// </summary>
        private ArrayList CreateQueryTerms(string targetText)
        {
            // Determine what pos tags need to be retrieved from text
            bool isNounTagNeeded = false;
            bool isVerbTagNeeded = false;
            bool isAdjTagNeeded = false;
            bool isAdvTagNeeded = false;

            foreach (ListItem li in PosSelection.Items)
            {
                if (li.Selected)
                {
                    if (li.Value == "Noun")
                        isNounTagNeeded = true;
                    if (li.Value == "Verb")
                        isVerbTagNeeded = true;
                    if (li.Value == "Adjective")
                        isAdjTagNeeded = true;
                    if (li.Value == "Adverb")
                        isAdvTagNeeded = true;

                }
            }
            // Determine what expansion is needed
            bool isSynonymExpNeeded = false;
            bool isHypernymExpNeeded = false;
            bool isGlossExpNeeded = false;

            foreach (ListItem li in ExpansionType.Items)
            {
                if (li.Selected)
                {
                    if (li.Value == "Similar Terms (Synonym)")
                        isSynonymExpNeeded = true;
                    if (li.Value == "Generic Terms (Hypernym)")
                        isHypernymExpNeeded = true;
                    if (li.Value == "Terms in definition")
                        isGlossExpNeeded = true;
                }
            }

            int curDomainID = GetCurrentDomainID();
            int curSystemID = GetCurrentSystemID();
            int curUseCaseID = GetCurrentUseCaseID();

            StringProc strProc = new StringProc();
            // Terms are checked against the local glossary for the current domain, system and use
            // case.
            ArrayList checkedTermList = strProc.CheckTermsInLocalGlossary(targetText, curDomainID, curSystemID, curUseCaseID);
            ArrayList successiveTermList = strProc.CheckMultipleSuccessiveWords(checkedTermList);
            // The last two entries of the successive-word list are dropped before stop-word
            // filtering. A list with fewer than two entries makes RemoveAt throw.
            successiveTermList.RemoveAt((successiveTermList.Count - 1));
            successiveTermList.RemoveAt((successiveTermList.Count - 1));

            StopListProc stopProc = new StopListProc();

            string whichStopList = "single";

            ArrayList stopList = stopProc.stopWords;

            ArrayList filteredSingleTermList = stopProc.EliminateStopWords(successiveTermList, whichStopList);

            PosTagger tagger = new PosTagger();

            ArrayList retrievedText = tagger.RetrieveTaggedText(filteredSingleTermList);
            // glossaryList is read from the tagger after RetrieveTaggedText, which fills it.
            ArrayList detectedGlossaryTerms = tagger.glossaryList;


            PosExtraction ex = new PosExtraction();
            ex.GetAllPoS(retrievedText);

            ArrayList nounList = ex.nounList;
            ArrayList verbList = ex.verbList;
            ArrayList adjList = ex.adjList;
            ArrayList advList = ex.advList;

            WNProc wnProc = new WNProc();

            ArrayList taggedNouns;
            ArrayList taggedVerbs;
            ArrayList taggedAdjectives;
            ArrayList taggedAdverbs;

            // Lists for unselected parts of speech stay null, and every later step skips them
            // using the same flag.
            if (isNounTagNeeded)
                taggedNouns = wnProc.CheckAndGetStemsForAll(nounList, "noun");
            else
                taggedNouns = null;
            if (isVerbTagNeeded)
                taggedVerbs = wnProc.CheckAndGetStemsForAll(verbList, "verb");
            else
                taggedVerbs = null;
            if (isAdjTagNeeded)
                taggedAdjectives = wnProc.CheckAndGetStemsForAll(adjList, "adj");
            else
                taggedAdjectives = null;
            if (isAdvTagNeeded)
                taggedAdverbs = wnProc.CheckAndGetStemsForAll(advList, "adv");
            else
                taggedAdverbs = null;

            ArrayList postEliminatedNouns;
            ArrayList postEliminatedVerbs;
            ArrayList postEliminatedAdjs;
            ArrayList postEliminatedAdvs;

            if (isNounTagNeeded)
                postEliminatedNouns = strProc.EliminateDuplicates(taggedNouns, false);
            else
                postEliminatedNouns = null;
            if (isVerbTagNeeded)
                postEliminatedVerbs = strProc.EliminateDuplicates(taggedVerbs, false);
            else
                postEliminatedVerbs = null;
            if (isAdjTagNeeded)
                postEliminatedAdjs = strProc.EliminateDuplicates(taggedAdjectives, false);
            else
                postEliminatedAdjs = null;
            if (isAdvTagNeeded)
                postEliminatedAdvs = strProc.EliminateDuplicates(taggedAdverbs, false);
            else
                postEliminatedAdvs = null;


            ArrayList postEliminatedGlossaryTerms = strProc.EliminateDuplicates(detectedGlossaryTerms, false);

            ArrayList eliminatedTermsList = new ArrayList();

            eliminatedTermsList.AddRange(postEliminatedGlossaryTerms);
            if (isNounTagNeeded)
                eliminatedTermsList.AddRange(postEliminatedNouns);
            if (isVerbTagNeeded)
                eliminatedTermsList.AddRange(postEliminatedVerbs);
            if (isAdjTagNeeded)
                eliminatedTermsList.AddRange(postEliminatedAdjs);
            if (isAdvTagNeeded)
                eliminatedTermsList.AddRange(postEliminatedAdvs);


            // A second duplicate pass, with the flag set to true, runs over the merged list of
            // glossary terms and all selected parts of speech.
            ArrayList eliminatedTermsList2 = strProc.EliminateDuplicates(eliminatedTermsList, true);




            WSD.CompleteDisambiguation disambi = new WSD.CompleteDisambiguation();
            ArrayList monosemList = disambi.ExtractMonosemousTerms(eliminatedTermsList2);

            ArrayList queryComponentTerms = new ArrayList();

            // The counter is advanced once before numbering, so the first glossary term gets one
            // more than the current value. For example, from 1 the glossary terms get 2 and 3, and
            // nouns continue at 4.
            termIDCounter++;
            for (int i = 0; i < postEliminatedGlossaryTerms.Count; i++)
            {
                SingleTerm tempTerm = (SingleTerm)postEliminatedGlossaryTerms[i];

                // Each base term gets a fresh ID, RefTerm 0, ExpType empty and ExpWeight 0.
                tempTerm.TermID = termIDCounter++;
                tempTerm.RefTerm = 0;
                tempTerm.ExpType = "empty";
                tempTerm.ExpWeight = 0;

            }
            queryComponentTerms.AddRange(postEliminatedGlossaryTerms);

            // Nouns, verbs, adjectives and adverbs are numbered in that order after the glossary
            // terms, so ID order matches the order in which terms are appended to
            // queryComponentTerms.
            if (isNounTagNeeded)
            {
                for (int j = 0; j < postEliminatedNouns.Count; j++)
                {
                    SingleTerm tempNoun = (SingleTerm)postEliminatedNouns[j];

                    tempNoun.TermID = termIDCounter++;
                    tempNoun.RefTerm = 0;
                    tempNoun.ExpType = "empty";
                    tempNoun.ExpWeight = 0;
                }
                queryComponentTerms.AddRange(postEliminatedNouns);
            }

            if (isVerbTagNeeded)
            {
                for (int j = 0; j < postEliminatedVerbs.Count; j++)
                {
                    SingleTerm tempVerb = (SingleTerm)postEliminatedVerbs[j];

                    tempVerb.TermID = termIDCounter++;
                    tempVerb.RefTerm = 0;
                    tempVerb.ExpType = "empty";
                    tempVerb.ExpWeight = 0;

                }
                queryComponentTerms.AddRange(postEliminatedVerbs);
            }

            if (isAdjTagNeeded)
            {
                for (int j = 0; j < postEliminatedAdjs.Count; j++)
                {
                    SingleTerm tempAdj = (SingleTerm)postEliminatedAdjs[j];

                    tempAdj.TermID = termIDCounter++;
                    tempAdj.RefTerm = 0;
                    tempAdj.ExpType = "empty";
                    tempAdj.ExpWeight = 0;

                }
                queryComponentTerms.AddRange(postEliminatedAdjs);
            }

            if (isAdvTagNeeded)
            {
                for (int j = 0; j < postEliminatedAdvs.Count; j++)
                {
                    SingleTerm tempAdv = (SingleTerm)postEliminatedAdvs[j];

                    tempAdv.TermID = termIDCounter++;
                    tempAdv.RefTerm = 0;
                    tempAdv.ExpType = "empty";
                    tempAdv.ExpWeight = 0;

                }
                queryComponentTerms.AddRange(postEliminatedAdvs);
            }

            ExpandTerms expTool = new ExpandTerms();
            ArrayList synonymTermList = new ArrayList();
            if (isSynonymExpNeeded)
            {
                // The counter is handed to the expander and read back after each expansion, so IDs
                // continue across synonym, hypernym and gloss terms without repeats.
                expTool.AssignTermIDCounter(termIDCounter);
                synonymTermList = expTool.ExpandTermListWithSynonyms(queryComponentTerms);
                termIDCounter = expTool.GetTermIDCounter();
            }

            ArrayList hypernymTermList = new ArrayList();
            if (isHypernymExpNeeded)
            {
                expTool.AssignTermIDCounter(termIDCounter);
                hypernymTermList = expTool.ExpandTermListWithHypernyms(queryComponentTerms);
                termIDCounter = expTool.GetTermIDCounter();
            }

            if (isGlossExpNeeded)
            {
                expTool.AssignTermIDCounter(termIDCounter);
                additionalTermList = expTool.ExpandTermListWithGloss(queryComponentTerms);
                termIDCounter = expTool.GetTermIDCounter();
            }


            // Expansion results are appended only after all three expansions have run, so each
            // expansion sees just the base terms and hypernyms are not derived from synonyms.
            // Gloss terms go to additionalTermList, not into this list.
            if (isSynonymExpNeeded)
                queryComponentTerms.AddRange(synonymTermList);
            if (isHypernymExpNeeded)
                if (hypernymTermList != null)
                    queryComponentTerms.AddRange(hypernymTermList);

            return queryComponentTerms;

        }

        /// <summary>
        /// Runs the XQuery step for one registry type. ESD uses the pattern executor and local
        /// SeCSE uses the service executor, each wrapped in an explicit connect and disconnect.
        /// Plain SeCSE runs XQueryExecution without them, and other registry types do nothing.
        /// </summary>
        private void ExecuteXQuery(string fileRef, object requestComponent, string componentType,
            ArrayList functReqsList, ArrayList nonFunctReqsList, RegistryType registryType)
        {
            if (registryType.Equals(RegistryType.ESD))
            {
                ExecuteXQuery_PC execXQry = new ExecuteXQuery_PC(fileRef, requestComponent, componentType);
                execXQry.DBConnect();
                execXQry.XQueryExecution(functReqsList, nonFunctReqsList);
                execXQry.DBDisconnect();
            }
            else if (registryType.Equals(RegistryType.SECSE_LOCAL))
            {
                ExecuteXQuery_SR execXQry = new ExecuteXQuery_SR(fileRef, requestComponent, componentType, registryType);
                execXQry.DBConnect();
                execXQry.XQueryExecution_Local(functReqsList, nonFunctReqsList);
                execXQry.DBDisconnect();
            }
            else if (registryType.Equals(RegistryType.SECSE))
            {
                ExecuteXQuery_SR execXQry = new ExecuteXQuery_SR(fileRef, requestComponent, componentType, registryType);
                execXQry.XQueryExecution(functReqsList, nonFunctReqsList);
            }
        }

        /// <summary>
        /// Runs the matching step after the XQuery step, with the same file reference. ESD matches
        /// the use case against patterns; SeCSE and local SeCSE match it against services, limited
        /// to the selected max results. Nothing is returned or kept.
        /// </summary>
        private void ExecuteVSM(string fileRef, string partFileRef, object requestComponent, string componentType,
            ArrayList functReqsList, ArrayList nonFunctReqsList, RegistryType registryType)
        {
            if (registryType.Equals(RegistryType.ESD))
            {
                VSM_PC vsmPC = new VSM_PC(fileRef, partFileRef, requestComponent, componentType);
                vsmPC.MatchUseCaseCompToPatterns(functReqsList, nonFunctReqsList);
            }
            else if (registryType.Equals(RegistryType.SECSE) ||
                registryType.Equals(RegistryType.SECSE_LOCAL))
            {
                VSM_SR vsmSR = new VSM_SR(fileRef, requestComponent, componentType, Convert.ToInt32(MaxResults.SelectedValue));
                vsmSR.MatchUseCaseCompToServices(functReqsList, nonFunctReqsList, false);
            }
        }

        /// <summary>
        /// Scoring variant used for sub-request passes. For SeCSE types it keeps the matcher in
        /// vsm, appends its service descriptions to serviceDescriptionsSet (created by
        /// ProcessQuery) and returns the initial overall scores for merging. ESD runs the pattern
        /// matcher and, like any other type, returns null.
        /// </summary>
        private LookupCollection ExecuteVSM(string fileRef, string partFileRef, object requestComponent, string componentType,
            ArrayList functReqsList, ArrayList nonFunctReqsList, RegistryType registryType, bool multipleQueries)
        {
            if (registryType.Equals(RegistryType.ESD))
            {
                VSM_PC vsmPC = new VSM_PC(fileRef, partFileRef, requestComponent, componentType);
                vsmPC.MatchUseCaseCompToPatterns(functReqsList, nonFunctReqsList);
            }
            else if (registryType.Equals(RegistryType.SECSE) ||
                registryType.Equals(RegistryType.SECSE_LOCAL))
            {
                vsm = new VSM_SR(fileRef, requestComponent, componentType, Convert.ToInt32(MaxResults.SelectedValue));
                vsm.MatchUseCaseCompToServices(functReqsList, nonFunctReqsList, true);
                serviceDescriptionsSet.Add(vsm.serviceDescriptions);

                LookupCollection overallScoreValuesInitial = vsm.overallScoreValuesInitial;
                return overallScoreValuesInitial;
            }
            return null;
        }

        /// <summary>
        /// Binds every registry to the first grid. With no rows it adds one blank row, hides all
        /// columns except column 1 (whose header then carries the message) and disables row
        /// selection. The grid therefore shows a message instead of disappearing.
        /// </summary>
        public void BindGridRegistries()
        {
            DBSelect dbSelect = new DBSelect();
            DataSet dsRegistries = dbSelect.GetAllRegistriesDS();

            if (dsRegistries.Tables[0].Rows.Count == 0)
            {
                // The loop runs once, adding a single blank row.
                for (int i = 0; i < 1; i++)
                {
                    DataRow dr = dsRegistries.Tables[0].NewRow();
                    dsRegistries.Tables[0].Rows.Add(dr);
                }

                PrettyDataGrid1.Columns[0].Visible = false;
                PrettyDataGrid1.Columns[2].Visible = false;
                PrettyDataGrid1.Columns[3].Visible = false;
                PrettyDataGrid1.Columns[5].Visible = false;
                PrettyDataGrid1.Columns[6].Visible = false;
                PrettyDataGrid1.RowSelectionEnabled = false;

                PrettyDataGrid1.Columns[1].Visible = true;
                PrettyDataGrid1.Columns[1].HeaderText = "Currently no registries stored.";

                PrettyDataGrid1.DataSource = dsRegistries;
                PrettyDataGrid1.DataBind();

            }
            else
            {
                dsRegistries.Tables[0].TableName = "registry";
                PrettyDataGrid1.AutoGenerateColumns = false;
                PrettyDataGrid1.DataSource = dsRegistries;
                PrettyDataGrid1.DataBind();
            }
        }

        /// <summary>
        /// Placeholder binding for the property grid: registry 0 is queried and, when it has no
        /// properties, a blank row with a prompt header is shown. If that query returns rows or
        /// null, nothing is bound and the grid keeps its current state.
        /// </summary>
        private void BindGridRegProperties()
        {
            try
            {
                DBSelect dbSelect = new DBSelect();
                DataSet dsRegistryProperties = dbSelect.GetRegPropertiesDS(0);
                if (dsRegistryProperties != null && dsRegistryProperties.Tables[0].Rows.Count == 0)
                {
                    for (int i = 0; i < 1; i++)
                    {
                        DataRow dr = dsRegistryProperties.Tables[0].NewRow();
                        dsRegistryProperties.Tables[0].Rows.Add(dr);
                    }

                    PrettyDataGrid2.Columns[0].Visible = false;
                    PrettyDataGrid2.Columns[2].Visible = false;
                    PrettyDataGrid2.Columns[4].Visible = false;
                    PrettyDataGrid2.RowSelectionEnabled = false;

                    PrettyDataGrid2.Columns[1].HeaderText = "Please select an registry to view related requirements!";

                    PrettyDataGrid2.DataSource = dsRegistryProperties;
                    PrettyDataGrid2.DataBind();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }

        /// <summary>
        /// Binds the properties of the registry in Session["Regid"], or falls back to the
        /// placeholder overload when none is stored. A null data set gives an empty table with a
        /// message header; otherwise the property columns are shown and column 0 is hidden after
        /// binding.
        /// </summary>
        private void BindGridRegProperties(string strSort)
        {
            DBSelect dbSelect = new DBSelect();
            if (Session["Regid"] != null)
            {
                DataSet dsRegistryProperties = dbSelect.GetRegPropertiesDS(Convert.ToInt32(Session["Regid"]));
                if (dsRegistryProperties == null)
                {
                    // A null data set is replaced by an empty one, so the grid still binds and
                    // shows the message header.
                    dsRegistryProperties = new DataSet();
                    dsRegistryProperties.Tables.Add();

                    PrettyDataGrid2.Columns[0].Visible = false;
                    PrettyDataGrid2.Columns[2].Visible = false;
                    PrettyDataGrid2.Columns[4].Visible = false;
                    PrettyDataGrid2.RowSelectionEnabled = false;

                    PrettyDataGrid2.Columns[1].HeaderText = "Currently no properties for this registry type.";

                    PrettyDataGrid2.DataSource = dsRegistryProperties;
                    PrettyDataGrid2.DataBind();
                }
                else
                {
                    PrettyDataGrid2.Columns[1].HeaderText = "Property";
                    PrettyDataGrid2.Columns[1].Visible = true;
                    PrettyDataGrid2.Columns[2].Visible = true;
                    PrettyDataGrid2.Columns[4].Visible = true;
                    PrettyDataGrid2.AutoGenerateColumns = false;

                    PrettyDataGrid2.DataSource = dsRegistryProperties;
                    PrettyDataGrid2.DataBind();
                    // Column 0 is hidden after DataBind; CheckRegProperty and
                    // CheckRegistriesFromSession still match rows by the text of cell 0.
                    PrettyDataGrid2.Columns[0].Visible = false;

                }
            }
            else if (Session["Regid"] == null)
            {
                BindGridRegProperties();
            }
        }

        /// <summary>
        /// Row-select handler: loads the registry's properties, then marks the row as selected by
        /// its data set index. Any error stores the exception text in session and redirects to
        /// ErrorPage.aspx.
        /// </summary>
        public void PrettyDataGrid1_SelectItem(Object source, DataGridCommandEventArgs e)
        {
            try
            {
                SelectedRegistryItem(e, PrettyDataGrid1, PrettyDataGrid2);

                int curItemIndex = e.Item.DataSetIndex;
                PrettyDataGrid1.SelectedIndex = curItemIndex;
            }
            catch (Exception ex)
            {
                Session["ErrorMsg"] = ex.ToString();
                Response.Redirect("ErrorPage.aspx");
            }

        }

        /// <summary>
        /// Records which registry is current and whether its checkbox is ticked, binds its
        /// properties, and enables the property checkboxes or clears and disables them to match.
        /// Check_Clicked_Property later reads curRegID and curCheckBoxReg, so a row must be
        /// selected before property clicks are handled.
        /// </summary>
        private void SelectedRegistryItem(DataGridCommandEventArgs e, PrettyDataGrid dataGridReg, PrettyDataGrid dataGridProp)
        {
            // Regid comes from the grid's data keys and feeds the property query. curRegID comes
            // from the text of cell 0 and is the key into the SortedList selection.
            int regID = Convert.ToInt32(dataGridReg.DataKeys[e.Item.ItemIndex]);
            int regIDreg = Convert.ToInt32(e.Item.Cells[0].Text);
            Session["curRegID"] = regIDreg;

            bool cbRegCheck = ((CheckBox)e.Item.Cells[6].FindControl("CheckBox1")).Checked;
            Session["curCheckBoxReg"] = cbRegCheck;

            Session["Regid"] = regID;
            if (Session["Regid"] != null)
            {
                BindGridRegProperties("PropertyID");

                // An unticked registry cannot have properties chosen, so its property boxes are
                // cleared and disabled.
                if (!cbRegCheck)
                {
                    foreach (DataGridItem dli in dataGridProp.Items)
                    {
                        ((CheckBox)dli.Cells[4].FindControl("cbSelectDelete")).Checked = false;
                        ((CheckBox)dli.Cells[4].FindControl("cbSelectDelete")).Enabled = false;
                    }
                }
                else
                {
                    foreach (DataGridItem dli in dataGridProp.Items)
                    {
                        ((CheckBox)dli.Cells[4].FindControl("cbSelectDelete")).Enabled = true;
                    }
                }
            }

            // When this registry is in the stored selection, its chosen properties are ticked
            // again after the rebind.
            if (Session["selectedRegistries"] != null)
            {
                selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];
                if (selectedRegistriesTemp.ContainsKey(regIDreg))
                    CheckSelectedRegProperties(selectedRegistriesTemp, regIDreg, dataGridProp);
            }
        }

        /// <summary>
        /// Keeps the selection in step with a registry checkbox. The property grid is rebound
        /// first, so its rows are current before they are read below.
        /// </summary>
        public void Check_Clicked_Registry(Object sender, EventArgs e)
        {
            try
            {
                BindGridRegProperties("");
                CheckBox CheckBox1 = (CheckBox)sender;
                DataGridItem item = (DataGridItem)CheckBox1.NamingContainer;

                // Cells 0, 1 and 2 hold the registry ID, type and name; the checkbox sits in cell
                // 6.
                bool cbRegCheck = ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Checked;

                int resultID = Convert.ToInt32(item.Cells[0].Text);
                string regType = item.Cells[1].Text;
                string regName = item.Cells[2].Text;

                SortedList slFederationTemp = new SortedList();

                if (Session["selectedRegistries"] != null)
                    slFederationTemp = (SortedList)Session["selectedRegistries"];

                if (cbRegCheck)
                {
                    RegistryComp regTemp = new RegistryComp();
                    regTemp.RegistryID = resultID;
                    regTemp.RegistryType = regType;
                    regTemp.RegistryName = regName;
                    regTemp.Properties = new List<RegistryPropertyComp>();

                    // A local federation must be the only selected registry. Every row of another
                    // type is unchecked, disabled and hidden, the property grid is disabled, and
                    // the selection is reduced to this one entry. SaveQueryToXml relies on this,
                    // since it routes to the local federation only when exactly one registry is
                    // selected.
                    if (regType.Equals("SeCSE federations (local)"))
                    {
                        foreach (DataGridItem dli in PrettyDataGrid1.Items)
                        {
                            if (!dli.Cells[1].Text.Equals(regType))
                            {
                                ((CheckBox)dli.Cells[6].FindControl("CheckBox1")).Checked = false;
                                ((CheckBox)dli.Cells[6].FindControl("CheckBox1")).Enabled = false;
                                ((CheckBox)dli.Cells[6].FindControl("CheckBox1")).Visible = false;
                            }

                            PrettyDataGrid2.Enabled = false;

                            // Runs once per row, but every pass leaves the same result: a
                            // selection holding just this registry.
                            slFederationTemp.Clear();
                            slFederationTemp.Remove(resultID);
                            slFederationTemp.Add(resultID, regTemp);

                            Session["selectedRegistries"] = slFederationTemp;
                        }
                    }
                    else
                    {
                        // Removing first lets the Add below succeed, since SortedList.Add throws
                        // on a key that is already present.
                        slFederationTemp.Remove(resultID);

                        // When the grid shows another registry, this registry's properties are
                        // loaded from the database instead.
                        if (Session["Regid"] == null || Convert.ToInt32(Session["Regid"]) != resultID)
                            regTemp.Properties = new DBSelect().GetRegProperties(resultID);
                        else
                        foreach (DataGridItem dli in PrettyDataGrid2.Items)
                        {
                            // Otherwise every property row in the grid, which shows this registry,
                            // is taken into the selection, enabled and ticked.
                            RegistryPropertyComp rpComp = new RegistryPropertyComp();
                            ((CheckBox)dli.Cells[4].FindControl("cbSelectDelete")).Enabled = true;

                            int propID = Convert.ToInt32(PrettyDataGrid2.DataKeys[dli.ItemIndex]);
                            string propName = dli.Cells[1].Text;
                            string propValue = dli.Cells[2].Text;

                            rpComp.PropertyID = propID;
                            rpComp.PropertyName = propName;
                            rpComp.PropertyValue = propValue;

                            regTemp.Properties.Add(rpComp);

                            // Ticks the row just added, so a newly checked registry starts with
                            // all its shown properties selected.
                            CheckRegProperty(rpComp, PrettyDataGrid2);
                        }

                        slFederationTemp.Add(resultID, regTemp);
                        Session["selectedRegistries"] = slFederationTemp;
                    }

                }
                else
                {
                    // Unticking removes the registry together with all its chosen properties;
                    // Remove on an absent key does nothing.
                    slFederationTemp.Remove(resultID);
                    Session["selectedRegistries"] = slFederationTemp;

                    // Undoes the local-federation lock so that other registries can be ticked
                    // again.
                    if (regType.Equals("SeCSE federations (local)"))
                    {
                        foreach (DataGridItem dli in PrettyDataGrid1.Items)
                        {
                            ((CheckBox)dli.Cells[6].FindControl("CheckBox1")).Enabled = true;
                            ((CheckBox)dli.Cells[6].FindControl("CheckBox1")).Visible = true;
                        }
                    }
                    PrettyDataGrid2.Enabled = true;

                    if (Session["Regid"] != null)
                        BindGridRegProperties("PropertyID");
                    else
                        BindGridRegProperties();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        /// <summary>
        /// Adds or removes one property of the current registry in the stored selection, and only
        /// acts when the current registry's checkbox is ticked. It needs curCheckBoxReg and
        /// curRegID from a prior row selection. The (bool) cast fails when no row was selected, and
        /// the error is traced.
        /// </summary>
        public void Check_Clicked_Property(Object sender, EventArgs e)
        {
            try
            {
                if (Session["selectedRegistries"] != null)
                    selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];

                CheckBox cbProp = (CheckBox)sender;
                DataGridItem dli = (DataGridItem)cbProp.NamingContainer;

                bool cbPropCheck = ((CheckBox)dli.Cells[4].FindControl("cbSelectDelete")).Checked;
                int propID = Convert.ToInt32(PrettyDataGrid2.DataKeys[dli.ItemIndex]);
                // The property ID is stored in session before the FindIndex call below, because
                // the predicate IsSameAsPropertyInSession compares against this value.
                Session["propID"] = propID;
                string regPropName = dli.Cells[1].Text;
                string regPropValue = dli.Cells[2].Text;

                bool curRegCheck = (bool)Session["curCheckBoxReg"];

                if (curRegCheck)
                {
                    int regID = Convert.ToInt32(Session["curRegID"]);
                    RegistryComp regComp = (RegistryComp)selectedRegistriesTemp[regID];

                    if (cbPropCheck)
                    {
                        if (regComp.Properties != null)
                        {
                            RegistryPropertyComp rpTemp = new RegistryPropertyComp();
                            rpTemp.PropertyID = propID;
                            rpTemp.PropertyName = regPropName;
                            rpTemp.PropertyValue = regPropValue;

                            // Contains relies on RegistryPropertyComp's equality to avoid adding
                            // the same property twice.
                            if (!(regComp.Properties.Contains(rpTemp)))
                                regComp.Properties.Add(rpTemp);
                        }
                    }
                    else
                    {
                        // Removes only the first match by property ID; -1 means the property was
                        // not stored.
                        int index = regComp.Properties.FindIndex(IsSameAsPropertyInSession);
                        if (index > -1)
                            regComp.Properties.RemoveAt(index);
                    }

                    Session["selectedRegistries"] = selectedRegistriesTemp;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        /// <summary>
        /// Ticks every property stored for the given registry in the property grid. The registry
        /// must be a key of the list, otherwise regComp is null.
        /// </summary>
        private void CheckSelectedRegProperties(SortedList selectedRegistriesLocal, int regID, PrettyDataGrid dataGrid)
        {
            RegistryComp regComp = (RegistryComp)selectedRegistriesLocal[regID];

            for (int i = 0; i < regComp.Properties.Count; i++)
            {
                CheckRegProperty(regComp.Properties[i], dataGrid);
            }
        }

        /// <summary>
        /// Ticks the row whose cell 0 text equals the property's ID; for example, ID 4 matches a
        /// row showing 4. It never unticks other rows.
        /// </summary>
        private void CheckRegProperty(RegistryPropertyComp reqProperty, PrettyDataGrid dataGrid)
        {
            string cbSelect = "cbSelectDelete";

            foreach (DataGridItem dgRow in dataGrid.Items)
            {
                int propID = reqProperty.PropertyID;
                if (dgRow.Cells[0].Text == propID.ToString())
                {
                    ((CheckBox)dgRow.Cells[4].FindControl(cbSelect)).Checked = true;
                }
            }
        }

        /// <summary>
        /// Predicate for FindIndex: true only when the property ID equals the ID stored under
        /// Session["propID"], and false whenever that key is absent.
        /// </summary>
        private bool IsSameAsPropertyInSession(RegistryPropertyComp property)
        {
            if (Session["propID"] != null)
            {
                if (property.PropertyID.Equals(Convert.ToInt32(Session["propID"])))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Ticks every registry row except local federations, without changing the stored
        /// selection.
        /// </summary>
        private void CheckRegistries()
        {
            foreach (DataGridItem dgRow in PrettyDataGrid1.Items)
            {
                if (!dgRow.Cells[1].Text.Equals("SeCSE federations (local)"))
                    ((CheckBox)dgRow.Cells[6].FindControl("CheckBox1")).Checked = true;
            }
        }

        /// <summary>
        /// Ticks the property rows of the current registry (curRegID) that its stored RegistryComp
        /// already contains. Errors, such as a missing selection entry, are traced and reported.
        /// </summary>
        private void CheckRegistryProperties()
        {
            try
            {
                if (Session["selectedRegistries"] != null)
                {
                    selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];

                    int regID = Convert.ToInt32(Session["curRegID"]);
                    RegistryComp regComp = (RegistryComp)selectedRegistriesTemp[regID];

                    foreach (DataGridItem dgRow in PrettyDataGrid2.Items)
                    {
                        int propID = Convert.ToInt32(PrettyDataGrid2.DataKeys[dgRow.ItemIndex]);
                        string regPropName = dgRow.Cells[1].Text;
                        string regPropValue = dgRow.Cells[2].Text;

                        RegistryPropertyComp rpComp = new RegistryPropertyComp();
                        rpComp.PropertyID = propID;
                        rpComp.PropertyName = regPropName;
                        rpComp.PropertyValue = regPropValue;

                        if (regComp.Properties.Contains(rpComp))
                        {
                            ((CheckBox)dgRow.Cells[4].FindControl("cbSelectDelete")).Checked = true;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        /// <summary>
        /// Registers a client function CheckChanged once per page, under the key
        /// clientScriptCheckChanged. The function ticks the checkAll box only when every CheckBox1
        /// box in Form1 is ticked, and unticks it otherwise.
        /// </summary>
        private void CheckChangedJavascript()
        {
            //Start javascript script                                  
            string scriptString = "";
            scriptString = "<script language=\"JavaScript\">                              ";
            scriptString += "function CheckChanged()                                   ";
            scriptString += "{                                                                   ";
            scriptString += "  var frm = document.Form1;                              ";
            scriptString += "  var boolAllChecked;                                         ";
            scriptString += "  boolAllChecked=true;                                       ";
            scriptString += "  for(i=0;i< frm.length;i++)                                 ";
            scriptString += "  {                                                                 ";
            scriptString += "    e=frm.elements[i];                                        ";
            scriptString += "  if ( e.type=='checkbox' && e.name.indexOf('CheckBox1') != -1 )";
            scriptString += "      if(e.checked== false)                                  ";
            scriptString += "      {                                                             ";
            scriptString += "         boolAllChecked=false;                               ";
            scriptString += "         break;                                                    ";
            scriptString += "      }                                                              ";
            scriptString += "  }                                                                  ";
            scriptString += "  for(i=0;i< frm.length;i++)                                  ";
            scriptString += "  {                                                                  ";
            scriptString += "    e=frm.elements[i];                                         ";
            scriptString += "    if ( e.type=='checkbox' && e.name.indexOf('checkAll') != -1 )";
            scriptString += "    {                                                            ";
            scriptString += "      if( boolAllChecked==false)                         ";
            scriptString += "         e.checked= false ;                                ";
            scriptString += "         else                                                    ";
            scriptString += "         e.checked= true;                                  ";
            scriptString += "      break;                                                    ";
            scriptString += "    }                                                             ";
            scriptString += "   }                                                              ";
            scriptString += " }                                                                ";
            scriptString += " </script>                                                     ";

            //Determine Client Side Script Behavior for CheckAll Checked Changed On Client 

            if (!(IsClientScriptBlockRegistered("clientScriptCheckChanged")))
                RegisterClientScriptBlock("clientScriptCheckChanged", scriptString);

        }

        /// <summary>
        /// Flattens the stored selection into a list in key order, that is by ascending registry
        /// ID. Returns null when no selection is stored.
        /// </summary>
        private List<RegistryComp> TransformSessionRegistryToRegistiesCompList()
        {
            List<RegistryComp> regList = new List<RegistryComp>();

            if (Session["selectedRegistries"] != null)
            {
                selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];

                if (selectedRegistriesTemp != null)
                {
                    RegistryComp regComp;
                    foreach (int regID in selectedRegistriesTemp.Keys)
                    {
                        regComp = (RegistryComp)selectedRegistriesTemp[regID];
                        regList.Add(regComp);
                    }
                    return regList;
                }
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Builds the default selection, replacing anything stored before: every registry except
        /// local federations, ticked and with all its properties loaded from the database. Local
        /// federations are left out because they must be selected on their own.
        /// </summary>
        private void CheckAllRegistriesAndProperties()
        {
            try
            {
                selectedRegistriesTemp.Clear();


                foreach (DataGridItem dgRow in PrettyDataGrid1.Items)
                {
                    if (!dgRow.Cells[1].Text.Equals("SeCSE federations (local)"))
                    {
                        ((CheckBox)dgRow.Cells[6].FindControl("CheckBox1")).Checked = true;

                        int resultID = Convert.ToInt32(dgRow.Cells[0].Text);
                        string regType = dgRow.Cells[1].Text;
                        string regName = dgRow.Cells[2].Text;

                        RegistryComp regTemp = new RegistryComp();
                        regTemp.RegistryID = resultID;
                        regTemp.RegistryType = regType;
                        regTemp.RegistryName = regName;
                        regTemp.Properties = new List<RegistryPropertyComp>();

                        DBSelect dbSelect = new DBSelect();

                        regTemp.Properties = dbSelect.GetRegProperties(resultID);

                        selectedRegistriesTemp.Add(resultID, regTemp);
                    }


                }
                Session["selectedRegistries"] = selectedRegistriesTemp;

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        /// <summary>
        /// Check-all button: rebuilds the default selection.
        /// </summary>
        protected void CheckAllRegistries_Click(object sender, EventArgs e)
        {
            CheckAllRegistriesAndProperties();
        }

        /// <summary>
        /// Untick-all button: shows, enables and unticks every registry checkbox, including any
        /// hidden by a local-federation lock. It then empties the stored selection, re-enables the
        /// property grid and rebinds it.
        /// </summary>
        protected void UnCheckAllRegistries_Click(object sender, EventArgs e)
        {
            foreach (DataGridItem dgRow in PrettyDataGrid1.Items)
            {
                ((CheckBox)dgRow.Cells[6].FindControl("CheckBox1")).Visible = true;
                ((CheckBox)dgRow.Cells[6].FindControl("CheckBox1")).Enabled = true;
                ((CheckBox)dgRow.Cells[6].FindControl("CheckBox1")).Checked = false;

                int resultID = Convert.ToInt32(dgRow.Cells[0].Text);
            }

            selectedRegistriesTemp.Clear();
            Session["selectedRegistries"] = selectedRegistriesTemp;

            PrettyDataGrid2.Enabled = true;
            BindGridRegProperties("PropertyID");
        }

        /// <summary>
        /// Re-ticks registries and properties from the stored selection after binding. A property
        /// is ticked only when its row is in the property grid, which shows a single registry.
        /// </summary>
        private void CheckRegistriesFromSession()
        {
            if (Session["selectedRegistries"] != null)
            {
                SortedList registrySlTemp = (SortedList)Session["selectedRegistries"];

                if (registrySlTemp != null)
                {
                    RegistryComp regComp;
                    foreach (int regID in registrySlTemp.Keys)
                    {
                        regComp = (RegistryComp)registrySlTemp[regID];
                        foreach (DataGridItem dgRow in PrettyDataGrid1.Items)
                        {
                            if (dgRow.Cells[0].Text.Equals(regComp.RegistryID.ToString()))
                                ((CheckBox)dgRow.Cells[6].FindControl("CheckBox1")).Checked = true;
                        }

                        foreach (RegistryPropertyComp regPropComp in regComp.Properties)
                        {
                            foreach (DataGridItem dgRow in PrettyDataGrid2.Items)
                            {
                                if (dgRow.Cells[0].Text.Equals(regPropComp.PropertyID.ToString()))
                                    ((CheckBox)dgRow.Cells[4].FindControl("cbSelectDelete")).Checked = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each stored registry's type and its property names to the response, one per line.
        /// </summary>
        private void print()
        {
            if (Session["selectedRegistries"] != null)
            {
                SortedList registrySlTemp = (SortedList)Session["selectedRegistries"];

                if (registrySlTemp != null)
                {
                    RegistryComp regComp;
                    foreach (int regID in registrySlTemp.Keys)
                    {
                        regComp = (RegistryComp)registrySlTemp[regID];

                        Response.Write(regComp.RegistryType + "<br>");

                        foreach (RegistryPropertyComp regPropComp in regComp.Properties)
                        {
                            Response.Write(regPropComp.PropertyName + "<br>");
                        }
                    }
                }
                else
                    Response.Write("none");
            }
        }

        /// <summary>
        /// Stores the checkbox state so that InitListBoxes restores it on the next first load.
        /// </summary>
        protected void DecomposeControl_CheckedChanged(object sender, EventArgs e)
        {
            if (DecomposeCheckBox.Checked)
            {
                decomposeOrNot = true;
            }
            else
            {
                decomposeOrNot = false;
            }
            Session["DecomposeOrNot"] = decomposeOrNot;
        }

        /// <summary>
        /// Creates and runs one or more queries for the current request. Each pass checks that
        /// there is something to query, inserts a query row with the next ID, writes the request
        /// and query XML, runs matching and opens a result window. When decomposition yields
        /// sub-requests, the loop bound grows to the sub-request list size and each later pass runs
        /// the scoring variant; their best scores are normalized over all sub-request result files
        /// at the end. On failure the inserted query is deleted and a readable message is passed to
        /// FailedQuery.aspx.
        /// </summary>
        private void ProcessQuery()
        {
            DataSet ds4Run;
            DBSelect dbSelect = new DBSelect();

            int numberOfIterations = 1;

            ArrayList queryIDList = new ArrayList();
            ArrayList normalizable_FileReferences = new ArrayList();
            LookupCollection finalOverallScoreValuesInitial = new LookupCollection();
            serviceDescriptionsSet = new ArrayList();

            // Clearing the stored range stops InitListBoxes from forcing the decompose checkbox on
            // at the next load.
            if (!DecomposeCheckBox.Checked)
            {
                context = HttpContext.Current;
                if (Session["CurrentRangeOfQueryIDs"] != null)
                {
                    Session.Remove("CurrentRangeOfQueryIDs");
                }

            }

            int insertedQueryID = 0;
            try
            {
                // numberOfIterations starts at 1 and is raised inside the loop once decomposition
                // has produced sub-requests.
                for (int i = 0; i < numberOfIterations; i++)
                {
                    NoContent.Text = "";

                    int serviceRequestID = 0;

                    if (i == 0)
                    {
                        if (Session["CurrentServiceRequestID"] != null)
                            serviceRequestID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
                    }
                    else
                    {
                        // if it is the first iteration, the serviceRequestID is the same as the service request ID
                        // of the initial UseCaseComp
                        // otherwise, loop over selected IDs of service requests
                        serviceRequestID = Convert.ToInt32(subRequestIDsAndFileRefs[i - 1]);
                    }

                    // The request's selected requirements, together with the use case fields,
                    // decide whether there is anything to query.
                    ds4Run = dbSelect.GetSelectedRequirementsForServiceRequestDS(serviceRequestID);

                    // A request with no selected requirements and all ten use case fields empty
                    // gets a prompt instead of a query.
                    if (ds4Run.Tables[0].Rows.Count == 0 &&
                                        (UCName.Text.Equals(string.Empty) &&
                                        TBoxActors.Text.Equals(string.Empty) &&
                                        Precis.Text.Equals(string.Empty) &&
                                        ProblemStmt.Text.Equals(string.Empty) &&
                                        Assumptions.Text.Equals(string.Empty) &&
                                        Preconditions.Text.Equals(string.Empty) &&
                                        SuccessEnd.Text.Equals(string.Empty) &&
                                        UnSuccessEnd.Text.Equals(string.Empty) &&
                                        TriggerEvent.Text.Equals(string.Empty) &&
                                        Other.Text.Equals(string.Empty)))
                    {
                        NoContent.Text = "Please select/enter information for creating a query!";
                    }
                    else
                    {
                        // The new query ID is the current maximum plus one; for example, 41
                        // becomes 42 with the file name 42.xml, and the database row is inserted
                        // under that ID.
                        int maxQueryID = dbSelect.GetMaxQueryID();

                        string fileName = (maxQueryID + 1).ToString() + ".xml";

                        int isSubQuery = 0;

                        DBInsert dbInsert = new DBInsert();

                        string result = dbInsert.InsertGeneralQuery(maxQueryID + 1, GetQueryOwner(), "UseCase", "Query_" + fileName, isSubQuery,
                            serviceRequestID);

                        // An empty result string means the insert succeeded; any other text is an
                        // error, which is written to the response below.
                        if (result == "")
                        {
                            // Remembered so that the catch block can delete the row if a later
                            // step fails.
                            insertedQueryID = maxQueryID + 1;

                            // The ID is read back as the new maximum after the insert and becomes
                            // the current query in session.
                            int queryID = dbSelect.GetMaxQueryID();
                            Session["CurrentQueryID"] = queryID;

                            queryIDList.Add(queryID);

                            // Only sub-request passes add their result file, since only those
                            // files are normalized together at the end.
                            if (i > 0)
                            {
                                normalizable_FileReferences.Add("MatchedServices_" + fileName);
                            }

                            string filePath;
                            // Sub-request passes read the file reference at index i, while the ID
                            // came from index i-1; the extra increment skips past that file slot.
                            // For example, with four entries the pass with i = 1 uses entries 0
                            // and 1, the next pass has i = 3 and uses entries 2 and 3, and the
                            // loop then ends at 5.
                            if (i == 0)
                                filePath = "ServiceRequest_" + Session["CurrentServiceRequestID"].ToString() + ".xml";
                            else
                            {
                                filePath = "Subs\\" + subRequestIDsAndFileRefs[i].ToString();
                                i++;
                            }

                            // The revised request is saved when the revised view is shown,
                            // otherwise the plain one; both paths then write the query the same
                            // way. The first pass uses the plain SaveQueryToXml and later passes
                            // use the variant that merges scores.
                            if (!requestp.Visible)
                            {
                                SaveServiceRequestToXml(serviceRequestID, filePath);

                                if (i == 0)
                                {
                                    SaveQueryToXml(queryID, fileName);
                                }
                                else
                                {
                                    SaveQueryToXml(queryID, fileName, ref finalOverallScoreValuesInitial);
                                }
                            }
                            else if (requestp.Visible)
                            {
                                SaveRevisedServiceRequestToXml(serviceRequestID, filePath);

                                if (i == 0)
                                {
                                    SaveQueryToXml(queryID, fileName);
                                }
                                else
                                {
                                    SaveQueryToXml(queryID, fileName, ref finalOverallScoreValuesInitial);
                                }
                            }

                            // SaveQueryToXml sets SelectedPatterns only on the pattern catalogue
                            // path, so its presence picks the pattern window. It is then removed
                            // so the next query starts without it.
                            if (Session["SelectedPatterns"] != null)
                                Response.Write("<script language = Javascript> " +
                                   "var newWindow = null; " +
                                   "if (newWindow){ " +
                                   "if (!newWindow.closed){ " +
                                   "newWindow.focus(); }} " +
                                   "var win=window.open('PatternMatching.aspx','big','width=770,height=800,resizable=yes','true');</script>");
                            else
                                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessQuery.aspx','big','width=670,height=385,resizable=yes','true');</script>");

                            if (Session["SelectedPatterns"] != null)
                                Session.Remove("SelectedPatterns");
                        }
                        else
                            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} " +
                                 "var win=window.open('FailedQuery.aspx','big','width=670,height=385,resizable=yes,position=middle','true');</script>");

                        // Empty after a successful insert, so only an insert error shows up here.
                        Response.Write(result);

                        // Read after the first pass's save, because that is where decomposition
                        // fills the list.
                        if (subRequestIDsAndFileRefs != null)
                        {
                            numberOfIterations = subRequestIDsAndFileRefs.Count;
                        }


                    }
                }
                // After all passes, the query IDs are stored as a range. The merged best scores
                // are then normalized across the sub-request result files through the last scoring
                // matcher.
                if (subRequestIDsAndFileRefs != null)
                {
                    SessionQueryIDRange(queryIDList);
                    vsm.NormalizeMultipleMatchedScores(finalOverallScoreValuesInitial, (string[])normalizable_FileReferences.ToArray(typeof(string)));
                }
            }
            catch (Exception x)
            {
                // Deleting the row keeps a failed query out of the database.
                if (insertedQueryID > 0)
                {
                    DBDelete dbDelete = new DBDelete();
                    dbDelete.DeleteQuery(insertedQueryID, Convert.ToInt32(Session["CurrentServiceRequestID"]));
                }

                string message = string.Empty;
                // Known failure texts are turned into messages that suggest another registry
                // choice; any other exception is shown in full.
                if (x.ToString().Contains("The operation has timed out"))
                    message = "ATTENTION! Please use small service requests when selecting ALL registry types. " +
                        "If you do want to use larger service requests, please select only the SeCSE federations. " +
                        "This is due to heavy traffic in the servers hosting external registries.";
                else if (x.ToString().Contains("java.lang.NullPointerException"))
                    message = "External registries are currently offline. Please select the SeCSE federations only.";
                else if (x.ToString().Contains("Unable to connect to the remote server"))
                    message = "Local SeCSE federations are currently offline. Please select other registries.";
                else
                    message = x.ToString();

                System.Diagnostics.Trace.TraceError(x.ToString());
                // The current query is dropped, so a later first load shows the service request
                // instead of the failed query.
                Session.Remove("CurrentQueryID");
                Session["FailedQueryMessage"] = message;
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} " +
                                 "var win=window.open('FailedQuery.aspx','big','width=670,height=400,resizable=yes,position=middle','true');</script>");
            }

        }

        /// <summary>
        /// Owner for new queries: the owner stored in session, otherwise the logged-in user.
        /// </summary>
        private string GetQueryOwner()
        {
            if (Session["selectedOwner"] != null)
                return Session["selectedOwner"].ToString();
            return HttpContext.Current.User.Identity.Name;
        }

        /// <summary>
        /// Leaves Session["Process"] set to true.
        /// </summary>
        private void StartProcess()
        {
            Session["Process"] = false;
            Session["Process"] = true;
        }

        /// <summary>
        /// Stores the query IDs of a run as text: one ID gives, for example, 42, and several give
        /// the first and last joined by to, such as 42to45. A null or empty list leaves the session
        /// value unchanged.
        /// </summary>
        private void SessionQueryIDRange(ArrayList queryIDs)
        {

            if (queryIDs != null)
            {
                if (queryIDs.Count > 0)
                {
                    if (queryIDs.Count == 1)
                    {
                        Session["CurrentRangeOfQueryIDs"] = queryIDs[0].ToString();
                    }
                    else
                    {
                        int firstID = Convert.ToInt32(queryIDs[0]);
                        int lastID = Convert.ToInt32(queryIDs[queryIDs.Count - 1]);

                        Session["CurrentRangeOfQueryIDs"] = firstID.ToString() + "to" + lastID.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the revised use case of the request when the component type is UseCaseComp and
        /// shows it with the same rules as GetServiceRequestFromXml. Other component types leave
        /// the fields alone.
        /// </summary>
        private void GetRevisedServiceRequestFromXml(string fileRef)
        {
            RevisedUseCaseComp revisedUseCaseComp;
            string revComponents = DetermineComponentType();

            ReadServiceRequest servRequest = new ReadServiceRequest(fileRef, "");

            if (revComponents == "UseCaseComp")
            {
                revisedUseCaseComp = servRequest.GetRevisedUseCaseCompFromXML();
                if (!revisedUseCaseComp.UseCaseName.Equals(string.Empty))
                    UCName.Text = revisedUseCaseComp.UseCaseName;
                else
                {
                    LabelUCName.Visible = false;
                    UCName.Visible = false;
                }

                if (!revisedUseCaseComp.Actors.Equals(string.Empty))
                    TBoxActors.Text = revisedUseCaseComp.Actors;
                else
                {
                    LabelActors.Visible = false;
                    TBoxActors.Visible = false;
                }

                if (!revisedUseCaseComp.Precis.Equals(string.Empty))
                    Precis.Text = revisedUseCaseComp.Precis;
                else
                {
                    LabelPrecis.Visible = false;
                    Precis.Visible = false;
                }

                if (!revisedUseCaseComp.ProblemStmt.Equals(string.Empty))
                    ProblemStmt.Text = revisedUseCaseComp.ProblemStmt;
                else
                {
                    LabelProblemStmt.Visible = false;
                    ProblemStmt.Visible = false;
                }

                if (!revisedUseCaseComp.Assumptions.Equals(string.Empty))
                    Assumptions.Text = revisedUseCaseComp.Assumptions;
                else
                {
                    LabelAssumptions.Visible = false;
                    Assumptions.Visible = false;
                }

                if (!revisedUseCaseComp.Preconditions.Equals(string.Empty))
                    Preconditions.Text = revisedUseCaseComp.Preconditions;
                else
                {
                    LabelPreconditions.Visible = false;
                    Preconditions.Visible = false;
                }

                if (!revisedUseCaseComp.SuccessEnd.Equals(string.Empty))
                    SuccessEnd.Text = revisedUseCaseComp.SuccessEnd;
                else
                {
                    LabelSuccEnd.Visible = false;
                    SuccessEnd.Visible = false;
                }

                if (!revisedUseCaseComp.FailedEnd.Equals(string.Empty))
                    UnSuccessEnd.Text = revisedUseCaseComp.FailedEnd;
                else
                {
                    LabelUnSuccEnd.Visible = false;
                    UnSuccessEnd.Visible = false;
                }

                if (!revisedUseCaseComp.Trigger.Equals(string.Empty))
                    TriggerEvent.Text = revisedUseCaseComp.Trigger;
                else
                {
                    LabelTrigger.Visible = false;
                    TriggerEvent.Visible = false;
                }

                if (!revisedUseCaseComp.Other.Equals(string.Empty))
                {
                    if (revisedUseCaseComp.Other != "none")
                        Other.Text = revisedUseCaseComp.Other;
                    else
                        Other.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Counterpart of SaveServiceRequestToXml for the revised use case. Requirements are
        /// gathered first and may be decomposed; then the revised writer stores the fields and
        /// requirement lists.
        /// </summary>
        private void SaveRevisedServiceRequestToXml(int serviceRequestID, string fileRef)
        {
            RevisedUseCaseComp revisedUseCaseComp;
            string revComponents = DetermineComponentType();

            StoreAllSelectedReqs(serviceRequestID, fileRef);

            if (revComponents == "UseCaseComp")
            {
                revisedUseCaseComp = StoreSelectedRevisedUseCaseAttributes();

                WriteRevisedServiceRequest writer = new WriteRevisedServiceRequest(fileRef, revisedUseCaseComp, revComponents);
                writer.WriteRevisedUseCaseCompToXml(serviceRequestID, functionalReqTypes, nonFunctionalReqTypes);
            }
        }

        /// <summary>
        /// Uses the same placeholders as StoreSelectedUseCaseAttributes: empty boxes become empty,
        /// and an empty Other becomes none.
        /// </summary>
        private RevisedUseCaseComp StoreSelectedRevisedUseCaseAttributes()
        {
            RevisedUseCaseComp revUseCaseComp = new RevisedUseCaseComp();

            if (!UCName.Text.Equals(string.Empty))
                revUseCaseComp.UseCaseName = UCName.Text;
            else revUseCaseComp.UseCaseName = "empty";

            if (!TBoxActors.Text.Equals(string.Empty))
                revUseCaseComp.Actors = TBoxActors.Text;
            else revUseCaseComp.Actors = "empty";

            if (!Precis.Text.Equals(string.Empty))
                revUseCaseComp.Precis = Precis.Text;
            else revUseCaseComp.Precis = "empty";

            if (!ProblemStmt.Text.Equals(string.Empty))
                revUseCaseComp.ProblemStmt = ProblemStmt.Text;
            else revUseCaseComp.ProblemStmt = "empty";

            if (!Assumptions.Text.Equals(string.Empty))
                revUseCaseComp.Assumptions = Assumptions.Text;
            else revUseCaseComp.Assumptions = "empty";

            if (!Preconditions.Text.Equals(string.Empty))
                revUseCaseComp.Preconditions = Preconditions.Text;
            else revUseCaseComp.Preconditions = "empty";

            if (!SuccessEnd.Text.Equals(string.Empty))
                revUseCaseComp.SuccessEnd = SuccessEnd.Text;
            else revUseCaseComp.SuccessEnd = "empty";

            if (!UnSuccessEnd.Text.Equals(string.Empty))
                revUseCaseComp.FailedEnd = UnSuccessEnd.Text;
            else revUseCaseComp.FailedEnd = "empty";

            if (!TriggerEvent.Text.Equals(string.Empty))
                revUseCaseComp.Trigger = TriggerEvent.Text;
            else revUseCaseComp.Trigger = "empty";

            if (!Other.Text.Equals(string.Empty))
                revUseCaseComp.Other = Other.Text;
            else revUseCaseComp.Other = "none";

            return revUseCaseComp;
        }

        /// <summary>
        /// Reloads the page as a fresh request, so Page_Load's first-load path runs; with
        /// PatternSuccess already removed, the plain request is shown.
        /// </summary>
        protected void requestp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Redirect("ConstructQueryUC.aspx");
            requestp.Visible = false;
            ReqLab.Visible = false;
        }

        /// <summary>
        /// Stores the chosen date range and reloads the page, whose first-load path selects it
        /// again from session.
        /// </summary>
        protected void DDLDateFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Session["selectedDateRange"] = DDLDateFilter.SelectedItem.Value.ToString();

                Response.Redirect("ConstructQueryUC.aspx");

                DDLDateFilter.SelectedValue = Session["selectedDateRange"].ToString();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }

        /// <summary>
        /// Stores the chosen owner and reloads the page. InitListBoxes then selects that owner, and
        /// GetQueryOwner uses it for new queries.
        /// </summary>
        protected void DDLOwner_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Session["selectedOwner"] = DDLOwner.SelectedItem.Value.ToString();
                Response.Redirect("ConstructQueryUC.aspx");


                DDLOwner.SelectedValue = Session["selectedOwner"].ToString();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }
        /// <summary>
        /// Toggles the history panel according to the button's current text and stores the state
        /// for later loads.
        /// </summary>
        protected void BtnHideOrShowHistory_Click(object sender, EventArgs e)
        {
            if (BtnHideOrShowHistory.Text.Equals("Hide"))
            {
                RequestHistoryDisabled();
                Session["selectedRequestHistory"] = "Disabled";
            }
            else if (BtnHideOrShowHistory.Text.Equals("Show"))
            {
                RequestHistoryEnabled();
                Session["selectedRequestHistory"] = "Enabled";
            }
        }


        /// <summary>
        /// Runs the query only when all validators on the page pass.
        /// </summary>
        protected void Save2_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                ProcessQuery();
            }
        }


        #endregion
    }

}

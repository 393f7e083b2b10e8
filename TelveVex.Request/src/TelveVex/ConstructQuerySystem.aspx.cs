/*
 * Builds a system query for a service request, stores it as XML and runs it against the registries
 * the user has ticked. On the first request, Page_Load restores state from a saved query or
 * service request file and from session values, fills the option lists, binds the registries and
 * properties grids, and ticks the registries. The checkbox handlers keep a SortedList of
 * RegistryComp objects under Session["selectedRegistries"], keyed by registry ID. Query
 * construction and execution later read that list. Save2_Click inserts a query row, writes the
 * service request and query XML in that order, then matches them either locally or through the
 * bridge web service. If a step fails, it removes the inserted row and reports why. Query terms
 * are built by a text pipeline: glossary check, stop-word removal, tagging, stemming,
 * de-duplication and optional expansion. A page-wide counter numbers the terms.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using skmDataGrid;
using ClassComponents;
using XMLProc;
using QueryPreparation;
using QueryMatching;
using DBSelect_;
using DBInsert_;
using DBDelete_;
using NLP;
using WordNet;
using WSD;
using QueryExpansion;
using Request.ESDUSQLBridge;
using XMLProc.ESDQuerySerialized;
using DBSelect = DBSelect_.DBSelect;
using DBInsert = DBInsert_.DBInsert;
using Query = XMLProc.ESDQuerySerialized.Query;

namespace TelveVex
{
    public class ConstructQuerySystem : System.Web.UI.Page
    {
        /// <summary>
        /// Protected control fields, matched to controls in the page markup by their names; the
        /// code below reaches grid cells by fixed column index, so column order in the markup
        /// matters.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.LinkButton BtnHideOrShowHistory;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList DDLDateFilter;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.DropDownList DDLOwner;
        protected Request.UserControls.RequestHistoryDataGrid RequestHistoryDataGrid1;
        protected System.Web.UI.WebControls.LinkButton CheckAllRegistries;
        protected System.Web.UI.WebControls.LinkButton UnCheckAllRegistries;
        protected System.Web.UI.WebControls.Label LabelRegistry;
        protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
        protected skmDataGrid.PrettyDataGrid PrettyDataGrid2;
        protected System.Web.UI.WebControls.Label LabelPos;
        protected System.Web.UI.WebControls.ListBox PosSelection;
        protected System.Web.UI.WebControls.Label LabelExpansionType;
        protected System.Web.UI.WebControls.ListBox ExpansionType;
        protected System.Web.UI.WebControls.Label LabelMaxResults;
        protected System.Web.UI.WebControls.DropDownList MaxResults;
        protected System.Web.UI.WebControls.Label LabelDecompose;
        protected System.Web.UI.WebControls.CheckBox DecomposeCheckBox;
        protected System.Web.UI.WebControls.Label Date;
        protected System.Web.UI.WebControls.ImageButton Edit;
        protected System.Web.UI.WebControls.TextBox Owner;
        protected System.Web.UI.WebControls.Label LabelProvider;
        protected System.Web.UI.WebControls.TextBox Provider;
        protected System.Web.UI.WebControls.Label LabelSystemName;
        protected System.Web.UI.WebControls.TextBox SystemName;
        protected System.Web.UI.WebControls.Label LabelOther;
        protected System.Web.UI.WebControls.TextBox Other;
        protected System.Web.UI.WebControls.ImageButton Refresh2;
        protected AllReqDataGrid AllReqDataGrid1;
        protected System.Web.UI.WebControls.Label NoContent;
        protected System.Web.UI.WebControls.Button Save2;

        /// <summary>
        /// Working copy of the registry selection, keyed by integer registry ID with RegistryComp
        /// values. Several methods load Session["selectedRegistries"] into this field, change it,
        /// and store it back under the same key.
        /// </summary>
        protected SortedList selectedRegistriesTemp = new SortedList();

        /// <summary>
        /// Running ID given to every single, compound and expanded term built during one request;
        /// each term takes the current value and advances it, so IDs are unique across all texts
        /// prepared in that request.
        /// </summary>
        protected int termIDCounter;
        /// <summary>
        /// Decomposition choice shown in DecomposeCheckBox; persisted through
        /// Session["DecomposeOrNot"] rather than view state.
        /// </summary>
        protected bool decomposeOrNot;
        /// <summary>
        /// Flattened functional requirements: ID and description strings alternate, so entry 2k is
        /// an ID and 2k+1 its text. Also set to null when the service request has none.
        /// </summary>
        protected ArrayList functionalReqTypes = new ArrayList();
        /// <summary>
        /// Flattened non-functional requirements in triples of ID, requirement type and
        /// description, for example [4, "Performance", "text", 9, ...]; also set to null when there
        /// are none.
        /// </summary>
        protected ArrayList nonFunctionalReqTypes = new ArrayList();
        protected ArrayList subRequestIDsAndFileRefs;
        /// <summary>
        /// Collects the service descriptions from each multi-query VSM run; it starts null, so it
        /// has to be assigned a list before the multi-query ExecuteVSM overload adds to it.
        /// </summary>
        protected ArrayList serviceDescriptionsSet;
        /// <summary>
        /// Holds the matcher from the most recent multi-query ExecuteVSM call, so its scores and
        /// descriptions stay reachable after the call.
        /// </summary>
        protected VSM_SR vsm;
        /// <summary>
        /// Gloss-expansion terms from the latest CreateQueryTerms call that had gloss selected.
        /// PrepareQueryTerms attaches this same list to every prepared text, so it stays the empty
        /// initial list until a gloss expansion runs.
        /// </summary>
        protected ArrayList additionalTermList = new ArrayList();
        protected ArrayList compoundTermList = new ArrayList();

        //-------------------- Page loading and design -----------------------------------      
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Everything below runs only on the first GET of the page; postbacks keep control
            // state and rely on the event handlers instead.
            try
            {
                //Put user code to initialize the page here
                if (!Page.IsPostBack)
                {
                    // Term numbering restarts at 1 for each fresh load; CreateQueryTerms and
                    // PrepareQueryTerms advance it as terms are created.
                    termIDCounter = 1;   //added for ESD query weighting                                     
                    string todayString = DateTime.Today.ToShortDateString();
                    // Shows only the date part, in the short date format of the current culture.
                    Date.Text = todayString;
         
                    //safely check if there is a session variable (when the page is refreshed the variable will not be set to a value)
                    int serviceRequestID = 0;
                    // A missing session value leaves the ID at 0, so the page then reads
                    // ServiceRequest_0.xml.
                    if (Session["CurrentServiceRequestID"] != null)
                        serviceRequestID = Convert.ToInt32(Session["CurrentServiceRequestID"]);

                    // A current query takes priority. Its file restores the registries, part of
                    // speech, expansion, max results, owner and provider into the session. Without
                    // one, only the service request's system attributes are shown.
                    if (Session["CurrentQueryID"] == null)
                        GetServiceRequestFromXml("ServiceRequest_" + serviceRequestID.ToString() + ".xml");
                    else
                        GetQueryFromXml("Query_" + Session["CurrentQueryID"].ToString() + ".xml");                     

                    // Runs after the XML read because InitListBoxes selects list items from the
                    // session values GetQueryFromXml has just stored.
                    InitListBoxes();
                    // The registries grid must be bound before the checking below, since those
                    // methods walk PrettyDataGrid1.Items to tick checkboxes.
                    BindGridRegistries();

                    // If a registry was selected earlier in the session, its properties are bound;
                    // otherwise the properties grid shows only its prompt row.
                    if (Session["Regid"] != null)
                        BindGridRegProperties("PropertyID");
                    else
                         BindGridRegProperties();
                    
                    // With no stored selection, every registry except the local-federations type
                    // is ticked and saved to the session. A selection restored from a query, or
                    // kept from an earlier visit, is re-ticked instead. A query file with no
                    // registries leaves the session key unset, so it also falls back to ticking
                    // all.
                    if (Session["selectedRegistries"] == null)
                    {
                        CheckAllRegistriesAndProperties();
                    }
                    else
                    {
                        CheckRegistriesFromSession();
                    }
                }
               
            }
            catch (Exception exc)
            {
                // Any failure during the first load is traced and a general message is written into
                // the response rather than redirected to the error page.
                System.Diagnostics.Trace.TraceError(exc.ToString());
                // The catch covers the whole first-load sequence, so a failure part way leaves the
                // remaining lists or grids unfilled.
                Response.Write("An error occurred while loading the page.");
            }
        }

        /// <summary>
        /// Shows the request history grid, its two filter drop-downs and their labels, and sets the
        /// toggle link to offer hiding them; BtnHideOrShowHistory_Click decides the next action
        /// from this link text.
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
        /// Mirror of RequestHistoryEnabled: hides the history grid, filters and labels, and sets
        /// the link text to "Show", which is the text the toggle handler tests for.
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
        /// Looks up the IDs of users linked to the given project manager in the "useradmin"
        /// database, then resolves each ID through the membership provider by provider user key.
        /// The result is a collection in the order the IDs were returned, and an empty list of IDs
        /// gives an empty collection.
        /// </summary>
        protected MembershipUserCollection GetUsersForProjectManager(Object projectManagerID)
        {
            DBSelect dbSelect = new DBSelect("useradmin");
            List<Object> userIDs = dbSelect.GetUsersLinkedToProjectManager(projectManagerID);
            MembershipUserCollection allUsers = new MembershipUserCollection();

            MembershipUser user;

            foreach (Object userID in userIDs)
            {                             
                user = Membership.GetUser(userID);
                allUsers.Add(user);
            }

            return allUsers;
            
        }

        /// <summary>
        /// Fills the option controls and restores each one from its session value, falling back to
        /// defaults. Items are added to lists in a fixed order, and the restoring code selects them
        /// by index. Keep each Add order and the index-based selections below in step.
        /// </summary>
        private void InitListBoxes()
        {
            // No stored choice means the history section starts hidden; only the exact strings
            // "Enabled" and "Disabled" change it, and any other value leaves the controls as the
            // markup set them.
            if (Session["selectedRequestHistory"] == null)
            {                
                RequestHistoryDisabled();
            }
            else
            {
                if (Session["selectedRequestHistory"].ToString().Equals("Enabled"))
                {
                    RequestHistoryEnabled();
                }
                else if (Session["selectedRequestHistory"].ToString().Equals("Disabled"))
                {                    
                    RequestHistoryDisabled();
                }
            }

            // The date label shows today unless an earlier request stored a date, which is
            // re-formatted in the short date pattern of the current culture.
            string todayString = System.DateTime.Today.ToShortDateString();

            if (Session["selectedRequestDate"] == null)
                Date.Text = todayString;
            else
                Date.Text = Convert.ToDateTime(Session["selectedRequestDate"]).ToShortDateString();

            if(Session["selectedProvider"] != null)
                Provider.Text = Session["selectedProvider"].ToString();
        
            //----- DateTime -----
            DDLDateFilter.Items.Add("All");
            DDLDateFilter.Items.Add("Today");
            DDLDateFilter.Items.Add("Last 7 days");
            DDLDateFilter.Items.Add("Last Month");
            DDLDateFilter.Items.Add("Last Year");

            // The default "All" is written straight back to the session so later requests and the
            // filter handler see a value; a stored value must match one of the four items added
            // above.
            if (Session["selectedDateRange"] == null)
            {
                DDLDateFilter.SelectedValue = "All";
                Session["selectedDateRange"] = DDLDateFilter.SelectedValue;
            }
            else
                DDLDateFilter.SelectedValue = Session["selectedDateRange"].ToString();

            //----- Owner filter -----
            DDLOwner.Items.Add(HttpContext.Current.User.Identity.Name);
            // The drop-down always starts with the signed-in user. The project-manager role is
            // tested first, so a user in both roles gets only their linked users. Administrators
            // get all membership users, with their own name removed so it is not listed twice.
            if (HttpContext.Current.User.IsInRole("Project Manager") || HttpContext.Current.User.IsInRole("administrator"))
            {
                MembershipUserCollection allUsers = new MembershipUserCollection();
                if (HttpContext.Current.User.IsInRole("Project Manager"))
                {
                    allUsers = GetUsersForProjectManager(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey);
                }
                else
                {
                    allUsers = Membership.GetAllUsers();
                    allUsers.Remove(HttpContext.Current.User.Identity.Name);
                }

                foreach (MembershipUser user in allUsers)
                    DDLOwner.Items.Add(user.UserName);

            }

            // The Owner text box carries the chosen owner into the saved query; Save2_Click resets
            // it to the signed-in user if its text is not one of the drop-down items.
            if (Session["selectedOwner"] == null)
            {
                DDLOwner.SelectedValue = HttpContext.Current.User.Identity.Name;
                Session["selectedOwner"] = DDLOwner.SelectedValue;

                //we are mimicing the DDL here by storing comments in a textbox
                Owner.Text = HttpContext.Current.User.Identity.Name;
            }
            else
            {
                DDLOwner.SelectedValue = Session["selectedOwner"].ToString();

                //we are mimicing the DDL here by storing comments in a textbox
                Owner.Text = Session["selectedOwner"].ToString();
            }

            //----Term Expansion----
            ExpansionType.Items.Add("Similar Terms (Synonym)");
            ExpansionType.Items.Add("Generic Terms (Hypernym)");
            ExpansionType.Items.Add("Terms in definition");          
            
            // First use selects all three expansion kinds. A restored List<ExpansionType> selects
            // items by position: 0 synonym, 1 hypernym, 2 gloss, matching the Add order above.
            if (Session["selectedTermExpansion"] == null)
            {
                foreach (ListItem item in ExpansionType.Items)
                {
                    item.Selected = true;
                }
            }
            else
            {
                List <ExpansionType> expansionTerms = (List <ExpansionType>)Session["selectedTermExpansion"];

                for (int i = 0; i < expansionTerms.Count; i++)
                {
                    ExpansionType term = expansionTerms[i];
                    if (term.Equals(ClassComponents.ExpansionType.SYNONYM))
                        ExpansionType.Items[0].Selected = true;
                    if (term.Equals(ClassComponents.ExpansionType.HYPERNYM))
                        ExpansionType.Items[1].Selected = true;
                    if (term.Equals(ClassComponents.ExpansionType.GLOSS))
                        ExpansionType.Items[2].Selected = true;
                }        
            }

            //----POS----
            PosSelection.Items.Add("Noun");
            PosSelection.Items.Add("Verb");
            PosSelection.Items.Add("Adverb");
            PosSelection.Items.Add("Adjective");

            // Same pattern for part of speech: all four selected by default, otherwise positions 0
            // noun, 1 verb, 2 adverb, 3 adjective follow the Add order, which differs from the
            // order DeterminePartOfSpeechTypes emits.
            if (Session["selectedPartOfSpeech"] == null)
            {
                foreach (ListItem item in PosSelection.Items)
                {                    
                    item.Selected = true;
                }
            }
            else
            {                
                List<PartOfSpeechType> PosTypes = (List<PartOfSpeechType>)Session["selectedPartOfSpeech"];
                for (int i = 0; i < PosTypes.Count; i++)
                {
                    if (PosTypes[i].Equals(PartOfSpeechType.NOUN))
                        PosSelection.Items[0].Selected = true;

                    if (PosTypes[i].Equals(PartOfSpeechType.VERB))
                        PosSelection.Items[1].Selected = true;

                    if (PosTypes[i].Equals(PartOfSpeechType.ADVERB))
                        PosSelection.Items[2].Selected = true;

                    if (PosTypes[i].Equals(PartOfSpeechType.ADJECTIVE))
                        PosSelection.Items[3].Selected = true;
                }
            }

            //----MAX Results----
            MaxResults.Items.Add("5");
            MaxResults.Items.Add("10");
            MaxResults.Items.Add("20");
            MaxResults.Items.Add("30");
            MaxResults.Items.Add("50");
            MaxResults.Items.Add("100");
            
            // Defaults to 20 results; a restored value must be one of the six listed strings. The
            // value is later parsed with Convert.ToInt32 and Convert.ToInt16.
            if (Session["selectedMaxResults"] == null)
                MaxResults.SelectedValue = "20";
            else
                MaxResults.SelectedValue = Session["selectedMaxResults"].ToString();

            //-----Decompose-----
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

        //-------------------Query component preparatory methods -------------------------
        private int GetCurrentDomainID()
        {
            // Resolves the domain in Session["DomainName"] to its database ID. A missing session
            // value passes an empty name to GetDomainID, and the returned ID then depends on that
            // lookup.
            DBSelect dbSelect = new DBSelect();
            string domainName = "";

            if (Session["DomainName"] != null)
                domainName = Session["DomainName"].ToString();

            int domainID = dbSelect.GetDomainID(domainName);

            return domainID;
        }

        private int GetCurrentSystemID()
        {
            // Same lookup for Session["SystemName"], used both for the query's SystemID and for
            // the glossary check in CreateQueryTerms.
            DBSelect dbSelect = new DBSelect();
            string systemName = "";

            if (Session["SystemName"] != null)
                systemName = Session["SystemName"].ToString();

            int systemID = dbSelect.GetSystemID(systemName);

            return systemID;
        }

        private string DetermineComponentType()
        {
            // Returns Session["ServiceRequestType"] as text, or an empty string. Only the value
            // "SystemComp" leads to any reading, writing or querying in the methods below.
            string componentType = string.Empty;

            if (Session["ServiceRequestType"] != null)
                componentType = Session["ServiceRequestType"].ToString();

            return componentType;
        }

        private RegistryType DetermineRegistryType()
        {
            // Returns All_Registries whatever the grid selection; the registry type actually used
            // for execution is worked out separately in SaveQueryToXml from the selected
            // registries.
            RegistryType registryType = RegistryType.All_Registries;

            return registryType;
        }

        private List<PartOfSpeechType> DeterminePartOfSpeechTypes()
        {
            // Converts the selected PosSelection items into PartOfSpeechType values in the order
            // noun, verb, adjective, adverb; nothing selected gives an empty list, which is
            // written into the query as is.
            List<PartOfSpeechType> PosTypes = new List<PartOfSpeechType>();

            foreach (ListItem item in PosSelection.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "Noun")
                        PosTypes.Add(PartOfSpeechType.NOUN);
                    if (item.Value == "Verb")
                        PosTypes.Add(PartOfSpeechType.VERB);
                    if (item.Value == "Adjective")
                        PosTypes.Add(PartOfSpeechType.ADJECTIVE);
                    if (item.Value == "Adverb")
                        PosTypes.Add(PartOfSpeechType.ADVERB);
                }
            }

            return PosTypes;
        }

        private List<ExpansionType> DetermineExpansionTypes()
        {
            // Converts the selected ExpansionType list items into SYNONYM, HYPERNYM and GLOSS by
            // exact text match; unselected or unknown items add nothing, so the result has at most
            // three entries.
            List<ExpansionType> ExpTypes = new List<ExpansionType>();

            foreach (ListItem item in ExpansionType.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "Similar Terms (Synonym)")
                        ExpTypes.Add(ClassComponents.ExpansionType.SYNONYM);
                    if (item.Value == "Generic Terms (Hypernym)")
                        ExpTypes.Add(ClassComponents.ExpansionType.HYPERNYM);
                    if (item.Value == "Terms in definition")
                        ExpTypes.Add(ClassComponents.ExpansionType.GLOSS);
                }
            }

            return ExpTypes;
        }

        private string DeterminePosSelection(string inputPos)
        {
            // Maps a list-box part-of-speech label to its short form ("Adverb" to "adv",
            // "Adjective" to "adj"); any other input, including lower-case labels, returns an
            // empty string.
            string pos = "";

            if (inputPos == "Noun")
                pos = "noun";
            if (inputPos == "Verb")
                pos = "verb";
            if (inputPos == "Adverb")
                pos = "adv";
            if (inputPos == "Adjective")
                pos = "adj";

            return pos;
        }

        private string DetermineExpansionType(string inputType)
        {
            // Maps exactly "Gloss/Definition" to "OVERVIEW" and "Hypernym" to "HYPERPTR"; every
            // other input, including the list-box labels used above, returns an empty string.
            string expansionType = "";

            if (inputType == "Gloss/Definition")
                expansionType = "OVERVIEW";
            if (inputType == "Hypernym")
                expansionType = "HYPERPTR";

            return expansionType;
        }

        //read the service request stored in xml and show its attributes
        private void GetServiceRequestFromXml(string fileRef)
        {
            SystemComp systemComp;
            string componentType = DetermineComponentType();
            // Reads the stored ServiceRequest XML file named by fileRef, but only a "SystemComp"
            // request is shown. An empty system name hides its label and text box, so Save2_Click
            // then treats the name as absent.
            ReadServiceRequest readServiceRequest = new ReadServiceRequest(fileRef, "ServiceRequest");

            if (componentType == "SystemComp")
            {
                systemComp = readServiceRequest.GetSystemCompFromXML();

                if (!systemComp.SystemName.Equals(string.Empty))
                    SystemName.Text = systemComp.SystemName;
                else
                {
                    LabelSystemName.Visible = false;
                    SystemName.Visible = false;
                }

                // Other is always overwritten here, emptied when the stored value is empty, so
                // nothing typed before the load survives.
                if (!systemComp.Other.Equals(string.Empty))
                {
                    Other.Text = systemComp.Other;
                }
                else
                    Other.Text = string.Empty;
            }
        }

        //store the service request with its requirements in xml
        private void SaveServiceRequestToXml(int serviceRequestID, string fileRef)
        {
            SystemComp systemComp;
            string componentType = DetermineComponentType();

            // Must come first: it refills functionalReqTypes and nonFunctionalReqTypes, which the
            // XML writer below and SaveQueryToXml (called right after this in Save2_Click) both
            // read.
            StoreAllSelectedReqs(serviceRequestID, fileRef);

            if (componentType == "SystemComp")
            {
                // Empty boxes become the placeholders "empty" and "none" before writing;
                // GetQueryFromXml turns them back into blank text.
                systemComp = StoreSelectedSystemAttributes();
                WriteServiceRequest writeServiceRequest = new WriteServiceRequest(fileRef, systemComp, componentType);
                writeServiceRequest.WriteSystemCompToXml(serviceRequestID, functionalReqTypes, nonFunctionalReqTypes);
            }
        }

        //store the query in xml and execute it against the selected registries
        private void SaveQueryToXml(int queryID, string fileRef)
        {
            // A missing service request ID falls back to 0 here, the same fallback Page_Load uses.
            int serviceRequestID = 0;

            if (Session["CurrentServiceRequestID"] != null)
                serviceRequestID = Convert.ToInt32(Session["CurrentServiceRequestID"]);

            // The attribute selection bundles the request ID, chosen patterns, registry type,
            // domain, system, part of speech and expansion types, and builds the term lists that
            // are written to the query file.
            StoreAttributeSelection attributeSelection = new StoreAttributeSelection(serviceRequestID, Session["SelectedPatterns"], DetermineRegistryType(),
                GetCurrentDomainID(), GetCurrentSystemID(), 0, DeterminePartOfSpeechTypes(), DetermineExpansionTypes());

            SystemTermListComp systemTermListComp;
            ArrayList functReqsList = new ArrayList();
            ArrayList nonFunctReqsList = new ArrayList();
            string componentType = DetermineComponentType();

            if (componentType == "SystemComp")
            {
                systemTermListComp = attributeSelection.StoreSelectedSystemTLAttributes();
                // These use the flattened requirement lists that SaveServiceRequestToXml filled
                // during the same save.
                functReqsList = attributeSelection.StoreAllSelectedFunctReqComp(functionalReqTypes);
                nonFunctReqsList = attributeSelection.StoreAllSelectedNonFunctReqComp(nonFunctionalReqTypes);

                // The query file is "Query_" plus fileRef, for example Query_42.xml when fileRef
                // is "42.xml"; it records max results, part of speech, expansion, provider, ticked
                // registries and owner.
                WriteQuery writeQuery = new WriteQuery("Query_" + fileRef, systemTermListComp, componentType, Convert.ToInt32(MaxResults.SelectedValue),
                    DeterminePartOfSpeechTypes(), DetermineExpansionTypes(), Provider.Text, TransformSessionRegistryToRegistiesCompList(), Owner.Text);
                writeQuery.WriteSystemCompToXml(queryID, 3, functReqsList, nonFunctReqsList);

                //determine whether only the SeCSE federations are selected
                bool localFederationOnly = false;
                bool federationOnly = false;
                List<RegistryComp> registries = TransformSessionRegistryToRegistiesCompList();

                // Local matching is used only when exactly one registry is ticked and its type is
                // one of the two federation types. Any other selection, including several
                // registries, goes to the bridge service below.
                if (registries.Count == 1)
                {
                    foreach (RegistryComp registry in registries)
                        if (registry.RegistryType.Equals("SeCSE federations (local)"))
                            localFederationOnly = true;
                        else if (registry.RegistryType.Equals("SeCSE federations"))
                            federationOnly = true;
                }

                if (localFederationOnly || federationOnly)
                {
                    RegistryType registryType = RegistryType.All_Registries;

                    // A lone local-federations registry selects the local registry type; a lone
                    // non-local federation runs the same local matching code with All_Registries.
                    if (localFederationOnly)
                        registryType = RegistryType.SeCSE_Federation_Local;
                    else
                        registryType = RegistryType.All_Registries;

                    // The query just written is read back from the XmlFilePath setting plus
                    // "Query\\"; the first sub-query's first item is taken as its system
                    // component.
                    Query esdQuery = ObjectXMLSerializer<Query>.Load(SettingsTool.GetSetting("XmlFilePath") + "Query\\Query_" + fileRef);
                    QuerySubQuery subQuery = esdQuery.SubQuery[0];
                    SystemComponent systemComponent = (SystemComponent)((List<object>)subQuery.Items)[0];

                    ComponentCreation componentCreation = new ComponentCreation();
                    // Requirement lists for matching are rebuilt from the saved XML rather than
                    // the in-memory lists, so matching sees exactly what was stored. The term list
                    // passed on is still the one built before writing.
                    SystemTermListComp esdSystemTermListComp = (SystemTermListComp)(object)componentCreation.CreateESDQueryComponent(systemComponent, componentType);
                    ArrayList esdFunctReqsList = new ArrayList();
                    ArrayList esdNonFunctReqsList = new ArrayList();
                    esdFunctReqsList = componentCreation.CreateESDQueryFunctReqComp(systemComponent.FunctReqs);
                    esdNonFunctReqsList = componentCreation.CreateESDQueryNonFunctReqComp(systemComponent.NonFunctReqs);

                    // The XQuery run goes first, then the vector-space scoring; both write under
                    // "MatchedServices_" plus fileRef.
                    ExecuteXQuery("MatchedServices_" + fileRef, systemTermListComp, componentType, esdFunctReqsList, esdNonFunctReqsList, registryType);
                    ExecuteVSM("MatchedServices_" + fileRef, null, systemTermListComp, componentType, esdFunctReqsList, esdNonFunctReqsList, registryType);
                }
                else
                {
                    //send the stored query to the bridge service
                    string queryFilePath = SettingsTool.GetSetting("XmlFilePath") + "Query\\Query_" + fileRef;
                    FileStream queryFileStream = new FileStream(queryFilePath, FileMode.Open, FileAccess.Read);
                    StreamReader queryReader = new StreamReader(queryFileStream);
                    string queryXml = queryReader.ReadToEnd();
                    queryReader.Close();
                    queryFileStream.Close();

                    ESDUSQLBridgeService bridgeService = new ESDUSQLBridgeService();
                    string matchedServicesXml = bridgeService.executeQuery(queryXml);

                    //store the detailed matched services
                    string matchedServicesFilePath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed\\MatchedServices_" + fileRef;
                    // The raw reply is saved as ASCII under MatchedServices\Detailed, replacing
                    // any earlier file with the same query number.
                    FileStream matchedServicesFileStream = new FileStream(matchedServicesFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    StreamWriter matchedServicesWriter = new StreamWriter(matchedServicesFileStream, Encoding.ASCII);
                    matchedServicesWriter.Write(matchedServicesXml);
                    matchedServicesWriter.Flush();
                    matchedServicesWriter.Close();
                    matchedServicesFileStream.Close();

                    // From the detailed file, a "Basic" version is derived, sorted, and cut to the
                    // MaxResults value; the order of these three calls matters because each works
                    // on the previous result.
                    WriteMatchedServices writeMatchedServices = new WriteMatchedServices("MatchedServices_" + fileRef);
                    writeMatchedServices.WriteDifferentVersionMatchedServicesToXml("Basic");
                    writeMatchedServices.TransformXmlToSortedXml("Basic");
                    writeMatchedServices.FilterResults(Convert.ToInt16(MaxResults.SelectedValue), "Basic");
                }
            }
        }

        //read a stored query from xml and restore its selections in the session
        private void GetQueryFromXml(string fileRef)
        {
            SystemComp systemComp;
            // Restores a saved query into the session so InitListBoxes and the registry checking
            // can show it. A query with no registries leaves Session["selectedRegistries"]
            // untouched, so the page then ticks all registries.
            ReadQuery readQuery = new ReadQuery(fileRef);

            SortedList registries = readQuery.GetRegistriesFromXML();
            if (registries.Count > 0)
                Session["selectedRegistries"] = registries;

            List<PartOfSpeechType> posTypes = readQuery.GetPartOfSpeechFromXML();
            Session["selectedPartOfSpeech"] = posTypes;

            List<ExpansionType> expansionTypes = readQuery.GetTermExpansionFromXML();
            Session["selectedTermExpansion"] = expansionTypes;

            Session["selectedMaxResults"] = readQuery.GetMaxResultsFromXML();
            Session["selectedOwner"] = readQuery.GetOwnerFromXML();
            Session["selectedProvider"] = readQuery.GetProviderFromXML();

            // The system name and other text are shown directly; an empty stored system name hides
            // its label and box as in GetServiceRequestFromXml.
            systemComp = readQuery.GetSystemCompFromXML();

            // "empty" is the placeholder StoreSelectedSystemAttributes writes for an empty
            // system name, so it is turned back into an empty box here.
            if (!systemComp.SystemName.Equals(string.Empty))
                SystemName.Text = systemComp.SystemName != "empty" ? systemComp.SystemName : string.Empty;
            else
            {
                LabelSystemName.Visible = false;
                SystemName.Visible = false;
            }

            // An empty stored value leaves Other unchanged; "none", the placeholder
            // StoreSelectedSystemAttributes writes, clears it.
            if (!systemComp.Other.Equals(string.Empty))
            {
                if (systemComp.Other != "none")
                    Other.Text = systemComp.Other;
                else
                    Other.Text = string.Empty;
            }
        }

        private SystemComp StoreSelectedSystemAttributes()
        {
            // Copies the two text boxes into a SystemComp, substituting "empty" for a blank system
            // name and "none" for blank other text, so the XML never holds empty values for these
            // fields.
            SystemComp systemComp = new SystemComp();

            if (!SystemName.Text.Equals(string.Empty))
                systemComp.SystemName = SystemName.Text;
            else
                systemComp.SystemName = "empty";

            if (!Other.Text.Equals(string.Empty))
                systemComp.Other = Other.Text;
            else
                systemComp.Other = "none";

            return systemComp;
        }

        private SystemTermListComp StoreSelectedSystemTLAttributes()
        {
            // Builds the term-list form of the system attributes. Each non-empty box goes through
            // PrepareQueryTerms, which advances termIDCounter, and an empty box stays null. System
            // name is prepared before Other, so its terms get the lower IDs.
            SystemTermListComp systemTermListComp = new SystemTermListComp();
            ArrayList queryTerms = new ArrayList();

            systemTermListComp.SystemID = GetCurrentSystemID();

            if (!SystemName.Text.Equals(string.Empty))
            {
                queryTerms = PrepareQueryTerms(SystemName.Text);
                systemTermListComp.SystemName = queryTerms;
            }
            else
                systemTermListComp.SystemName = null;

            if (!Other.Text.Equals(string.Empty))
            {
                queryTerms = PrepareQueryTerms(Other.Text);
                systemTermListComp.Other = queryTerms;
            }
            else
                systemTermListComp.Other = null;

            return systemTermListComp;
        }

        //store service request information
        private void StoreAllSelectedReqs(int serviceRequestID, string fileRef)
        {
            // When patterns were chosen, requirements come from the revised service request file
            // instead of the original one; both share the fileRef.
            string serviceRequestFileName = "";

            if (Session["SelectedPatterns"] != null)
                serviceRequestFileName = "RevisedServiceRequest";
            else
                serviceRequestFileName = "ServiceRequest";

            ReadServiceRequest readServiceRequest = new ReadServiceRequest(fileRef, serviceRequestFileName); 

            //store functional requirements
            ArrayList functionalReqs = readServiceRequest.GetReqCompsFromXML("functional", "System");
            bool isFunctReqActive = false;
            bool isNonFunctReqActive = false;

            // Both lists are replaced rather than appended to, so calling this twice in one
            // request does not duplicate requirements.
            functionalReqTypes = new ArrayList();
            nonFunctionalReqTypes = new ArrayList();

            if (functionalReqs != null)
            {
                isFunctReqActive = true;

                // Each functional requirement adds two entries, ID then description; for example
                // requirements 3 and 8 give [3, "desc3", 8, "desc8"].
                for (int i = 0; i < functionalReqs.Count; i++)
                {
                    FunctReqComp functReqComp = (FunctReqComp)functionalReqs[i];
                    functionalReqTypes.Add(functReqComp.FunctReqID);
                    functionalReqTypes.Add(functReqComp.DescriptionString);
                }
            }
            else
                functionalReqTypes = null;

            //store non-functional requirements
            ArrayList nonFunctionalReqs = readServiceRequest.GetReqCompsFromXML("nonFunctional", "System");

            if (nonFunctionalReqs != null)
            {
                isNonFunctReqActive = true;

                // Each non-functional requirement adds three entries, ID, requirement type,
                // description, in the order StoreAllSelectedNonFunctReqComp later reads them.
                for (int i = 0; i < nonFunctionalReqs.Count; i++)
                {
                    NonFunctReqComp nonFunctReqComp = (NonFunctReqComp)nonFunctionalReqs[i];
                    nonFunctionalReqTypes.Add(nonFunctReqComp.NonFunctReqID);
                    nonFunctionalReqTypes.Add(nonFunctReqComp.ReqType);
                    nonFunctionalReqTypes.Add(nonFunctReqComp.DescriptionString);
                }
            }
            else
                nonFunctionalReqTypes = null;            
        }
        
        //old database approach
        private void StoreAllSelectedReqsTemp()
        {
            DBSelect dbSelect = new DBSelect();
            // Reads requirement rows for the current service request from the database and appends
            // them to the existing lists. "FR" rows go to the functional pairs and any other RType
            // to the non-functional triples, with RType stored as the type. The reader is closed
            // after the loop.
            OdbcDataReader reqTypes = dbSelect.GetReqTypeFromServiceRequestWithReq(Convert.ToInt32(Session["CurrentServiceRequestID"]));           

            //store functional requirements
            while (reqTypes.Read())
            {                
                if ((string)reqTypes["RType"] == "FR")
                {
                    functionalReqTypes.Add(Convert.ToInt32(reqTypes["RequirementID"]));
                    functionalReqTypes.Add((string)reqTypes["Description"]);
                }
                else
                {
                    nonFunctionalReqTypes.Add(Convert.ToInt32(reqTypes["RequirementID"]));
                    nonFunctionalReqTypes.Add((string)reqTypes["RType"]);
                    nonFunctionalReqTypes.Add((string)reqTypes["Description"]);
                }
            }

            reqTypes.Close();

        }

        private ArrayList StoreAllSelectedFunctReqComp()
        {
            // Rebuilds FunctReqComp objects from the flattened pairs: entry i is the ID and entry
            // i+1 the description, which is turned into prepared query terms. The loop body steps
            // i once more so i moves by two; a list of 4 entries gives 2 components.
            ArrayList functReqCompList = new ArrayList();
            FunctReqComp functReqComp = new FunctReqComp();

            for (int i = 0; i < functionalReqTypes.Count; i++)
            {
                functReqComp = new FunctReqComp();
                functReqComp.FunctReqID = Convert.ToInt32(functionalReqTypes[i]);                
                functReqComp.Description = (ArrayList)(PrepareQueryTerms(functionalReqTypes[i + 1].ToString()));

                functReqCompList.Add(functReqComp);
                
                i++;
            }

            return functReqCompList;
        }

        private ArrayList StoreAllSelectedNonFunctReqComp()
        {
            ArrayList nonFunctReqCompList = new ArrayList();
            NonFunctReqComp nonFunctReqComp = new NonFunctReqComp();

            // Rebuilds NonFunctReqComp objects from triples: i is the ID, i+1 the type, i+2 the
            // description. The extra i = i + 2 plus the loop's i++ moves three entries per
            // component, so 6 entries give 2 components.
            for (int i = 0; i < nonFunctionalReqTypes.Count; i++)
            {
                nonFunctReqComp = new NonFunctReqComp();
                nonFunctReqComp.NonFunctReqID = Convert.ToInt32(nonFunctionalReqTypes[i]);
                nonFunctReqComp.ReqType = nonFunctionalReqTypes[i + 1].ToString();
                nonFunctReqComp.Description = (ArrayList)(PrepareQueryTerms(nonFunctionalReqTypes[i + 2].ToString()));

                nonFunctReqCompList.Add(nonFunctReqComp);

                i = i + 2;
            }

            return nonFunctReqCompList;
        }       

        //--------------Query Term Preparation and Expansion---------------
        
        //This method prepares the single terms of the text and attaches the compound and additional term lists
        private ArrayList PrepareQueryTerms(string targetText)
        {
            // Returns a three-part list: [0] the single terms of the lower-cased text, [1] a
            // one-item list holding a compound term with value "none", [2] the shared
            // additionalTermList. The compound term is numbered after all single and expanded
            // terms, because CreateQueryTerms runs first.
            ArrayList finalQueryList = new ArrayList();
            ArrayList singleTermList = CreateQueryTerms(targetText.ToLower());

            CompoundTerm compoundTerm = new CompoundTerm();
            compoundTerm.TermID = termIDCounter++;
            compoundTerm.TermValue = "none";

            ArrayList compoundTerms = new ArrayList();
            compoundTerms.Add(compoundTerm);

            finalQueryList.Add(singleTermList);
            finalQueryList.Add(compoundTerms);
            finalQueryList.Add(additionalTermList);

            return finalQueryList;
        }

        private void TestBed()
        {
        }

        //This method determines the PoS and expansion types requested and prepares query terms accordingly. 
        //It also calculates the revised term weight after stop-word removal

        private ArrayList CreateQueryTerms(string targetText)
        {
            //set local variable values
            bool noun = false;
            // The part-of-speech and expansion flags are read straight from the list boxes, so
            // they reflect the selection posted with the current request.
            bool verb = false;
            bool adjective = false;
            bool adverb = false;

            bool synonym = false;
            bool hypernym = false;
            bool gloss = false;

            //get selected POS types
            foreach (ListItem item in PosSelection.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "Noun")
                        noun = true;
                    if (item.Value == "Verb")
                        verb = true;
                    if (item.Value == "Adjective")
                        adjective = true;
                    if (item.Value == "Adverb")
                        adverb = true;
                }
            }

            //get selected expansion types
            foreach (ListItem item in ExpansionType.Items)
            {
                if (item.Selected)
                {
                    if (item.Value == "Similar Terms (Synonym)")
                        synonym = true;
                    if (item.Value == "Generic Terms (Hypernym)")
                        hypernym = true;
                    if (item.Value == "Terms in definition")
                    {
                        gloss = true;
                    }
                }
            }

            //The Query Preparation process

            int domainID = GetCurrentDomainID();
            int systemID = GetCurrentSystemID();
            // A limit of 0 means the glossary lookup applies its own multi-word limit.
            int maxMWPLength = 0;    //by setting the value to 0, we have no limitation at this level, but once passed to the glossary it will have a specific value

            //1. remove spaces and special characters
            StringProc stringProc = new StringProc();
            // The text is first matched against the domain and system glossary; consecutive words
            // are then grouped, and that step appends two marker values that the next two lines
            // remove.
            ArrayList verifiedTerm = stringProc.CheckTermsInLocalGlossary(targetText, domainID, systemID, maxMWPLength);
            ArrayList modTerm = stringProc.CheckMultipleSuccessiveWords(verifiedTerm);
            modTerm.RemoveAt(modTerm.Count - 1);   //eliminate the -1 (max value) from the list
            modTerm.RemoveAt(modTerm.Count - 1);   //eliminate the 0 (current term length) from the list

            //2. eliminate stop words from overall list
            StopListProc stopWordProc = new StopListProc();
            string stopWordFilterType = "single";
            ArrayList stopWordList = stopWordProc.stopWords;
            // Stop words are removed with the "single" filter before tagging, so the remaining
            // term weights reflect the shortened list.
            ArrayList terms = stopWordProc.EliminateStopWords(modTerm, stopWordFilterType);

            //3. determine Pos, weights for terms
            PosTagger posTagger = new PosTagger();
            // Tagging also produces glossaryList, the terms found in the glossary. These are kept
            // whatever parts of speech are selected.
            ArrayList taggedText = posTagger.RetrieveTaggedText(terms);
            ArrayList glossaryTerms = posTagger.glossaryList;

            //4. Filter Pos
            PosExtraction posExtractor = new PosExtraction();
            posExtractor.GetAllPoS(taggedText);
            ArrayList nounList = posExtractor.nounList;
            ArrayList verbList = posExtractor.verbList;
            ArrayList adjList = posExtractor.adjList;
            ArrayList advList = posExtractor.advList;

            //5. send for stemming
            WNProc stemterm = new WNProc();
            ArrayList nounStem, verbStem, adjStem, advStem;

            // Only selected parts of speech are stemmed; unselected ones stay null and are guarded
            // by the same flags wherever they are used later.
            if (noun == true)
                nounStem = stemterm.CheckAndGetStemsForAll(nounList, "noun");
            else
                nounStem = null;

            if (verb == true)
                verbStem = stemterm.CheckAndGetStemsForAll(verbList, "verb");
            else
                verbStem = null;

            if (adjective == true)
                adjStem = stemterm.CheckAndGetStemsForAll(adjList, "adj");
            else
                adjStem = null;

            if (adverb == true)
                advStem = stemterm.CheckAndGetStemsForAll(advList, "adv");
            else
                advStem = null;     

            //6. Remove duplicates

            //query for syn-entity for all Pos
            ArrayList nounListFinal, verbListFinal, adjListFinal, advListFinal;

            // Each part-of-speech list is de-duplicated on its own, then the combined list is
            // de-duplicated again with the second argument set to true.
            if (noun == true)
                nounListFinal = stringProc.EliminateDuplicates(nounStem, false);
            else
                nounListFinal = null;

            if (verb == true)
                verbListFinal = stringProc.EliminateDuplicates(verbStem, false);
            else
                verbListFinal = null;

            if (adjective == true)
                adjListFinal = stringProc.EliminateDuplicates(adjStem, false);
            else
                adjListFinal = null;

            if (adverb == true)
                advListFinal = stringProc.EliminateDuplicates(advStem, false);
            else
                advListFinal = null;

            //attach glossary terms
            ArrayList glossaryTermsFinal = stringProc.EliminateDuplicates(glossaryTerms, false);            

            //remove duplicates from final list
            ArrayList finalList = new ArrayList();
            finalList.AddRange(glossaryTermsFinal);

            if (noun == true)
                finalList.AddRange(nounListFinal);
            if (verb == true)
                finalList.AddRange(verbListFinal);
            if (adjective == true)
                finalList.AddRange(adjListFinal);
            if (adverb == true)
                finalList.AddRange(advListFinal);

            ArrayList finalQueryListWithoutDuplicates = stringProc.EliminateDuplicates(finalList, true);          

            //6.5 perform disambiguation
            CompleteDisambiguation disamb = new CompleteDisambiguation();
            ArrayList monosemousFinalList = disamb.ExtractMonosemousTerms(finalQueryListWithoutDuplicates);        

            //----Begin expansion and weight attachment----
            //7. store final query depending on expansion type selected

            ArrayList termToBeExpanded = new ArrayList();

            //7.a final query stored without expansion and using query weights after stop word elimination
            //determine unquieness if sent to database later        
            termIDCounter = termIDCounter + 1;

            // Glossary terms are marked as unexpanded originals: RefTerm 0, ExpType "empty",
            // ExpWeight 0. Unlike the part-of-speech terms, they get no Wnsn value.
            for (int i = 0; i < glossaryTermsFinal.Count; i++)
            {
                SingleTerm singleTerm = (SingleTerm)glossaryTermsFinal[i];               
                singleTerm.TermID = termIDCounter; termIDCounter = termIDCounter + 1; 

                singleTerm.RefTerm = 0;
                singleTerm.ExpType = "empty";
                singleTerm.ExpWeight = (double)0;
            }

            termToBeExpanded.AddRange(glossaryTermsFinal);

            // Part-of-speech terms get the same original-term marking plus Wnsn 1. The numbering
            // follows the fixed order glossary, noun, verb, adjective, adverb.
            if (noun == true)
            {
                for (int i = 0; i < nounListFinal.Count; i++)
                {
                    SingleTerm singleTerm = (SingleTerm)nounListFinal[i];                    
                    singleTerm.TermID = termIDCounter; termIDCounter = termIDCounter + 1;  

                    singleTerm.Wnsn = 1;
                    singleTerm.RefTerm = 0;
                    singleTerm.ExpType = "empty";
                    singleTerm.ExpWeight = (double)0;
                }

                termToBeExpanded.AddRange(nounListFinal);
            }
            if (verb == true)
            {
                for (int i = 0; i < verbListFinal.Count; i++)
                {
                    SingleTerm singleTerm = (SingleTerm)verbListFinal[i];                   
                    singleTerm.TermID = termIDCounter; termIDCounter = termIDCounter + 1;  

                    singleTerm.Wnsn = 1;
                    singleTerm.RefTerm = 0;
                    singleTerm.ExpType = "empty";
                    singleTerm.ExpWeight = (double)0;
                }

                termToBeExpanded.AddRange(verbListFinal);
            }
            if (adjective == true)
            {
                for (int i = 0; i < adjListFinal.Count; i++)
                {
                    SingleTerm singleTerm = (SingleTerm)adjListFinal[i];                   
                    singleTerm.TermID = termIDCounter; termIDCounter = termIDCounter + 1;

                    singleTerm.Wnsn = 1;
                    singleTerm.RefTerm = 0;
                    singleTerm.ExpType = "empty";
                    singleTerm.ExpWeight = (double)0;
                }

                termToBeExpanded.AddRange(adjListFinal);
            }
            if (adverb == true)
            {
                for (int i = 0; i < advListFinal.Count; i++)
                {
                    SingleTerm singleTerm = (SingleTerm)advListFinal[i];                    
                    singleTerm.TermID = termIDCounter; termIDCounter = termIDCounter + 1;  

                    singleTerm.Wnsn = 1;
                    singleTerm.RefTerm = 0;
                    singleTerm.ExpType = "empty";
                    singleTerm.ExpWeight = (double)0;
                }

                termToBeExpanded.AddRange(advListFinal);
            }
            
            //7.b Expand these terms if requested by user and useful
            ExpandTerms expand = new ExpandTerms();
            ArrayList synonymTermList = new ArrayList();
            if (synonym)
            {
                // Each expansion receives the current counter and hands it back, so expanded terms
                // continue the same ID sequence. All expansions read termToBeExpanded before any
                // expansion list is appended, so hypernyms are not derived from synonyms.
                expand.AssignTermIDCounter(termIDCounter);
                synonymTermList = expand.ExpandTermListWithSynonyms(termToBeExpanded);
                termIDCounter = expand.GetTermIDCounter(); 

            }

            ArrayList hypernymTermList = new ArrayList();
            if (hypernym)
            {
                expand.AssignTermIDCounter(termIDCounter);
                hypernymTermList = expand.ExpandTermListWithHypernyms(termToBeExpanded);
                termIDCounter = expand.GetTermIDCounter(); 

                if (hypernymTermList != null)
                {
                    
                }
            }

            if (gloss)
            {
                expand.AssignTermIDCounter(termIDCounter);
                // Gloss terms do not join the returned list; they replace the additionalTermList
                // field, which PrepareQueryTerms attaches as the third part of the result.
                additionalTermList = expand.ExpandTermListWithGloss(termToBeExpanded);
                termIDCounter = expand.GetTermIDCounter(); 
            }


            //add term expansion list(s)
            if (synonym)
                termToBeExpanded.AddRange(synonymTermList);

            if (hypernym)
            {
                if (hypernymTermList != null)
                    termToBeExpanded.AddRange(hypernymTermList);
            }           

            return termToBeExpanded;
        }

        //-------------Query Matching----------
        private void ExecuteXQuery(string fileRef, object requestComponent, string componentType, ArrayList functReqsList, ArrayList nonFunctReqsList,
            RegistryType registryType)
        {
            // Chooses the XQuery runner by registry type. Pattern catalogue and local federation
            // runs connect and disconnect around the query, while All_Registries runs without an
            // explicit connect. Any other registry type does nothing.
            if (registryType.Equals(RegistryType.Pattern_Catalogue))
            {
                ExecuteXQuery_PC query = new ExecuteXQuery_PC(fileRef, requestComponent, componentType);
                query.DBConnect();
                query.XQueryExecution(functReqsList, nonFunctReqsList);
                query.DBDisconnect();
            }
            else if (registryType.Equals(RegistryType.SeCSE_Federation_Local))
            {
                ExecuteXQuery_SR query = new ExecuteXQuery_SR(fileRef, requestComponent, componentType, registryType);
                query.DBConnect();
                query.XQueryExecution_Local(functReqsList, nonFunctReqsList);
                query.DBDisconnect();
            }
            else if (registryType.Equals(RegistryType.All_Registries))
            {
                ExecuteXQuery_SR query = new ExecuteXQuery_SR(fileRef, requestComponent, componentType, registryType);
                query.XQueryExecution(functReqsList, nonFunctReqsList);
            }
        }

        private void ExecuteVSM(string fileRef, string partFileRef, object requestComponent, string componentType, ArrayList functReqsList, ArrayList nonFunctReqsList,
            RegistryType registryType)
        {
            // Single-query scoring: patterns use VSM_PC; both service registry types use a local
            // VSM_SR capped at the MaxResults value, with the multiple-queries flag false. Nothing
            // is returned.
            if (registryType.Equals(RegistryType.Pattern_Catalogue))
            {
                VSM_PC vsm = new VSM_PC(fileRef, partFileRef, requestComponent, componentType);
                vsm.MatchSystemCompToPatterns(functReqsList, nonFunctReqsList);
            }
            else if (registryType.Equals(RegistryType.All_Registries) || registryType.Equals(RegistryType.SeCSE_Federation_Local))
            {
                VSM_SR vsm = new VSM_SR(fileRef, requestComponent, componentType, Convert.ToInt32(MaxResults.SelectedValue));
                vsm.MatchSystemCompToServices(functReqsList, nonFunctReqsList, false);
            }
        }

        //if multiple queries are to be executed
        private LookupCollection ExecuteVSM(string fileRef, string partFileRef, object requestComponent, string componentType, ArrayList functReqsList, ArrayList nonFunctReqsList,
            RegistryType registryType, bool multipleQueries)
        {
            // Multi-query scoring: the service matcher is kept in the vsm field, run with the flag
            // true, and its service descriptions are appended to serviceDescriptionsSet. It
            // returns the initial overall scores. The pattern branch and other types return null.
            if (registryType.Equals(RegistryType.Pattern_Catalogue))
            {
                VSM_PC vsm = new VSM_PC(fileRef, partFileRef, requestComponent, componentType);
                vsm.MatchSystemCompToPatterns(functReqsList, nonFunctReqsList);
            }
            else if (registryType.Equals(RegistryType.All_Registries) || registryType.Equals(RegistryType.SeCSE_Federation_Local))
            {
                vsm = new VSM_SR(fileRef, requestComponent, componentType, Convert.ToInt32(MaxResults.SelectedValue));
                vsm.MatchSystemCompToServices(functReqsList, nonFunctReqsList, true);

                serviceDescriptionsSet.Add(vsm.serviceDescriptions);

                LookupCollection returnValue = vsm.overallScoreValuesInitial;
                return returnValue;
            }

            return null;
        }        

        //--------------Registries and properties------------
        public void BindGridRegistries()
        {
            // Binds all registries to PrettyDataGrid1. Other methods read its rows by cell: 0
            // registry ID, 1 type, 2 name, 6 the "CheckBox1" checkbox.
            DBSelect dbSelect = new DBSelect();
            DataSet source;

            source = dbSelect.GetAllRegistriesDS();

            // With no registries, one blank row is added so the grid still renders. Every column
            // but 1 is hidden, row selection is turned off, and column 1's header carries the
            // message.
            if (source.Tables[0].Rows.Count == 0)
            {
                for (int i = 0; i < 1; i++)
                {
                    DataRow dr = source.Tables[0].NewRow();
                    source.Tables[0].Rows.Add(dr);
                }

                //Make only the text visible.
                PrettyDataGrid1.Columns[0].Visible = false;
                PrettyDataGrid1.Columns[2].Visible = false;
                PrettyDataGrid1.Columns[3].Visible = false;
                PrettyDataGrid1.Columns[5].Visible = false;
                PrettyDataGrid1.Columns[6].Visible = false;
                PrettyDataGrid1.RowSelectionEnabled = false;

                PrettyDataGrid1.Columns[1].Visible = true;
                PrettyDataGrid1.Columns[1].HeaderText = "Currently no registries stored.";

                PrettyDataGrid1.DataSource = source;
                PrettyDataGrid1.DataBind();   

            }
            else
            {
                // The table is renamed "registry", with columns taken from the markup rather than
                // generated.
                source.Tables[0].TableName = "registry";

                PrettyDataGrid1.AutoGenerateColumns = false;
                PrettyDataGrid1.DataSource = source;
                PrettyDataGrid1.DataBind();           
            }
        }  

        /// <summary>
        /// Binds the properties grid with no registry selected. It only does anything when
        /// GetRegPropertiesDS returns a DataSet, and it then shows one blank row with a message.
        /// </summary>
        private void BindGridRegProperties()
        {

            try
            {
                DBSelect dbSelect = new DBSelect();
                DataSet source;

                //if no registry is selected
                source = dbSelect.GetRegPropertiesDS(0);
                
                //make empty grid , only the text visible
                if (source != null)
                {
                    //No properties - make grid empty
                    for(int i=0; i < 1; i ++)
                    {
                        // The single blank row gives the grid something to render; the properties
                        // grid reads 0 ID, 1 name, 2 value and 4 the "cbSelectDelete" checkbox,
                        // and columns 0, 2 and 4 are hidden so only the prompt header shows.
                        DataRow dr = source.Tables[0].NewRow();
                        source.Tables[0].Rows.Add(dr);
                    }
                    
                    //Make only the text visible.
                    PrettyDataGrid2.Columns[0].Visible = false;
                    PrettyDataGrid2.Columns[2].Visible = false;
                    PrettyDataGrid2.Columns[4].Visible = false;
                    PrettyDataGrid2.RowSelectionEnabled = false;

                    PrettyDataGrid2.Columns[1].HeaderText = "Please select an registry to view related requirements!";


                    PrettyDataGrid2.DataSource = source;

                    PrettyDataGrid2.DataBind();
                }

            }

            catch (Exception exception)
            {
                System.Diagnostics.Trace.TraceError(exception.ToString());
                Response.Write("An error occurred.");
            }

        }        

        /// <summary>
        /// Binds the properties of the registry in Session["Regid"]; without one it falls back to
        /// the prompt grid. The strSort argument does not affect the binding.
        /// </summary>
        private void BindGridRegProperties(string strSort)
        {
            DBSelect dbSelect = new DBSelect();
            DataSet myTables;

            if (Session["Regid"] != null)
            {
                myTables = dbSelect.GetRegPropertiesDS(Convert.ToInt32(Session["Regid"]));
               
                // A null result is replaced by an empty one-table DataSet, with the same columns
                // hidden and a no-properties header.
                if (myTables == null)
                {
                    myTables = new DataSet();
                    myTables.Tables.Add();

                    //Make only the text visible.
                    PrettyDataGrid2.Columns[0].Visible = false;
                    PrettyDataGrid2.Columns[2].Visible = false;
                    PrettyDataGrid2.Columns[4].Visible = false;
                    PrettyDataGrid2.RowSelectionEnabled = false;

                    PrettyDataGrid2.Columns[1].HeaderText = "Currently no properties for this registry type.";

                    PrettyDataGrid2.DataSource = myTables;

                    PrettyDataGrid2.DataBind();
                }
                else
                {                   

                // Columns hidden by an earlier empty binding are made visible again before
                // binding. Column 0 is hidden only afterwards, and other methods still read the
                // property ID from item.Cells[0].Text.
                PrettyDataGrid2.Columns[1].HeaderText = "Property";
                PrettyDataGrid2.Columns[1].Visible = true;
                PrettyDataGrid2.Columns[2].Visible = true;
                PrettyDataGrid2.Columns[4].Visible = true;
                
                PrettyDataGrid2.AutoGenerateColumns = false;
                PrettyDataGrid2.DataSource = myTables;
                PrettyDataGrid2.DataBind();

                PrettyDataGrid2.Columns[0].Visible = false;
                }
            }
            else if (Session["Regid"] == null)
            {
                BindGridRegProperties();
            }
        }       

        public void PrettyDataGrid1_SelectItem(Object source, DataGridCommandEventArgs e)
        {
            try
            {
                // The registry selection and property binding run first; then the clicked row is
                // marked as the grid's selected index. Any error stores the full exception text in
                // the session and redirects to ErrorPage.aspx.
                SelectedRegistryItem(e, PrettyDataGrid1, PrettyDataGrid2);                               

                // Select the current item in the DataGrid
                int num = (int)e.Item.DataSetIndex;
                PrettyDataGrid1.SelectedIndex = num;
            }
            catch(Exception ex)
            {
                Session["ErrorMsg"] = ex.ToString();
                Response.Redirect("ErrorPage.aspx");
            }
        }

        /// <summary>
        /// Makes the clicked registry current. It stores its registry ID in Session["curRegID"] and
        /// its checkbox state in Session["curCheckBoxReg"], both of which Check_Clicked_Property
        /// later reads. It also stores its data key in Session["Regid"], rebinds the properties
        /// grid and restores that registry's ticked properties.
        /// </summary>
        private void SelectedRegistryItem(DataGridCommandEventArgs e, skmDataGrid.PrettyDataGrid dataGridReg, skmDataGrid.PrettyDataGrid dataGridProp)
        {            
            // key is the grid's data key, stored as Regid for binding properties. rowIndex is the
            // registry ID in column 0, used as the key for selectedRegistries. Both go through
            // Convert.ToInt32.
            int key = Convert.ToInt32(dataGridReg.DataKeys[e.Item.ItemIndex]);
            int rowIndex = Convert.ToInt32(e.Item.Cells[0].Text);

            //store current regid in session curRegID
            Session["curRegID"] = rowIndex;

            //store checkbox value corresponding to current registry
            bool curCheckbox = ((CheckBox)e.Item.Cells[6].FindControl("CheckBox1")).Checked;

            //store current checkbox value in session curCheckBoxReg
            Session["curCheckBoxReg"] = curCheckbox;
                        
            // Update the session variable with the actual item selection
            Session["Regid"] = key;

            if (Session["Regid"] != null)
            {                
                // Binding has to come before the loops below, because dataGridProp.Items only
                // holds the new rows after the rebind.
                BindGridRegProperties("PropertyID");

                //check if regiuon is checked
                //if not disable all property checkboxes
                if (!curCheckbox)
                {
                    // Properties of an unticked registry are unticked and locked, so they cannot
                    // be chosen without the registry.
                    foreach (DataGridItem item in dataGridProp.Items)
                    {
                        ((CheckBox)item.Cells[4].FindControl("cbSelectDelete")).Checked = false;  //disable in prprty 
                        ((CheckBox)item.Cells[4].FindControl("cbSelectDelete")).Enabled = false;
                    }
                }
                else
                {
                    foreach (DataGridItem item in dataGridProp.Items)
                    {
                        ((CheckBox)item.Cells[4].FindControl("cbSelectDelete")).Enabled = true;                        
                    }

                }

            }
            

            // Stored properties are re-ticked only when the clicked registry is already in the
            // session selection, looked up by its column-0 ID.
            if (Session["selectedRegistries"] != null)
            {
                selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];

                if (selectedRegistriesTemp.ContainsKey(rowIndex))
                    CheckSelectedRegProperties(selectedRegistriesTemp, rowIndex, dataGridProp);   
            }
          


        }

        //This method saves the checked registry (id and name) 
        //in a session variable when the user presses the checkbox. 
        public void Check_Clicked_Registry(object sender, System.EventArgs e)
        {
            try
            {
                // Rebinds the properties grid for Session["Regid"] first, so the property rows
                // read below are current.
                BindGridRegProperties("");
                CheckBox currentCheckBox = (CheckBox)sender;
                DataGridItem dgItem = (DataGridItem)currentCheckBox.NamingContainer;

                bool checkRegistry = ((CheckBox)dgItem.Cells[6].FindControl("CheckBox1")).Checked;
                int regID = Convert.ToInt32(dgItem.Cells[0].Text);
                // Cell 1 holds the registry type and cell 2 the name; the RegistryComp copies them
                // in that order.
                string regType = dgItem.Cells[1].Text;  //this is reversed in the dataset type
                string regName = dgItem.Cells[2].Text;

                //get session vairable for selected registries
                SortedList selectedRegistriesInSession = new SortedList();
                if (Session["selectedRegistries"] != null)
                    selectedRegistriesInSession = (SortedList)Session["selectedRegistries"];                 

                if (checkRegistry)
                {
                    RegistryComp registryInSession = new RegistryComp();

                    registryInSession.RegistryID = regID;
                    registryInSession.RegistryType = regType;
                    registryInSession.RegistryName = regName;
                    registryInSession.Properties = new List<RegistryPropertyComp>();

                    // Ticking the local-federations type makes it exclusive. Every registry of
                    // another type is unticked, disabled and hidden, the properties grid is
                    // disabled, and the session selection is cleared so it holds only this
                    // registry with an empty property list. The clicked row is in the grid, so the
                    // loop runs at least once and the session is written.
                    if (regType.Equals("SeCSE federations (local)"))
                    {
                        foreach (DataGridItem item in PrettyDataGrid1.Items)
                        {
                            if (!item.Cells[1].Text.Equals(regType))
                            {
                                ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Checked = false;
                                ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Enabled = false;
                                ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Visible = false;
                            }

                            PrettyDataGrid2.Enabled = false;

                            selectedRegistriesInSession.Clear();
                            selectedRegistriesInSession.Remove(regID);
                            selectedRegistriesInSession.Add(regID, registryInSession);
                            Session["selectedRegistries"] = selectedRegistriesInSession;
                        }
                    }
                    else
                    {
                        // Any earlier entry for this ID is removed first, because SortedList.Add
                        // rejects a key that already exists.
                        selectedRegistriesInSession.Remove(regID);

                        // When the grid shows another registry, this registry's properties are
                        // loaded from the database instead.
                        if (Session["Regid"] == null || Convert.ToInt32(Session["Regid"]) != regID)
                            registryInSession.Properties = new DBSelect().GetRegProperties(regID);
                        else
                        foreach (DataGridItem item in PrettyDataGrid2.Items)
                        {
                            // Checking the registry shown in the grid selects every property
                            // currently shown.
                            RegistryPropertyComp reqProperty = new RegistryPropertyComp();
                            ((CheckBox)item.Cells[4].FindControl("cbSelectDelete")).Enabled = true;

                            //get relevant request property
                            int reqPropID = Convert.ToInt32(PrettyDataGrid2.DataKeys[item.ItemIndex]);
                            string reqPropName = item.Cells[1].Text;
                            string reqProValue = item.Cells[2].Text;

                            reqProperty.PropertyID = reqPropID;
                            reqProperty.PropertyName = reqPropName;
                            reqProperty.PropertyValue = reqProValue;

                            // Each shown property is added to the registry's list and ticked in
                            // the grid.
                            registryInSession.Properties.Add(reqProperty);
                            CheckRegProperty(reqProperty, PrettyDataGrid2);

                        }

                        // The updated selection is written back so query creation and later page
                        // loads see the new registry.
                        selectedRegistriesInSession.Add(regID, registryInSession);
                        Session["selectedRegistries"] = selectedRegistriesInSession;
                    }
                }
                else //if registry is unchecked
                {
                    //Remove requirement from session variable if it exists
                    selectedRegistriesInSession.Remove(regID);
                    Session["selectedRegistries"] = selectedRegistriesInSession;

                    // Unticking the local-federations registry re-enables and re-shows every
                    // registry checkbox, undoing the lock applied when it was ticked.
                    if (regType.Equals("SeCSE federations (local)"))
                    {
                        foreach (DataGridItem item in PrettyDataGrid1.Items)
                        {
                            ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Enabled = true;
                            ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Visible = true;
                        }

                        
                    }

                    PrettyDataGrid2.Enabled = true;

                    if (Session["Regid"] != null)
                        BindGridRegProperties("PropertyID");
                    else
                        BindGridRegProperties();

                }


            }
            catch (Exception exe)
            {
                System.Diagnostics.Trace.TraceError(exe.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        public void Check_Clicked_Property(object sender, System.EventArgs e)
        {
            // Adds or removes one property of the current registry in the session selection. It
            // depends on SelectedRegistryItem having stored curRegID and curCheckBoxReg, and the
            // cast fails into the catch if they are absent.
            try
            {
                if (Session["selectedRegistries"] != null)
                {
                    selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];
                }

                CheckBox currentCheckBox = (CheckBox)sender;
                DataGridItem dgItem = (DataGridItem)currentCheckBox.NamingContainer;

                bool checkProperty = ((CheckBox)dgItem.Cells[4].FindControl("cbSelectDelete")).Checked;

                //get relevant request property              
                int propID = Convert.ToInt32(PrettyDataGrid2.DataKeys[dgItem.ItemIndex]);
                // The property ID is kept in the session because IsSameAsPropertyInSession, the
                // FindIndex predicate below, can take no extra argument.
                Session["propID"] = propID;

                string propName = dgItem.Cells[1].Text;
                string propValue = dgItem.Cells[2].Text;

                bool curCheckBoxReg = (bool)Session["curCheckBoxReg"];

                //only carry out these operations if registry is checked
                if (curCheckBoxReg)
                {
                    //get latest registry id and name
                    int latestRegID = Convert.ToInt32(Session["curRegID"]);
                    
                    //get the registry content corresponding to latest regID
                    RegistryComp latestRegistry = (RegistryComp)selectedRegistriesTemp[latestRegID];                    

                    // A ticked property is added only if the list does not already contain it.
                    // That check relies on RegistryPropertyComp's own equality, since a new
                    // instance is built for the comparison.
                    if (checkProperty)
                    {
                        if (latestRegistry.Properties != null)
                        {
                            RegistryPropertyComp regProperty = new RegistryPropertyComp();

                            regProperty.PropertyID = propID;
                            regProperty.PropertyName = propName;
                            regProperty.PropertyValue = propValue;

                            if (!latestRegistry.Properties.Contains(regProperty))
                                latestRegistry.Properties.Add(regProperty);
                        }

                        Session["selectedRegistries"] = selectedRegistriesTemp;
                    }

                    //if the property needs to be deleted - remove it from the session structure
                    else //remove from session list 
                    {                        

                        // Removal matches by property ID alone via the predicate, so the first
                        // entry with that ID is dropped and a missing ID changes nothing.
                        int matchedRegProperty = latestRegistry.Properties.FindIndex(IsSameAsPropertyInSession);

                        if (matchedRegProperty > -1)
                            latestRegistry.Properties.RemoveAt(matchedRegProperty);
                        

                        Session["selectedRegistries"] = selectedRegistriesTemp;
                    }
                }

                else  //if current registry if unchecked dont store any properties
                {
                    
                }

            }
            catch (Exception exe)
            {
                System.Diagnostics.Trace.TraceError(exe.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        private void CheckSelectedRegProperties(SortedList selectedRegistriesLocal, int regID, skmDataGrid.PrettyDataGrid dataGrid)
        {
            // Ticks in the grid every property stored for the given registry; regID must be a key
            // of the list, as SelectedRegistryItem checks before calling.
            RegistryComp sessionReg = (RegistryComp)selectedRegistriesLocal[regID];                                    

            for (int i = 0; i < sessionReg.Properties.Count; i++)
            {
                CheckRegProperty(sessionReg.Properties[i], dataGrid);
            }
            
        }

        private void CheckRegProperty(RegistryPropertyComp reqProperty, skmDataGrid.PrettyDataGrid dataGrid)
        {            
            // Ticks every grid row whose cell 0 text equals the property ID: ID 12 matches a row
            // whose first cell reads "12". Rows are never unticked here.
            string cb = "cbSelectDelete";
            int propID;

            foreach (DataGridItem item in dataGrid.Items)
            {
                propID = reqProperty.PropertyID;
                if (item.Cells[0].Text == propID.ToString())
                {
                    ((CheckBox)item.Cells[4].FindControl(cb)).Checked = true;
                }
            }
        }

        /// <summary>
        /// FindIndex predicate: true only when Session["propID"] is set and equals the property's
        /// ID; with no stored ID nothing matches.
        /// </summary>
        private bool IsSameAsPropertyInSession(RegistryPropertyComp property)
        {
            if (Session["propID"] != null)
                if (property.PropertyID.Equals(Convert.ToInt32(Session["propID"])))
                    return true;
                else
                    return false;
            else
                return false;
        }

        //------------Check all pre-registered registries------------
        private void CheckRegistries()
        {    
            // Ticks every registry row except the local-federations type, without touching the
            // session selection.
            foreach (DataGridItem item in PrettyDataGrid1.Items)
            {
                if(!item.Cells[1].Text.Equals("SeCSE federations (local)"))
                    ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Checked = true;
            }
        }

        private void CheckRegistryProperties()
        {
            try
            {
                // Ticks the properties of the registry in Session["curRegID"] that appear in its
                // session entry. A match is tested with Contains on a new RegistryPropertyComp
                // built from the row's key, name and value.
                if (Session["selectedRegistries"] != null)
                {
                    selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];

                    //get session request id
                    int regID = Convert.ToInt32(Session["curRegID"]);

                    RegistryComp tempRegEntry = (RegistryComp)selectedRegistriesTemp[regID];
                    
                    foreach (DataGridItem item in PrettyDataGrid2.Items)
                    {
                        //get id for each requirement
                        int propID = Convert.ToInt32(PrettyDataGrid2.DataKeys[item.ItemIndex]);

                        //get registry fields to match with requirement
                        string itemName = item.Cells[1].Text;
                        string itemValue = item.Cells[2].Text;

                        RegistryPropertyComp se = new RegistryPropertyComp();
                        se.PropertyID = propID;
                        se.PropertyName = itemName;
                        se.PropertyValue = itemValue;

                        //if this registry is present in the given request, check it out
                        if (tempRegEntry.Properties.Contains(se))
                        {
                            ((CheckBox)item.Cells[4].FindControl("cbSelectDelete")).Checked = true;
                        }

                       
                    }
                }
                
            }
            catch (Exception exe)
            {
                System.Diagnostics.Trace.TraceError(exe.ToString());
                Response.Write("An error occurred.<br>");
            }
        }
        
        //check all registries in session
        private void CheckChangedJavascript()
        {
            string clientScript;
            // Builds a client function, CheckChanged, that looks at every form checkbox whose name
            // contains "CheckBox1". It then checks the first checkbox whose name contains
            // "checkAll" only if all of those are checked. The block is registered once under its
            // key, so repeated calls add nothing.
            clientScript = "<script language=\"JavaScript\">                              ";

            clientScript += "function CheckChanged()                                   ";
            clientScript += "{                                                                   ";
            clientScript += "  var frm = document.Form1;                              ";
            clientScript += "  var boolAllChecked;                                         ";

            clientScript += "  boolAllChecked=true;                                       ";
            clientScript += "  for(i=0;i< frm.length;i++)                                 ";
            clientScript += "  {                                                                 ";
            clientScript += "    e=frm.elements[i];                                        ";
            clientScript += "  if ( e.type=='checkbox' && e.name.indexOf('CheckBox1') != -1 )";

            clientScript += "      if(e.checked== false)                                  ";
            clientScript += "      {                                                             ";
            clientScript += "         boolAllChecked=false;                               ";
            clientScript += "         break;                                                    ";
            clientScript += "      }                                                              ";
            clientScript += "  }                                                                  ";

            clientScript += "  for(i=0;i< frm.length;i++)                                  ";
            clientScript += "  {                                                                  ";
            clientScript += "    e=frm.elements[i];                                         ";
            clientScript += "    if ( e.type=='checkbox' && e.name.indexOf('checkAll') != -1 )";
            clientScript += "    {                                                            ";
            clientScript += "      if( boolAllChecked==false)                         ";
            clientScript += "         e.checked= false ;                                ";
            clientScript += "         else                                                    ";
            clientScript += "         e.checked= true;                                  ";
            clientScript += "      break;                                                    ";
            clientScript += "    }                                                             ";
            clientScript += "   }                                                              ";
            clientScript += " }                                                                ";

            clientScript += " </script>                                                     ";

            if (!IsClientScriptBlockRegistered("clientScriptCheckChanged"))
                RegisterClientScriptBlock("clientScriptCheckChanged", clientScript);
        }

        //Create reigsty list when query is executed
        private List<RegistryComp> TransformSessionRegistryToRegistiesCompList()
        {
            // Returns the session's registries ordered by ascending registry ID, as SortedList
            // keys are. It returns null rather than an empty list when no selection is stored, and
            // it also leaves the selection in selectedRegistriesTemp.
            List<RegistryComp> registries = new List<RegistryComp>();

            if (Session["selectedRegistries"] != null)
            {
                selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];

                if (selectedRegistriesTemp != null)
                {
                    RegistryComp registry;

                    //get all registries from session variable
                    foreach (int key in selectedRegistriesTemp.Keys)
                    {
                        registry = (RegistryComp)selectedRegistriesTemp[key];
                        registries.Add(registry);
                    }

                    return registries;
                }
                else 
                    return null;
            }
            else 
                return null;
        }

        //Initially check all registries
        private void CheckAllRegistriesAndProperties()
        {
            try
            {
                // Starts from an empty selection, ticks every registry except the
                // local-federations type, loads each ticked registry's properties from the
                // database and stores the result in the session. This matches
                // Check_Clicked_Registry, which makes the local type exclusive.
                selectedRegistriesTemp.Clear();

                foreach (DataGridItem item in PrettyDataGrid1.Items)
                {
                    //check every registry except the local federations and store its id and name
                    if (!item.Cells[1].Text.Equals("SeCSE federations (local)"))
                    {
                        ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Checked = true;

                        //get relevant request property
                        int regID = Convert.ToInt32(item.Cells[0].Text);
                        string regType = item.Cells[1].Text;
                        string itemName = item.Cells[2].Text;

                        RegistryComp regInSession = new RegistryComp();

                        regInSession.RegistryID = regID;
                        regInSession.RegistryType = regType;
                        regInSession.RegistryName = itemName;
                        regInSession.Properties = new List<RegistryPropertyComp>();

                        DBSelect dbSelect = new DBSelect();
                        regInSession.Properties = dbSelect.GetRegProperties(regID);

                        selectedRegistriesTemp.Add(regID, regInSession);
                    }
                }

                Session["selectedRegistries"] = selectedRegistriesTemp;
            }
            catch (Exception exe)
            {
                System.Diagnostics.Trace.TraceError(exe.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        protected void CheckAllRegistries_Click(object sender, EventArgs e)
        {
            // Same as the first-load default: all non-local registries with all their properties.
            CheckAllRegistriesAndProperties();               
        }

        protected void UnCheckAllRegistries_Click(object sender, EventArgs e)
        {
            // Undoes both ticks and the lockout the local-federations choice applies. Each
            // checkbox is shown, enabled and unticked, then the session selection is emptied and
            // the properties grid re-enabled and rebound.
            foreach (DataGridItem item in PrettyDataGrid1.Items)
            {
                ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Visible = true;
                ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Enabled = true;
                ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Checked = false;
             
                int itemRegID = Convert.ToInt32(item.Cells[0].Text);
            }

            selectedRegistriesTemp.Clear();
            Session["selectedRegistries"] = selectedRegistriesTemp;

            PrettyDataGrid2.Enabled = true;

            BindGridRegProperties("PropertyID");
        }

        //initially check registries and properties which are stored in the session state
        private void CheckRegistriesFromSession()
        {
            // Re-ticks the registries held in the session and any of their properties present in
            // the properties grid. That grid shows at most one registry's properties, so only
            // those rows can match. Rows not in the selection are left as they are.
            if (Session["selectedRegistries"] != null)
            {
                SortedList sessionRegistries = (SortedList)Session["selectedRegistries"];

                if (sessionRegistries != null)
                {
                    RegistryComp registry;

                    //go through each registry
                    foreach (int key in sessionRegistries.Keys)
                    {
                        registry = (RegistryComp)sessionRegistries[key];

                        //go through each property grid to check the registries
                        foreach (DataGridItem item in PrettyDataGrid1.Items)
                        {
                            if (item.Cells[0].Text.Equals(registry.RegistryID.ToString()))
                                ((CheckBox)item.Cells[6].FindControl("CheckBox1")).Checked = true;
                        }

                        //get each property in registry
                        foreach (RegistryPropertyComp regProperty in registry.Properties)
                        {
                            //go through each requirement to tick it
                            foreach (DataGridItem item in PrettyDataGrid2.Items)
                            {
                                if (item.Cells[0].Text.Equals(regProperty.PropertyID.ToString()))
                                    ((CheckBox)item.Cells[4].FindControl("cbSelectDelete")).Checked = true;
                            }
                        }
                    }
                }
            }           
        }

        //for testing purposes only
        private void print()
        {
            // Writes each selected registry's type and then its property names to the response,
            // one per line with "<br>". A null selection list prints "none".
            if (Session["selectedRegistries"] != null)
            {
                SortedList sessionRegistries = (SortedList)Session["selectedRegistries"];

                if (sessionRegistries != null)
                {
                    RegistryComp registry;

                    //go through each registry
                    foreach (int key in sessionRegistries.Keys)
                    {
                        registry = (RegistryComp)sessionRegistries[key];

                        Response.Write(registry.RegistryType + "<br>");

                        //get each property in registry
                        foreach (RegistryPropertyComp regProperty in registry.Properties)
                        {
                            Response.Write(regProperty.PropertyName + "<br>");
                        }
                    }
                }
                else
                    Response.Write("none");
            }
        }

        //----Event handlers
        protected void DecomposeControl_CheckedChanged(object sender, System.EventArgs e)
        {
            // The choice goes only into the session; InitListBoxes reads it back on the next first
            // load unless a stored query ID range forces it on.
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

       protected void PrettyDataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            
        }

        protected void DDLOwner_SelectedIndexChanged(object sender, EventArgs e)
        {
                try
                {
                    // The new owner is stored and the page reloaded with a fresh GET, so
                    // InitListBoxes selects it and copies it into the Owner box.
                    Session["selectedOwner"] = DDLOwner.SelectedItem.Value.ToString();
                    Response.Redirect("ConstructQuerySystem.aspx");
                    DDLOwner.SelectedValue = Session["selectedOwner"].ToString();
                }
                catch (Exception error)
                {
                    System.Diagnostics.Trace.TraceError(error.ToString());
                    Response.Write("An error occurred.");
                }
        }

        //If the user selects a field to filter by date (eg. last 7 days) store that field value in a session state
        //Then reload the page (the data will be filtered again)
        protected void DDLDateFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {               
                // The chosen range is stored and the page reloaded, so InitListBoxes re-selects it
                // and the history can be filtered again.
                Session["selectedDateRange"] = DDLDateFilter.SelectedItem.Value.ToString();
                Response.Redirect("ConstructQuerySystem.aspx");
                DDLDateFilter.SelectedValue = Session["selectedDateRange"].ToString();
            }
            catch (Exception error)
            {
                System.Diagnostics.Trace.TraceError(error.ToString());
                Response.Write("An error occurred.");
            }
        }

        protected void BtnHideOrShowHistory_Click(object sender, EventArgs e)
        {
            // The action follows the link text set by RequestHistoryEnabled and
            // RequestHistoryDisabled, and the result is saved for InitListBoxes on later loads.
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

        protected void Save2_Click(object sender, EventArgs e)
        {
            // Creates and runs a query, but only when the service request has selected
            // requirements or the system name or other text is filled in. insertedQueryID stays 0
            // until the database insert succeeds, so the catch deletes a row only when one was
            // written.
            if (Page.IsValid)
            {
                DBSelect dbSelect = new DBSelect();
                int serviceRequestID = 0;
                int insertedQueryID = 0;

                try
                {
                    //store current status
                    NoContent.Text = "";

                    //safely check if there is a session variable (when the page is refreshed the variable will not be set to a value)
                    if (Session["CurrentServiceRequestID"] != null)
                        serviceRequestID = Convert.ToInt32(Session["CurrentServiceRequestID"]);

                    DataSet result = dbSelect.GetSelectedRequirementsForServiceRequestDS(serviceRequestID);
                    
                    if (result.Tables[0].Rows.Count == 0 && SystemName.Text.Equals(string.Empty) && Other.Text.Equals(string.Empty))
                        NoContent.Text = "Please select/enter information for creating a query!";
                    else
                    {
                        //determine query id 
                        int queryIDMax = dbSelect.GetMaxQueryID();
                        // The next query number is the current maximum plus one; with a maximum of
                        // 41 the files become Query_42.xml and MatchedServices_42.xml.
                        string fileRef = (queryIDMax + 1).ToString() + ".xml";
                        int querySendStatus = 0;

                        //the owner must be one of the users offered in the owner list
                        if (DDLOwner.Items.FindByValue(Owner.Text) == null)
                            Owner.Text = HttpContext.Current.User.Identity.Name;

                        DBInsert dbInsert = new DBInsert();
                        string queryStoreStatus = dbInsert.InsertGeneralQuery(queryIDMax + 1, Owner.Text, "System", "Query_" + fileRef, querySendStatus,
                            serviceRequestID);

                        // An empty status string from the insert means success; any other text
                        // means failure and is also written to the response below.
                        if (queryStoreStatus == "")
                        {
                            insertedQueryID = queryIDMax + 1;
                            // The session query ID is read back as the new maximum rather than
                            // reused from the computed number.
                            int currentQueryId = dbSelect.GetMaxQueryID();
                            Session["CurrentQueryID"] = currentQueryId;                           

                            // The service request must be saved first, because that step fills the
                            // requirement lists SaveQueryToXml writes into the query.
                            SaveServiceRequestToXml(serviceRequestID, "ServiceRequest_" + Session["CurrentServiceRequestID"].ToString() + ".xml");
                            SaveQueryToXml(currentQueryId, fileRef);

                            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessQuery.aspx','big','width=670,height=385,resizable=yes','true');</script>");
                        }
                        else
                            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedQuery.aspx','big','width=670,height=385,resizable=yes,position=middle','true');</script>");
                        
                        Response.Write(queryStoreStatus);
                    }

                }
                catch (Exception ex)
                {
                    //delete database entries                        
                    if (insertedQueryID > 0)
                    {
                        DBDelete dbDelete = new DBDelete();
                        dbDelete.DeleteQuery(insertedQueryID, Convert.ToInt32(Session["CurrentServiceRequestID"]));
                    }

                    // Known failure texts in the exception, such as timeouts, a remote
                    // null-pointer error or a refused connection, are turned into advice on which
                    // registries to choose. Any other failure shows the exception message.
                    string failedQueryMessage = string.Empty; 
                    if (ex.ToString().Contains("The operation has timed out"))
                        failedQueryMessage = "ATTENTION! Please use small service requests when selecting ALL registry types. If you do want to use larger service requests, please select only the SeCSE federations. This is due to heavy traffic in the servers hosting external registries.";
                    else if(ex.ToString().Contains("java.lang.NullPointerException"))
                        failedQueryMessage = "External registries are currently offline. Please select the SeCSE federations only.";
                    else if(ex.ToString().Contains("Unable to connect to the remote server"))
                        failedQueryMessage = "Local SeCSE federations are currently offline. Please select other registries.";
                    else
                        failedQueryMessage = ex.Message;

                    // The query ID is dropped so a reload does not restore the failed query, and
                    // the message is left for FailedQuery.aspx to show.
                    Session.Remove("CurrentQueryID");
                    Session["FailedQueryMessage"] = failedQueryMessage;
                    Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedQuery.aspx','big','width=670,height=400,resizable=yes,position=middle','true');</script>");
                }  

            }

        }
    }
}

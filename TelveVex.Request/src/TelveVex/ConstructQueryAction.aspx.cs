/*
 * Lets a user set up a search query for an action-type service request. On first load it restores
 * earlier choices from session state or from a saved query file, fills the filter list boxes, and
 * binds two grids: the registries, and the properties of the registry last selected. Checkbox
 * handlers keep a SortedList of RegistryComp objects, keyed by registry ID, in
 * Session["selectedRegistries"], and that list is what a saved query records. Save_Click reserves
 * the next query ID in the database. SaveQueryToXml then writes the query file and either runs
 * matching locally or sends the file to a bridge web service and post-processes its result. Most
 * state lives in session keys, because page fields are rebuilt on every request.
 */
namespace TelveVex
{
    using System;
    using System.Data;
    using System.Collections;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.IO;
    using System.Text;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using skmDataGrid;
    
    using QueryPreparation;
    using QueryMatching;
    using ClassComponents;
    using XMLProc;
    using DBSelect_;
    using DBInsert_;
    using DBDelete_;
    using Request.ESDUSQLBridge;
    using DBSelect = DBSelect_.DBSelect;


    public partial class ConstructQueryAction : System.Web.UI.Page
	{
        //-----------------------Registry------------------------------
		protected SortedList selectedRegistriesTemp = new SortedList();
        //-------------------------------------------------------

        //-----------------------Properties------------------------------
        protected ArrayList functionalReqTypes = new ArrayList();
        protected ArrayList nonFunctionalReqTypes = new ArrayList();
		//-------------------------------------------------------

		protected ArrayList additionalTermList = new ArrayList();
        protected ArrayList compoundTermList=new ArrayList();
        //----------------------for request decomposition-----------------------------------
        protected int termIDCounter;
        /// <summary>
        /// Set by InitListBoxes and DecomposeControl_CheckedChanged, but as a page field it is lost
        /// after each request; only the copy under Session["DecomposeOrNot"] carries over.
        /// </summary>
        protected bool decomposeOrNot;
        protected ArrayList subRequestIDsAndFileRefs;
        //---------------------------------------------------------
        protected ArrayList serviceDescriptionsSet;
        /// <summary>
        /// Assigned only by the ExecuteVSM overload that returns a LookupCollection; the other
        /// ExecuteVSM overload uses a local variable of the same name instead.
        /// </summary>
        protected VSM_SR vsm;
	
		/// <summary>
		/// All set-up happens on the first request only; on postbacks this handler does nothing, so
		/// lists and grids are not rebuilt here.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
        {           
            try
            {
                // Event handlers that must rebuild the page with new session values redirect to
                // this page, which makes the next request a first load again.
                if (!Page.IsPostBack)
                {   
                    //initialise the termID as 1
                    termIDCounter = 1;

                    // Today's date is a default; InitListBoxes replaces it when
                    // Session["selectedRequestDate"] holds a date.
                    string dateString = DateTime.Today.ToShortDateString();
                    Date.Text = dateString;
                            
                    int curServiceRequestID = 0;
                    if (Session["CurrentServiceRequestID"] != null)
                        curServiceRequestID = Convert.ToInt32(Session["CurrentServiceRequestID"]);

                    // The saved query must be read before InitListBoxes, because GetQueryFromXml
                    // fills the session keys (part of speech, expansion, max results, owner,
                    // provider, registries) that InitListBoxes and CheckRegistriesFromSession
                    // read.
                    if (Session["CurrentQueryID"] != null)
                        GetQueryFromXml("Query_" + Session["CurrentQueryID"].ToString() + ".xml");
                
                    InitListBoxes();
                    UseCaseName.Text = GetCurrentUseCaseName();

                    // The registry grid is bound before the checkbox passes below, because they
                    // walk PrettyDataGrid1.Items, which only exist after binding.
                    BindGridRegistries();
                    // With a registry remembered from an earlier selection, its properties are
                    // shown; otherwise the property grid shows a prompt to pick a registry.
                    if (Session["Regid"] != null)
                        BindGridRegProperties("PropertyID");
                    else
                    {
                        //bind the unsorted dataset     
                        BindGridRegProperties();
                    } 
                    // With no saved selection every registry except the local federation type is
                    // ticked and stored; otherwise the saved selection is re-ticked in both grids.
                    if (Session["selectedRegistries"] == null)
                        CheckAllRegistriesAndProperties();
                    else
                        CheckRegistriesFromSession();
                }
            }
            catch (Exception ee)
            {
                // Any failure during set-up is written to the trace, and the user sees only a
                // generic message.
                System.Diagnostics.Trace.TraceError(ee.ToString());
                Response.Write("An error occurred while loading the page.");
            }
		}


        /// <summary>
        /// The button text becomes "Hide", so the next BtnHideOrShowHistory_Click, which branches
        /// on that text, switches the history off again.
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
        /// Mirror of RequestHistoryEnabled; the "Show" text is what BtnHideOrShowHistory_Click
        /// tests to turn the history back on.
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
        /// Looks up, through DBSelect on the "useradmin" source, the IDs of users linked to the
        /// given manager key, then resolves each ID to a MembershipUser with Membership.GetUser.
        /// The collection fills the owner drop-down.
        /// </summary>
        protected System.Web.Security.MembershipUserCollection GetUsersForProjectManager(object projectManagerID)
        {
            DBSelect dbSelect = new DBSelect("useradmin");
            List<object> userList = dbSelect.GetUsersLinkedToProjectManager(projectManagerID);
            MembershipUserCollection users = new MembershipUserCollection();
            MembershipUser curUser;
            foreach (object userID in userList)
            {
                curUser = Membership.GetUser(userID);
                users.Add(curUser);
            }
            return users;
        }
		
		/// <summary>
		/// Restores each filter control from its session key, or from a default when the key is
		/// missing. Items are appended rather than replaced, so running this twice against the same
		/// controls would list every choice twice; Page_Load calls it only on first load.
		/// </summary>
		private void InitListBoxes()
        {
            if (Session["selectedRequestHistory"] == null)
                RequestHistoryDisabled();
            else
            {
                // Any value other than "Enabled" or "Disabled" leaves the history controls as the
                // markup defines them.
                if (Session["selectedRequestHistory"].ToString().Equals("Enabled"))
                    RequestHistoryEnabled();
                else if (Session["selectedRequestHistory"].ToString().Equals("Disabled"))
                    RequestHistoryDisabled();
            }
            //------------------------date and owner--------------------------------
            string dateString = DateTime.Today.ToShortDateString();
            // A date kept in session overrides the today default that Page_Load set just before.
            if (Session["selectedRequestDate"] == null)
                Date.Text = dateString;
            else
                Date.Text = Convert.ToDateTime(Session["selectedRequestDate"]).ToShortDateString();
            if (Session["selectedProvider"] != null)
                Provider.Text = Session["selectedProvider"].ToString();


            // These texts double as values; a session value must match one of them exactly,
            // because setting DropDownList.SelectedValue to a value not in the list throws
            // ArgumentOutOfRangeException, which ends up in Page_Load's catch.
            DDLDateFilter.Items.Add("All");
            DDLDateFilter.Items.Add("Today");
            DDLDateFilter.Items.Add("Last 7 days");
            DDLDateFilter.Items.Add("Last Month");
            DDLDateFilter.Items.Add("Last Year");

            // The default "All" is written back to session so later requests see an explicit
            // choice.
            if (Session["selectedDateRange"] == null)
            {
                DDLDateFilter.SelectedValue = "All";
                Session["selectedDateRange"] = DDLDateFilter.SelectedValue;
            }
            else
                DDLDateFilter.SelectedValue = Session["selectedDateRange"].ToString();

            // store all user names in a list  
            // set the default owner = current user
            DDLOwner.Items.Add(HttpContext.Current.User.Identity.Name);
            // The current user is always the first owner. A project manager also gets the linked
            // users, and an administrator gets every user minus themself, so their own name is not
            // listed twice. A user in both roles takes the project manager branch.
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
                foreach (MembershipUser user in users)
                    DDLOwner.Items.Add(user.UserName.ToString());
            }

            // A saved owner, for example one loaded from a query file, must be one of the names
            // added above, or the SelectedValue setter throws.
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

            //------------------------term expansion string----------------
            ExpansionType.Items.Add("Similar Terms (Synonym)");
            ExpansionType.Items.Add("Generic Terms (Hypernym)");
            ExpansionType.Items.Add("Terms in definition");
            // With no saved choice all three expansion kinds are selected. Otherwise only the
            // saved kinds are, using positions 0, 1 and 2, which follow the order of the Add calls
            // above; reordering those calls requires changing these indexes.
            if (Session["selectedTermExpansion"] == null)
            {
                foreach (ListItem item in ExpansionType.Items)
                    item.Selected = true;
            }
            else
            {
                // The cast expects a List of ClassComponents.ExpansionType, which is what
                // GetQueryFromXml stores under this key.
                List<ClassComponents.ExpansionType> tempList = (List<ClassComponents.ExpansionType>)Session["selectedTermExpansion"];
                for (int i = 0; i < (tempList.Count); i++)
                {
                    ClassComponents.ExpansionType s = tempList[i];
                    if (s.Equals(ClassComponents.ExpansionType.synonym))
                        ExpansionType.Items[0].Selected = true;
                    if (s.Equals(ClassComponents.ExpansionType.hypernym))
                        ExpansionType.Items[1].Selected = true;
                    if (s.Equals(ClassComponents.ExpansionType.definition))
                        ExpansionType.Items[2].Selected = true;
                }
            }

            //--------------------------PartOfSpeech----------------
            PosSelection.Items.Add("Noun");
            PosSelection.Items.Add("Verb");
            PosSelection.Items.Add("Adverb");
            PosSelection.Items.Add("Adjective");
            // Same pattern as the expansion list: all parts of speech are selected by default.
            // Saved values map to positions 0 to 3, which are Noun, Verb, Adverb and Adjective in
            // the order added above.
            if (Session["selectedPartOfSpeech"] == null)
            {
                foreach (ListItem item in PosSelection.Items)
                    item.Selected = true;
            }
            else
            {
                List<PartOfSpeechType> tempList = (List<PartOfSpeechType>)Session["selectedPartOfSpeech"];
                for (int i = 0; i < (tempList.Count); i++)
                {
                    if ((tempList[i]).Equals(PartOfSpeechType.noun))
                        PosSelection.Items[0].Selected = true;
                    if ((tempList[i]).Equals(PartOfSpeechType.verb))
                        PosSelection.Items[1].Selected = true;
                    if ((tempList[i]).Equals(PartOfSpeechType.adverb))
                        PosSelection.Items[2].Selected = true;
                    if ((tempList[i]).Equals(PartOfSpeechType.adjective))
                        PosSelection.Items[3].Selected = true;
                }
            }

            // The six allowed result limits; a saved limit must equal one of these strings or
            // setting SelectedValue throws.
            MaxResults.Items.Add("5");
            MaxResults.Items.Add("10");
            MaxResults.Items.Add("20");
            MaxResults.Items.Add("30");
            MaxResults.Items.Add("50");
            MaxResults.Items.Add("100");

            // 20 is the default limit when no choice was saved, and it is the value later passed
            // to the matchers and to FilterResults.
            if (Session["selectedMaxResults"] == null)
                MaxResults.SelectedValue = "20";
            else
                MaxResults.SelectedValue = Session["selectedMaxResults"].ToString();

            // A stored range of query IDs forces decomposition on. Otherwise the saved flag is
            // used, and Convert.ToBoolean on a missing (null) session value gives false, so the
            // box starts unchecked.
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

		// get the ID of the currently selected domain
		private int GetCurrentDomainID()
		{
			// When no domain name is in session, the database lookup is still made, with an empty
			// name.
			DBSelect dbSelect = new DBSelect();
			string currentDomainName = "";
			if (Session["DomainName"] != null)
				currentDomainName = Session["DomainName"].ToString();
			int currentDomainID = dbSelect.GetDomainID(currentDomainName);

			return currentDomainID;
		}

		// get the ID of the currently selected system
		private int GetCurrentSystemID()
		{
			DBSelect dbSelect = new DBSelect();
			// Same lookup pattern as GetCurrentDomainID, using Session["SystemName"].
			string currentSystemName = "";
			if (Session["SystemName"] != null)
				currentSystemName = Session["SystemName"].ToString();
			int currentSystemID = dbSelect.GetSystemID(currentSystemName);

			return currentSystemID;
		}

		// get the ID of the currently selected use case
		private int GetCurrentUseCaseID()
        {
            // Returns 0 when no use case is selected.
            int currentUseCaseID = 0;
            if (Session["SelectedUCID"] != null)
                currentUseCaseID = Convert.ToInt32(Session["SelectedUCID"]);

			return currentUseCaseID;
		}

        //get the name of the currently selected usecase
        private string GetCurrentUseCaseName()
        {
            // The database is queried only when a use case ID is in session; otherwise the label
            // stays empty.
            string currentUseCaseName = "";
            if (Session["SelectedUCID"] != null)
            {
                DBSelect dbSelect = new DBSelect();
                currentUseCaseName = dbSelect.GetUseCaseName(Convert.ToInt32(Session["SelectedUCID"]));
            }
            return currentUseCaseName;
        }

		// Determine the type of service component: ActionComp or PatternComp
		private string DetermineComponentType()
		{
            // Returns the raw session text, or an empty string when missing. Only the value
            // "ActionComp" makes SaveQueryToXml or SaveServiceRequestToXml do any work.
            string componentType = string.Empty;
            if (Session["ServiceRequestType"] != null)
                componentType = Session["ServiceRequestType"].ToString();   

			return componentType;
		}

        /// <summary>
        /// Returns the internal registry type in every case. The type actually used for matching is
        /// chosen separately in SaveQueryToXml from the registries the user ticked.
        /// </summary>
        private RegistryType DetermineRegistryType()
        {
            RegistryType registryType = ClassComponents.RegistryType.SeCSEInternal;
  
            return registryType;
        }


		// Determine the details of the selected POS
		private List<PartOfSpeechType> DeterminePartOfSpeechTypes()
		{
			// Items were added by text, so each Value equals the label shown. The comparisons here
			// must use exactly the strings InitListBoxes adds; an unknown label is silently
			// skipped.
			List<PartOfSpeechType> posTypes = new List<PartOfSpeechType>();
			foreach (ListItem myListItem in PosSelection.Items)
			{
				if (myListItem.Selected)
				{
					if (myListItem.Value == "Noun")
						posTypes.Add(PartOfSpeechType.noun);
					if (myListItem.Value == "Verb")
						posTypes.Add(PartOfSpeechType.verb);
					if (myListItem.Value == "Adjective")
						posTypes.Add(PartOfSpeechType.adjective);
					if (myListItem.Value == "Adverb")
						posTypes.Add(PartOfSpeechType.adverb);
				}
			}

			return posTypes;
		}

        private List<ClassComponents.ExpansionType> DetermineExpansionTypes()
		{
			// Same label-to-enum mapping as DeterminePartOfSpeechTypes; an empty selection gives
			// an empty list, not null.
			List<ClassComponents.ExpansionType> expansionTypes = new List<ClassComponents.ExpansionType>();
			foreach (ListItem myListItem in ExpansionType.Items)
			{
				if (myListItem.Selected)
				{
					if (myListItem.Value == "Similar Terms (Synonym)")
						expansionTypes.Add(ClassComponents.ExpansionType.synonym);
                    if (myListItem.Value == "Generic Terms (Hypernym)")
						expansionTypes.Add(ClassComponents.ExpansionType.hypernym);
					if (myListItem.Value == "Terms in definition")
						expansionTypes.Add(ClassComponents.ExpansionType.definition);
				}
			}

			return expansionTypes;
		}


		/// <summary>
		/// Maps a label to a short code, for example "Adverb" to "adv" and "Adjective" to "adj";
		/// any other input gives an empty string.
		/// </summary>
		private string DeterminePosSelection(string inputPos)
		{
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

		/// <summary>
		/// Maps "Gloss/Definition" to "OVERVIEW" and "Hypernym" to "HYPERPTR"; every other input
		/// gives an empty string.
		/// </summary>
		private string DetermineExpansionType(string inputType)
		{
			string type = "";
			if (inputType == "Gloss/Definition")
				type = "OVERVIEW";
			if (inputType == "Hypernym")
				type = "HYPERPTR";
			
			return type;
		}

		/// <summary>
		/// Reads the action components of the current service request file, appends one ActionComp
		/// holding the Other text, and writes the list to fileRef. Nothing is written when the
		/// request type is not "ActionComp" or the Other box is empty.
		/// Session["CurrentServiceRequestID"] must be set, or building the file name throws.
		/// </summary>
		private void SaveServiceRequestToXml(int serviceRequestID, string fileRef)
        {   
            string fileFolder = "";
            // Requests with selected patterns are read from the revised folder, all others from
            // the plain one; SaveQueryToXml makes the same choice.
            if (Session["SelectedPatterns"] != null)
                fileFolder = "RevisedServiceRequest";
            else
                fileFolder = "ServiceRequest";

            string componentType = DetermineComponentType();
            if (componentType == "ActionComp")
            {
                ReadServiceRequest readService = new ReadServiceRequest("ServiceRequest_" + Session["CurrentServiceRequestID"].ToString() + ".xml", fileFolder);
                ArrayList originalActionCompList = readService.GetActionCompFromXML();

                if (Other.Text != "")
                {
                    ActionComp tempOther = new ActionComp();
                    tempOther.Other = Other.Text;
                    originalActionCompList.Add(tempOther);

                    WriteServiceRequest writeService = new WriteServiceRequest(fileRef, originalActionCompList, "ActionComp");
                    writeService.UpdateActionCompInXml(serviceRequestID);
                }
            }
		}


        /// <summary>
        /// Copies a saved query's settings into the session keys that InitListBoxes and
        /// CheckRegistriesFromSession read. The saved registries replace the session selection only
        /// when the file lists at least one; the other keys are overwritten every time. The local
        /// SortedList here hides the field of the same name.
        /// </summary>
        private void GetQueryFromXml(string fileRef)
        {
            ReadQuery readQuery = new ReadQuery(fileRef);
            SortedList selectedRegistriesTemp = readQuery.GetRegistriesFromXML();
            if (selectedRegistriesTemp.Count > 0)
                Session["selectedRegistries"] = selectedRegistriesTemp;

            List<PartOfSpeechType> posList = readQuery.GetPartOfSpeechFromXML();
            Session["selectedPartOfSpeech"] = posList;
            List<ClassComponents.ExpansionType> expansionList = readQuery.GetTermExpansionFromXML();
            Session["selectedTermExpansion"] = expansionList;
            Session["selectedMaxResults"] = readQuery.GetMaxResultsFromXML();
            Session["selectedOwner"] = readQuery.GetOwnerFromXML();
            Session["selectedProvider"] = readQuery.GetProviderFromXML();

        }

        /// <summary>
        /// Builds the query for the current service request and runs matching. Action components
        /// are read from the request file, expanded with the selected parts of speech and expansion
        /// kinds, and written as "Query_" + fileRef. Matching then runs either locally through
        /// ExecuteXQuery and ExecuteVSM or through the bridge service. Results go to files named
        /// "MatchedServices_" + fileRef. Non-action request types produce no file.
        /// </summary>
        private void SaveQueryToXml(int queryID, string fileRef)
        {   
            int serviceRequestID = 0;
            if (Session["CurrentServiceRequestID"] != null)
                serviceRequestID = Convert.ToInt32(Session["CurrentServiceRequestID"]);

            //extract lists
            StoreAttributeSelection storeAttriSelectionList = new StoreAttributeSelection(serviceRequestID, Session["SelectedPatterns"], DetermineRegistryType(), GetCurrentDomainID(), GetCurrentSystemID(), 0, DeterminePartOfSpeechTypes(), DetermineExpansionTypes());

            // The folder rule matches SaveServiceRequestToXml: revised requests when patterns are
            // selected in session.
            string fileFolder = "";
            if (Session["SelectedPatterns"] != null)
                fileFolder = "RevisedServiceRequest";
            else
                fileFolder = "ServiceRequest";

            string componentType = DetermineComponentType();
            if (componentType == "ActionComp")  //a service represents an action request
            {
                // The attribute store built above carries the selected parts of speech and
                // expansion kinds; StoreSelectedActionTLAttributes applies them to every action
                // component read from the request.
                ReadServiceRequest readService = new ReadServiceRequest("ServiceRequest_" + Session["CurrentServiceRequestID"].ToString() + ".xml", fileFolder);
                ArrayList allActionCompList = readService.GetActionCompFromXML();
                ArrayList allActionTLA = storeAttriSelectionList.StoreSelectedActionTLAttributes(allActionCompList);

                // The query file must be written before either branch below, since both read it
                // back from the "Query" folder under the XmlFilePath setting.
                WriteQuery temp = new WriteQuery("Query_" + fileRef, allActionTLA, componentType, Convert.ToInt32(MaxResults.SelectedValue), DeterminePartOfSpeechTypes(), DetermineExpansionTypes(), Provider.Text, TransformSessionRegistryToRegistiesCompList(),Owner.Text);
                temp.WriteActionCompToXml(queryID, 3);   //only extract verb+object -----------FOR XQUERY MATCHING/DEVELOPMENT STAGE

                //=============================XQUERY============================
                #region XQUERY
                bool local = false;
                bool remote = false;
                List<RegistryComp> regList = TransformSessionRegistryToRegistiesCompList();
                if (regList.Count == 1)
                {
                    foreach (RegistryComp reg in regList)
                    {
                        if (reg.RegistryType.Equals("SeCSE federations (local)"))
                            local = true;
                        else if (reg.RegistryType.Equals("SeCSE federations"))
                            remote = true;
                    }
                }
                if (local || remote)
                {
                    RegistryType tempregType;
                    if (local)
                        tempregType = RegistryType.SeCSELocalFederation;
                    else
                        tempregType = RegistryType.SeCSEInternal;

                    //if federations are selected we need to get the xml query
                    XMLProc.ESDQuerySerialized.Query myQueryCarrier = XMLProc.ObjectXMLSerializer<XMLProc.ESDQuerySerialized.Query>.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + @"Query\" + "Query_"+fileRef);
                    // Only the first sub-query is read, and every item in it is cast to
                    // ActionComponent, so an item of another type throws InvalidCastException.
                    XMLProc.ESDQuerySerialized.QuerySubQuery myTempQueryCarrier = myQueryCarrier.SubQuery[0];
                    ComponentCreation componentCreation = new ComponentCreation();
                    ArrayList actionComp = new ArrayList();
                    for (int j = 0; j < myTempQueryCarrier.Items.Count; j++ )
                    {
                        XMLProc.ESDQuerySerialized.ActionComponent tempActionCompSR = (XMLProc.ESDQuerySerialized.ActionComponent)myTempQueryCarrier.Items[j];
                        ActionTermListComp tempActionCompClass = (ActionTermListComp)componentCreation.CreateESDQueryComponent(tempActionCompSR, componentType);
                        actionComp.Add(tempActionCompClass);
                    }

                    //Execute the NEW XQUERY FOR SOAP
                    ExecuteXQuery("MatchedServices_" + fileRef, allActionTLA, componentType, null, null, tempregType);

                    //Execute VSM for SOAP directly
                    ExecuteVSM("MatchedServices_" + fileRef, null, allActionTLA, componentType, null, null, tempregType);

                }
                else  //Execute the NEW ESD Bridge
                {
                    //Get ESD XML Query Documnet
                    string filePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath") + @"Query\" + "Query_" + fileRef;

                    // The whole query document is read as text, because the bridge service takes
                    // the XML as one string.
                    FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    StreamReader sr = new StreamReader(fs);
                    string query = sr.ReadToEnd();
                    sr.Close();
                    fs.Close();

                    // The service answer is stored verbatim under MatchedServices\Detailed.
                    // Encoding.ASCII replaces any non-ASCII character with '?', and
                    // FileMode.Create overwrites an earlier file with the same name.
                    ESDUSQLBridgeService esdUSQLBridge = new ESDUSQLBridgeService();

                    // Use the ESD-USQL-Bridge Web Service
                    string serviceResult = esdUSQLBridge.executeQuery(query);

                    //From the XML write a document
                    string detailedResultsFilePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Detailed\" + "MatchedServices_" + fileRef;

                    FileStream fileStream = new FileStream(detailedResultsFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.ASCII);
                    streamWriter.Write(serviceResult);
                    streamWriter.Flush();

                    streamWriter.Close();
                    fileStream.Close();

                    //NEW: USE THE ALREADY PRE_EXISTING CODE FOR THE VSM.
                    // reads the detailed results file.
                    // it just writes only three things down.
                    // Overall Score, RegistryId and SECSE request
                    // it also orders by highest overall score
                    
                    WriteMatchedServices writeMatchedService = new WriteMatchedServices("MatchedServices_" + fileRef);
                    // The three calls run in this order on the "Basic" version; FilterResults
                    // receives the chosen limit, for example 20 when the default is kept.
                    writeMatchedService.WriteDifferentVersionMatchedServicesToXml("Basic");
                    
                    writeMatchedService.TransformXmlToSortedXml("Basic");
                    writeMatchedService.FilterResults(Convert.ToInt16(MaxResults.SelectedValue), "Basic");
                }
                #endregion
            }
        }


        /// <summary>
        /// Dispatches on registry type. The taxonomy server uses the pattern executor and the local
        /// federation uses the service executor's local method; both connect to the database before
        /// executing and disconnect afterwards. The internal registry type runs the service
        /// executor without an explicit connect, and any other type does nothing.
        /// </summary>
        private void ExecuteXQuery(string fileRef, object requestComponent, string componentType, ArrayList functReqsList, ArrayList nonFunctReqsList, RegistryType registryType)
        {
            if (registryType.Equals(RegistryType.TaxonomyServer))
            {
                ExecuteXQuery_PC executePattern = new ExecuteXQuery_PC(fileRef, requestComponent, componentType);
                executePattern.DBConnect();
                executePattern.XQueryExecution(functReqsList, nonFunctReqsList);
                executePattern.DBDisconnect();
            }
            else if (registryType.Equals(RegistryType.SeCSELocalFederation))
            {
                ExecuteXQuery_SR executeService = new ExecuteXQuery_SR(fileRef, requestComponent, componentType, registryType);
                executeService.DBConnect();
                executeService.XQueryExecution_Local(functReqsList, nonFunctReqsList);
                executeService.DBDisconnect();
            }
            else if (registryType.Equals(RegistryType.SeCSEInternal))
            {
                ExecuteXQuery_SR executeService = new ExecuteXQuery_SR(fileRef, requestComponent, componentType, registryType);
                executeService.XQueryExecution(functReqsList, nonFunctReqsList);
            }
        }


        /// <summary>
        /// Pattern matching gets the requirement lists, while service matching gets the result
        /// limit from MaxResults and runs with false, unlike the overload below, which passes true.
        /// Registry types other than the three named ones do nothing.
        /// </summary>
        private void ExecuteVSM(string fileRef, string partFileRef, object requestComponent, string componentType, ArrayList functReqsList, ArrayList nonFunctReqsList, RegistryType registryType)
        {
            if (registryType.Equals(RegistryType.TaxonomyServer))
            {
                VSM_PC vsm = new VSM_PC(fileRef, partFileRef, requestComponent, componentType);
                vsm.MatchActionCompToPatterns(functReqsList, nonFunctReqsList);
            }
            else if (registryType.Equals(RegistryType.SeCSEInternal) || registryType.Equals(RegistryType.SeCSELocalFederation))
            {
                VSM_SR vsm = new VSM_SR(fileRef, requestComponent, componentType, Convert.ToInt32(MaxResults.SelectedValue));
                vsm.MatchActionCompToServices(false);
            }
        }

        /// <summary>
        /// Multi-query variant: stores the service matcher in the vsm field, appends its service
        /// descriptions to serviceDescriptionsSet and returns its initial overall scores. It
        /// returns null for the taxonomy server and for any other type.
        /// </summary>
        private LookupCollection ExecuteVSM(string fileRef, string partFileRef, object requestComponent, string componentType, ArrayList functReqsList, ArrayList nonFunctReqsList, RegistryType registryType, bool multipleQueries)
        {
            if (registryType.Equals(RegistryType.TaxonomyServer))
            {
                VSM_PC vsm = new VSM_PC(fileRef, partFileRef, requestComponent, componentType);
                vsm.MatchActionCompToPatterns(functReqsList, nonFunctReqsList);
            }
            else if (registryType.Equals(RegistryType.SeCSEInternal) || registryType.Equals(RegistryType.SeCSELocalFederation))
            {
                vsm = new VSM_SR(fileRef, requestComponent, componentType, Convert.ToInt32(MaxResults.SelectedValue));
                vsm.MatchActionCompToServices(true);
                serviceDescriptionsSet.Add(vsm.serviceDescriptions);
                LookupCollection temp = vsm.overallScoreValuesInitial;
                return temp;
            }
            return null;
        }


        //----------------------Registry-------------------------------------
        //bind the registry data to grid view 1
        public void BindGridRegistries()
        {
            // Column positions follow what the handlers read: cell 0 is the registry ID, 1 the
            // type, 2 the name, and cell 6 holds CheckBox1.
            DBSelect dbSelect = new DBSelect();
            DataSet ds = dbSelect.GetAllRegistriesDS();

            //if no registries exist, create empty column header 'all registries'
            if (ds.Tables[0].Rows.Count == 0)
            {
                // With no registries, one blank row is added so the grid still renders. Every
                // column except 1 is hidden, and column 1's header carries the "no registries"
                // message; row selection is turned off so the blank row cannot be picked.
                for (int i = 0; i < 1; i++)
                {
                    DataRow dr = ds.Tables[0].NewRow();
                    ds.Tables[0].Rows.Add(dr);
                }
                PrettyDataGrid1.Columns[0].Visible = false;
                PrettyDataGrid1.Columns[2].Visible = false;
                PrettyDataGrid1.Columns[3].Visible = false;
                PrettyDataGrid1.Columns[5].Visible = false;
                PrettyDataGrid1.Columns[6].Visible = false;
                PrettyDataGrid1.RowSelectionEnabled = false;
                PrettyDataGrid1.Columns[1].Visible = true;
                PrettyDataGrid1.Columns[1].HeaderText = "Currently no registries stored.";
                PrettyDataGrid1.DataSource = ds;
                PrettyDataGrid1.DataBind();
            }
            else
            {                
                // Real data is bound with the table renamed "registry" and with column generation
                // off, so only the columns declared on the grid appear.
                ds.Tables[0].TableName = "registry";

                PrettyDataGrid1.AutoGenerateColumns = false;
                PrettyDataGrid1.DataSource = ds;
                PrettyDataGrid1.DataBind();
            }
        }


        //--------------------------------------------------------------------------
        //bind the properties to the relevant registry, if none then show 'properties stored'
        //bind the registry data to grid view2
        private void BindGridRegProperties()
        {            
            // Loads the property set for ID 0. An empty or null result shows a prompt row instead,
            // with columns 0, 2 and 4 hidden and row selection off.
            try
            {
                DBSelect dbSelect = new DBSelect();
                DataSet ds = dbSelect.GetRegPropertiesDS(0); 

                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    if (ds == null)
                    {
                        ds = new DataSet();
                        ds.Tables.Add();
                    }
                    // A table created by ds.Tables.Add() has no columns, so the placeholder row is
                    // added only when the returned table has some.
                    for (int i = 0; i < 1 && ds.Tables[0].Columns.Count > 0; i++)
                    {
                        DataRow dr = ds.Tables[0].NewRow();
                        ds.Tables[0].Rows.Add(dr);
                    }
                    PrettyDataGrid2.Columns[0].Visible = false;
                    PrettyDataGrid2.Columns[2].Visible = false;
                    PrettyDataGrid2.Columns[4].Visible = false;
                    PrettyDataGrid2.RowSelectionEnabled = false;
                    PrettyDataGrid2.Columns[1].HeaderText = "Please select an registry to view related requirements!";
                    PrettyDataGrid2.DataSource = ds;
                    PrettyDataGrid2.DataBind();
                }
                else
                {
                    PrettyDataGrid2.AutoGenerateColumns = false;
                    PrettyDataGrid2.DataSource = ds;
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
        /// Binds the properties of the registry in Session["Regid"], or falls back to the prompt
        /// version when none is set. The strSort argument is not read inside.
        /// </summary>
        private void BindGridRegProperties(string strSort)
        {
            DBSelect dbSelect = new DBSelect();
            if (Session["Regid"] != null)
            {

                DataSet ds = dbSelect.GetRegPropertiesDS(Convert.ToInt32(Session["Regid"]));

                // A null dataset gets an empty table and a "no properties" header; a non-null but
                // empty one takes the other branch and shows an empty grid.
                if (ds == null)
                {
                    ds = new DataSet();
                    ds.Tables.Add();
                    PrettyDataGrid2.Columns[0].Visible = false;
                    PrettyDataGrid2.Columns[2].Visible = false;
                    PrettyDataGrid2.Columns[4].Visible = false;
                    PrettyDataGrid2.RowSelectionEnabled = false;
                    PrettyDataGrid2.Columns[1].HeaderText = "Currently no properties for this registry type.";
                    PrettyDataGrid2.DataSource = ds;
                    PrettyDataGrid2.DataBind();
                }
                else
                {
                    // Restores the header and the columns that the prompt version hides; column 0,
                    // the property ID, is hidden again after binding.
                    PrettyDataGrid2.Columns[1].HeaderText = "Property";
                    PrettyDataGrid2.Columns[1].Visible = true;
                    PrettyDataGrid2.Columns[2].Visible = true;
                    PrettyDataGrid2.Columns[4].Visible = true;
                    PrettyDataGrid2.AutoGenerateColumns = false;
                    PrettyDataGrid2.DataSource = ds;
                    PrettyDataGrid2.DataBind();
                    PrettyDataGrid2.Columns[0].Visible = false;
                }
            }
            else if (Session["Regid"] == null)
            {
                BindGridRegProperties();
            }
        }

        //need it to bind buttons server side
        public void PrettyDataGrid1_SelectItem(object source, DataGridCommandEventArgs e)
        {
            // Errors here go to ErrorPage.aspx with the exception text in Session["ErrorMsg"],
            // unlike the checkbox handlers, which only write a message.
            try
            {
                SelectedRegistryItem(e, PrettyDataGrid1, PrettyDataGrid2);

                // The row's position in the data source becomes the grid's selected index, so the
                // chosen registry stays highlighted.
                int selSortedIndex = e.Item.DataSetIndex;
                PrettyDataGrid1.SelectedIndex = selSortedIndex;
            }
            catch (Exception ee)
            {
                Session["ErrorMsg"] = ee.ToString();
                Response.Redirect("ErrorPage.aspx");
            }
        }

        //when a registry item is selected set session and bind the relevant properties to the properties grid
        private void SelectedRegistryItem(DataGridCommandEventArgs e, PrettyDataGrid dataGridReg, PrettyDataGrid dataGridProp)
        {
            //get the ID stored as the data key of the row
            int regID = Convert.ToInt32(dataGridReg.DataKeys[e.Item.ItemIndex]);

            // curRegID and curCheckBoxReg are what Check_Clicked_Property later uses to find the
            // registry whose properties are being ticked.
            int tempRegID = Convert.ToInt32(e.Item.Cells[0].Text);
            Session["curRegID"] = tempRegID;

            // Records whether this registry was ticked when its row was selected; property edits
            // are accepted only in that case.
            bool curCheckBoxReg = ((CheckBox)e.Item.Cells[6].FindControl("CheckBox1")).Checked;
            Session["curCheckBoxReg"] = curCheckBoxReg;

            //store the reg ID in the session for use in the binding of reg properties grid
            Session["Regid"] = regID;

            if (Session["Regid"] != null)
            {
                BindGridRegProperties("PropertyID");
                // For an unticked registry, every property checkbox is cleared and disabled so no
                // property can be chosen for it. For a ticked one, they are enabled again.
                if (!curCheckBoxReg)
                {
                    foreach (DataGridItem temp in dataGridProp.Items)
                    {
                        ((CheckBox)temp.Cells[4].FindControl("cbSelectDelete")).Checked = false;
                        ((CheckBox)temp.Cells[4].FindControl("cbSelectDelete")).Enabled = false;
                    }
                }
                else
                {
                    foreach (DataGridItem temp in dataGridProp.Items)
                    {
                        ((CheckBox)temp.Cells[4].FindControl("cbSelectDelete")).Enabled = true;
                    }
                }
            }
            // Properties saved earlier for this registry are re-ticked after the rebind, which
            // cleared them.
            if (Session["selectedRegistries"] != null)
            {
                selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];
                if (selectedRegistriesTemp.ContainsKey(tempRegID))
                    CheckSelectedRegProperties(selectedRegistriesTemp, tempRegID, dataGridProp);
            }
        }

        //CHECK CLICKED REGISTRY

        public void Check_Clicked_Registry(Object sender, EventArgs e)
        {
            try
            {
                // Rebinding first refreshes the property grid for Session["Regid"] before its rows
                // are read below; the string argument is not read.
                BindGridRegProperties("");

                CheckBox chk = (CheckBox)sender;
                // The checkbox's naming container is the grid row it sits in, which gives access
                // to that row's cells.
                DataGridItem itm = (DataGridItem)chk.NamingContainer;
                bool isChked = ((CheckBox)itm.Cells[6].FindControl("CheckBox1")).Checked;

                //pass the id of the selected reg to the registrycomp
                int regID = Convert.ToInt32(itm.Cells[0].Text);
                string regType = itm.Cells[1].Text;
                string regName = itm.Cells[2].Text;

                //initialise the session
                SortedList selectedRegistriesTemp = new SortedList();
                // Starting from the session list keeps the other registries already chosen.
                if (Session["selectedRegistries"] != null)
                    selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];

                //if check clicked
                if (isChked)   //add the properties and reg
                {
                    //store information then pass to registry component
                    RegistryComp registry = new RegistryComp();
                    registry.RegistryID = regID;
                    registry.RegistryType = regType;
                    registry.RegistryName = regName;
                    registry.Properties = new List<RegistryPropertyComp>();
                    // Choosing the local federation hides and disables the checkbox of every
                    // registry of another type and disables the property grid. The list is rebuilt
                    // inside the row loop, so afterwards the session holds only this registry; if
                    // the grid has no rows the session is left as it was.
                    if (regType.Equals("SeCSE federations (local)"))
                    {
                        foreach (DataGridItem i in PrettyDataGrid1.Items)
                        {
                            if (!i.Cells[1].Text.Equals(regType))
                            {
                                ((CheckBox)i.Cells[6].FindControl("CheckBox1")).Checked = false;
                                ((CheckBox)i.Cells[6].FindControl("CheckBox1")).Enabled = false;
                                ((CheckBox)i.Cells[6].FindControl("CheckBox1")).Visible = false;
                            }
                            PrettyDataGrid2.Enabled = false;
                            selectedRegistriesTemp.Clear();
                            selectedRegistriesTemp.Remove(regID);
                            selectedRegistriesTemp.Add(regID, registry);
                            Session["selectedRegistries"] = selectedRegistriesTemp;
                        }
                    }
                    else
                    {
                        // Removing first avoids the ArgumentException that SortedList.Add throws
                        // for a key already present.
                        selectedRegistriesTemp.Remove(regID);
                        // When the grid shows another registry, this registry's properties are
                        // loaded from the database instead.
                        if (Session["Regid"] == null || Convert.ToInt32(Session["Regid"]) != regID)
                            registry.Properties = new DBSelect().GetRegProperties(regID);
                        else
                        //loop through each item in the properties grid view
                        foreach (DataGridItem myItem in PrettyDataGrid2.Items)
                        {
                            // When the grid shows this registry, every property row is enabled,
                            // added to the registry and ticked, so ticking a registry selects all
                            // of its listed properties.
                            RegistryPropertyComp prop = new RegistryPropertyComp();
                            ((CheckBox)myItem.Cells[4].FindControl("cbSelectDelete")).Enabled = true;
                            int propID = Convert.ToInt32(PrettyDataGrid2.DataKeys[myItem.ItemIndex]);
                            string propName = myItem.Cells[1].Text;
                            string propValue = myItem.Cells[2].Text;
                            prop.PropertyID = propID;
                            prop.PropertyName = propName;
                            prop.PropertyValue = propValue;
                            registry.Properties.Add(prop);
                            CheckRegProperty(prop, PrettyDataGrid2);
                        }
                        //store in session
                        selectedRegistriesTemp.Add(regID, registry);
                        Session["selectedRegistries"] = selectedRegistriesTemp;
                    }
                }
                else
                {
                    // Unticking drops the registry from the session list. For the local
                    // federation, all registry checkboxes become usable again; in every case the
                    // property grid is re-enabled and rebound.
                    selectedRegistriesTemp.Remove(regID);
                    Session["selectedRegistries"] = selectedRegistriesTemp;
                    if (regType.Equals("SeCSE federations (local)"))
                    {
                        foreach (DataGridItem i in PrettyDataGrid1.Items)
                        {
                            ((CheckBox)i.Cells[6].FindControl("CheckBox1")).Enabled = true;
                            ((CheckBox)i.Cells[6].FindControl("CheckBox1")).Visible = true;
                        }
                    }
                    PrettyDataGrid2.Enabled = true;
                    if (Session["Regid"] != null)
                        BindGridRegProperties("PropertyID");
                    else
                    {
                        BindGridRegProperties();
                    }
                }
            }
            catch (Exception ee)
            {
                System.Diagnostics.Trace.TraceError(ee.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        //CHECK CLICKED PROPERTY
        //if check/unchecked then add/remove from reg prop comp list
        public void Check_Clicked_Property(Object sender, EventArgs e)
        {
            try
            {
                // If no selection is in session, the field keeps its empty initial list, the
                // registry lookup below yields null, and the edit fails into the catch block.
                if (Session["selectedRegistries"] != null)
                    selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];

                //get the id
                CheckBox chk = (CheckBox)sender;
                DataGridItem itm = (DataGridItem)chk.NamingContainer;

                //check to see if the checkbox has been checked
                bool isChked = ((CheckBox)itm.Cells[4].FindControl("cbSelectDelete")).Checked;

                //get the data now
                int propID = Convert.ToInt32(PrettyDataGrid2.DataKeys[itm.ItemIndex]);

                Session["propID"] = propID;  //this is required because the delegate cant pass propId

                string propName = itm.Cells[1].Text;
                string propValue = itm.Cells[2].Text;

                // The cast throws when no registry row has been selected yet, since curCheckBoxReg
                // is set only by SelectedRegistryItem; the catch then prints the generic message.
                bool regIsChk = (bool)Session["curCheckBoxReg"];

                // Property ticks change the stored selection only when the registry last selected
                // in grid 1 was ticked at that moment; otherwise the click is ignored.
                if (regIsChk)
                {
                    int curRegID = Convert.ToInt32(Session["curRegID"]);
                    RegistryComp reg = (RegistryComp)selectedRegistriesTemp[curRegID];

                    //if check clicked
                    if (isChked)   //add the prop to the reg prop collection. if it doesnt already exist
                    {
                        // The duplicate test relies on List.Contains, which uses
                        // RegistryPropertyComp's equality for the freshly built object.
                        if (reg.Properties != null)
                        {
                            RegistryPropertyComp prop = new RegistryPropertyComp();
                            prop.PropertyID = propID;
                            prop.PropertyName = propName;
                            prop.PropertyValue = propValue;

                            //--add the prop only if it doesnt already exist
                            if (!reg.Properties.Contains(prop))
                                reg.Properties.Add(prop);
                        }
                    }
                    else			//remove
                    {
                        // FindIndex uses IsSameAsPropertyInSession, which compares with the propID
                        // stored a few lines up; only the first matching property is removed, and
                        // -1 means none matched.
                        int removeThisProp = reg.Properties.FindIndex(IsSameAsPropertyInSession);
                        if (removeThisProp > -1)    //prop exists
                        {
                            reg.Properties.RemoveAt(removeThisProp);
                        }
                    }
                    // The same SortedList object is stored again, carrying the changed property
                    // list of the current registry.
                    Session["selectedRegistries"] = selectedRegistriesTemp;
                }
                else { }
            }
            catch (Exception ee)
            {
                System.Diagnostics.Trace.TraceError(ee.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        /// <summary>
        /// Ticks in the given grid every property saved for the registry; the caller has already
        /// checked that the key exists.
        /// </summary>
        private void CheckSelectedRegProperties(SortedList selectedRegistriesLocal, int regID, PrettyDataGrid dataGrid)
        {
            RegistryComp reg = (RegistryComp)selectedRegistriesLocal[regID];
            for (int i = 0; i < reg.Properties.Count; i++)
            {
                CheckRegProperty(reg.Properties[i], dataGrid);
            }
        }

        /// <summary>
        /// Matches rows by comparing the text of cell 0 with the property ID; for example, property
        /// 7 ticks the row whose first cell reads "7". It only ticks and never clears a box.
        /// </summary>
        private void CheckRegProperty(RegistryPropertyComp reqProperty, PrettyDataGrid dataGrid)
        {
            string strCbDelete = "cbSelectDelete";
            foreach (DataGridItem itm in dataGrid.Items)
            {
                int propID = reqProperty.PropertyID;
                if ((itm.Cells[0].Text) == (propID.ToString()))
                {
                    ((CheckBox)itm.Cells[4].FindControl(strCbDelete)).Checked = true;
                }
            }
        }

        /// <summary>
        /// Predicate for List.FindIndex: true only when Session["propID"] is set and equals the
        /// property's ID.
        /// </summary>
        private bool IsSameAsPropertyInSession(RegistryPropertyComp property)
        {
            if (Session["propID"] != null)
                if (property.PropertyID.Equals(Convert.ToInt32(Session["propID"])))
                    return true;
                else return false;
            else return false;
        }


        //check the registries in the database stored grid---not used
        private void CheckRegistries()
        {
            // Ticks every registry row except the local federation type, without changing the
            // session selection.
            foreach (DataGridItem itm in PrettyDataGrid1.Items)
            {
                if (!itm.Cells[1].Text.Equals("SeCSE federations (local)"))
                    ((CheckBox)itm.Cells[6].FindControl("CheckBox1")).Checked = true;
            }
        }

        //check the registry properties in the database after regjglobal reg toolbar selection---not used
        private void CheckRegistryProperties()
        {
            // Ticks the property rows of grid 2 that are already in the current registry's saved
            // list, again relying on List.Contains equality.
            try
            {
                if (Session["selectedRegistries"] != null)
                {
                    selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];

                    int curRegID = Convert.ToInt32(Session["curRegID"]);
                    RegistryComp reg = (RegistryComp)selectedRegistriesTemp[curRegID];

                    foreach (DataGridItem itm in PrettyDataGrid2.Items)
                    {
                        int propID = Convert.ToInt32(PrettyDataGrid2.DataKeys[itm.ItemIndex]);
                        string propName = itm.Cells[1].Text;
                        string propValue = itm.Cells[2].Text;

                        RegistryPropertyComp prop = new RegistryPropertyComp();
                        prop.PropertyID = propID;
                        prop.PropertyName = propName;
                        prop.PropertyValue = propValue;

                        if (reg.Properties.Contains(prop))
                        {
                            ((CheckBox)itm.Cells[4].FindControl("cbSelectDelete")).Checked = true;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                System.Diagnostics.Trace.TraceError(ee.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        /// <summary>
        /// Builds a client function CheckChanged that leaves the checkAll header box ticked only
        /// when every checkbox whose name contains "CheckBox1" is ticked. It is registered once
        /// under the key clientScriptCheckChanged and expects the form to be named Form1.
        /// </summary>
        private void CheckChangedJavascript()
        {
            #region boolean mechanism to suit behaviour of 'checkall' checkbox (suggested by microsoft)
            string jScript;
            jScript = "<script language=\"JavaScript\">                              ";
            jScript = jScript + "function CheckChanged()                                   ";
            jScript = jScript + "{                                                                   ";
            jScript = jScript + "  var frm = document.Form1;                              ";
            jScript = jScript + "  var boolAllChecked;                                         ";
            jScript = jScript + "  boolAllChecked=true;                                       ";
            //see if all items are checked - either false (unchecked) or true(checked)
            jScript = jScript + "  for(i=0;i< frm.length;i++)                                 ";
            jScript = jScript + "  {                                                                 ";
            jScript = jScript + "    e=frm.elements[i];                                        ";
            jScript = jScript + "  if ( e.type=='checkbox' && e.name.indexOf('CheckBox1') != -1 )" ;
            jScript = jScript + "      if(e.checked== false)                                  ";
            jScript = jScript + "      {                                                             ";
            jScript = jScript + "         boolAllChecked=false;                               ";
            jScript = jScript + "         break;                                                    ";
            jScript = jScript + "      }                                                              ";
            jScript = jScript + "  }                                                                  ";
            //if all are checked then select header checkbox, else – deselect – sort of reverses ticks with checks
            jScript = jScript + "  for(i=0;i< frm.length;i++)                                  ";
            jScript = jScript + "  {                                                                  ";
            jScript = jScript + "    e=frm.elements[i];                                         ";
            jScript = jScript + "    if ( e.type=='checkbox' && e.name.indexOf('checkAll') != -1 )";
            jScript = jScript + "    {                                                            ";
            jScript = jScript + "      if( boolAllChecked==false)                         ";
            jScript = jScript + "         e.checked= false ;                                ";
            jScript = jScript + "         else                                                    ";
            jScript = jScript + "         e.checked= true;                                  ";
            jScript = jScript + "      break;                                                    ";
            jScript = jScript + "    }                                                             ";
            jScript = jScript + "   }                                                              ";
            jScript = jScript + " }                                                                ";
            jScript = jScript + " </script>                                                     ";
            if (!IsClientScriptBlockRegistered("clientScriptCheckChanged"))
                RegisterClientScriptBlock("clientScriptCheckChanged", jScript);
            #endregion
        }

        /// <summary>
        /// Returns the selected registries in ascending ID order, because the SortedList keeps its
        /// int keys sorted; for example, keys 3 and 1 give [registry 1, registry 3]. It returns
        /// null when the session key is missing.
        /// </summary>
        private List<RegistryComp> TransformSessionRegistryToRegistiesCompList()
        {
            List<RegistryComp> regList = new List<RegistryComp>();
            if (Session["selectedRegistries"] != null)
            {
                selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];
                if (selectedRegistriesTemp != null)
                {
                    //loop through each registry in the list and pass into a string array list to return
                    foreach (int i in selectedRegistriesTemp.Keys)
                    {
                        RegistryComp tempReg = (RegistryComp)selectedRegistriesTemp[i];
                        regList.Add(tempReg);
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
        /// Replaces the selection with every registry row not of the local federation type, ticks
        /// each one and loads all its properties from the database; the local federation is never
        /// selected this way. A repeated registry ID in the grid would make Add throw, which lands
        /// in the catch.
        /// </summary>
        private void CheckAllRegistriesAndProperties()
        {
            try
            {
                selectedRegistriesTemp.Clear();

                foreach (DataGridItem itm in PrettyDataGrid1.Items)
                {
                    if (!itm.Cells[1].Text.Equals("SeCSE federations (local)"))
                    {
                        ((CheckBox)itm.Cells[6].FindControl("CheckBox1")).Checked = true;
                        int regID = Convert.ToInt32(itm.Cells[0].Text);
                        string regType = itm.Cells[1].Text;
                        string regName = itm.Cells[2].Text;

                        RegistryComp registry = new RegistryComp();
                        registry.RegistryID = regID;
                        registry.RegistryType = regType;
                        registry.RegistryName = regName;
                        registry.Properties = new List<RegistryPropertyComp>();

                        DBSelect dbSelect = new DBSelect();
                        registry.Properties = dbSelect.GetRegProperties(regID);
                        selectedRegistriesTemp.Add(regID, registry);
                    }
                }
                Session["selectedRegistries"] = selectedRegistriesTemp;
            }
            catch (Exception ee)
            {
                System.Diagnostics.Trace.TraceError(ee.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        //CheckAllRegistries_Click
        protected void CheckAllRegistries_Click(Object sender, EventArgs e)
        {
            // Re-applies the default selection built at first load.
            CheckAllRegistriesAndProperties();
        }

        //UnCheckAllRegistries_Click
        protected void UnCheckAllRegistries_Click(Object sender, EventArgs e)
        {
            // Undoes the local-federation mode: every registry checkbox becomes visible, enabled
            // and unticked.
            foreach (DataGridItem itm in PrettyDataGrid1.Items)
            {
                ((CheckBox)itm.Cells[6].FindControl("CheckBox1")).Visible = true;
                ((CheckBox)itm.Cells[6].FindControl("CheckBox1")).Enabled = true;
                ((CheckBox)itm.Cells[6].FindControl("CheckBox1")).Checked = false;
                int regID = Convert.ToInt32(itm.Cells[0].Text);
            }

            // An empty list, not null, is stored, so on the next first load Page_Load takes the
            // CheckRegistriesFromSession path and ticks nothing instead of selecting all
            // registries again.
            selectedRegistriesTemp.Clear();
            Session["selectedRegistries"] = selectedRegistriesTemp;
            PrettyDataGrid2.Enabled = true;
            // Rebinding with Session["Regid"] clears the property ticks in grid 2.
            BindGridRegProperties("PropertyID");
        }

        /// <summary>
        /// Re-ticks saved registries in grid 1 by matching cell 0 with the registry ID. Properties
        /// can be re-ticked only in whichever registry grid 2 is currently showing, since other
        /// registries' rows are not on the page.
        /// </summary>
        private void CheckRegistriesFromSession()
        {
            if (Session["selectedRegistries"] != null)
            {
                SortedList selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];
                if (selectedRegistriesTemp != null)
                {
                    //loop through each registry in the list and check it with its properties

                    foreach (int i in selectedRegistriesTemp.Keys)
                    {
                        RegistryComp tempReg = (RegistryComp)selectedRegistriesTemp[i];
                        foreach (DataGridItem itm in PrettyDataGrid1.Items)
                        {
                            if (itm.Cells[0].Text.Equals(tempReg.RegistryID.ToString()))
                                ((CheckBox)itm.Cells[6].FindControl("CheckBox1")).Checked = true;
                        }
                        foreach (RegistryPropertyComp prop in tempReg.Properties)
                        {
                            foreach (DataGridItem itm in PrettyDataGrid2.Items)
                            {
                                if (itm.Cells[0].Text.Equals(prop.PropertyID.ToString()))
                                    ((CheckBox)itm.Cells[4].FindControl("cbSelectDelete")).Checked = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each selected registry's type and then its property names to the response, one
        /// per line.
        /// </summary>
        private void print()
        {
            if (Session["selectedRegistries"] != null)
            {
                SortedList selectedRegistriesTemp = (SortedList)Session["selectedRegistries"];
                if (selectedRegistriesTemp != null)
                {
                    //loop through each registry in the list 
                    foreach (int i in selectedRegistriesTemp.Keys)
                    {
                        RegistryComp tempReg = (RegistryComp)selectedRegistriesTemp[i];
                        Response.Write(tempReg.RegistryType + "<br>");

                        foreach (RegistryPropertyComp prop in tempReg.Properties)
                        {
                            Response.Write(prop.PropertyName + "<br>");
                        }
                    }
                }
                else
                    Response.Write("none");
            }
        }

		/// <summary>
		/// The flag is kept in session because the field does not survive to the next request.
		/// InitListBoxes reads it back, unless a query ID range in session forces decomposition on.
		/// </summary>
		protected void DecomposeControl_CheckedChanged(object sender, System.EventArgs e)
		{
            if (DecomposeCheckBox.Checked)
            {
                decomposeOrNot = true;
            }
            else
                decomposeOrNot = false;
            Session["DecomposeOrNot"] = decomposeOrNot;

            
		}

        /// <summary>
        /// Saves the chosen date range and redirects to this page, so the fresh GET runs
        /// Page_Load's first-load path and rebuilds the controls with the new value.
        /// </summary>
        protected void DDLDateFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                Session["selectedDateRange"] = DDLDateFilter.SelectedItem.Value.ToString();
                Response.Redirect("ConstructQueryAction.aspx");
                DDLDateFilter.SelectedValue = Session["selectedDateRange"].ToString();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }

        /// <summary>
        /// Same redirect pattern as the date filter, for the owner; InitListBoxes then copies the
        /// saved owner into both the drop-down and the Owner box.
        /// </summary>
        protected void DDLOwner_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                Session["selectedOwner"] = DDLOwner.SelectedItem.Value.ToString();
                Response.Redirect("ConstructQueryAction.aspx");
                DDLOwner.SelectedValue = Session["selectedOwner"].ToString();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }

        /// <summary>
        /// Toggles on the current button text, and stores the state under the key InitListBoxes
        /// reads on the next first load.
        /// </summary>
        protected void BtnHideOrShowHistory_Click(object sender, System.EventArgs e)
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
		/// Reserves the next query ID by inserting a database row, then writes and runs the query
		/// through SaveQueryToXml. A popup window reports success or failure, and on an exception
		/// the inserted row is deleted again. Nothing runs when page validation fails.
		/// </summary>
		protected void Save_Click(System.Object sender, System.EventArgs e)
		{
            if (Page.IsValid)
            {
                DBSelect dbSelect = new DBSelect();
                int insertedQueryID = 0;
                try
                {
                    NoContent.Text = "";
                    //obtain service request ID
                    int currentServiceRequestID = 0;
                    if (Session["CurrentServiceRequestID"] != null)
                        currentServiceRequestID = Convert.ToInt32(Session["CurrentServiceRequestID"]);

                    // The new ID is one above the current maximum; for example, a maximum of 41
                    // gives ID 42, file reference "42.xml" and the stored name "Query_42.xml",
                    // with 0 matched services.
                    int maxQueryID = dbSelect.GetMaxQueryID();       //the new max query ID number
                    string fileRef = (maxQueryID + 1).ToString() + ".xml";
                    int matchedServices = 0;

                    DBInsert dbInsert = new DBInsert();
                    string errorI = dbInsert.InsertGeneralQuery((maxQueryID + 1), Owner.Text, "Action", "Query_" + fileRef, matchedServices, currentServiceRequestID);
                    
                    // Any non-empty text from the insert is treated as failure: the failure popup
                    // opens and SaveQueryToXml is not called.
                    if (errorI == "")
                    {
                        insertedQueryID = maxQueryID + 1;
                        // The current query ID is read back from the database and used both as
                        // Session["CurrentQueryID"] and as the ID written into the query file.
                        int curQueryID = dbSelect.GetMaxQueryID();
                        Session["CurrentQueryID"] = curQueryID;
                        
                        SaveQueryToXml(curQueryID, fileRef);
						Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessQuery.aspx','big','width=670,height=385,resizable=yes','true');</script>");					
                    }
                    else
                        Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedQuery.aspx','big','width=670,height=385,resizable=yes,position=middle','true');</script>");
                    // The insert's message is written to the response on both paths.
                    Response.Write(errorI);
                }
                catch (Exception ex)
                {
                    //delete operations
                    //if error delete the query in the table
                    if (insertedQueryID > 0)
                    {
                        // insertedQueryID is set only after a successful insert, so a failure
                        // before or during the insert deletes nothing.
                        DBDelete dbDelete = new DBDelete();
                        dbDelete.DeleteQuery(insertedQueryID, Convert.ToInt32(Session["CurrentServiceRequestID"]));
                    }

                    string error = string.Empty;
                    // Known failures are recognised by text in the exception and turned into
                    // advice on which registries to select; any other exception shows its own
                    // message.
                    if (ex.ToString().Contains("The operation has timed out"))
                        error = "ATTENTION! Please use small service requests when selecting ALL registry types. If you do want to use larger service requests, please select only the SeCSE federations. This is due to heavy traffic in the servers hosting external registries.";
                    else if (ex.ToString().Contains("java.lang.NullPointerException"))
                        error = "External registries are currently offline. Please select the SeCSE federations only.";
                    else if (ex.ToString().Contains("Unable to connect to the remote server"))
                        error = "Local SeCSE federations are currently offline. Please select other registries.";
                    else
                        error = ex.Message;
                    // Forgetting the current query ID stops the next first load from trying to
                    // restore that query's file through GetQueryFromXml.
                    Session.Remove("CurrentQueryID");
                    // The message is kept in session under FailedQueryMessage before the
                    // FailedQuery.aspx popup opens.
                    Session["FailedQueryMessage"] = error;
                    Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedQuery.aspx','big','width=670,height=400,resizable=yes,position=middle','true');</script>");					
 
                }
            }
		}



	}
}

/*
 * Serves a web form that creates a new requirement or edits an existing one, taking its context
 * from session state and working through the database select, insert and update helpers. On the
 * first request it builds an autocomplete script from glossary terms and fills the type, scope and
 * attribute dropdowns; when Session["InsertThroughMFC"] is set, it also loads the stored
 * requirement named by Session["reqID"]. Submit and the fit-criterion button then either update
 * that requirement or insert a new one. For an insert, InsertRequirementCases picks the use case,
 * normal course or system path from which of the UCID, CurrentUCID and AddSystemReq keys is set.
 * Load consumes and removes the ReqType and ReqFor keys, and the click handlers write ReqFor again
 * from the scope dropdown before saving.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Data.Odbc;

using DBInsert_;
using DBUpdate_;
using DBDelete_;

using ClassComponents;


namespace TelveVex
{
	/// <summary>
	/// Summary description for AddReqVolere.
	/// </summary>
	public class AddReqVolere : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.DropDownList ReqType;
		protected System.Web.UI.WebControls.DropDownList AddReqFor;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist1;       
		protected System.Web.UI.WebControls.TextBox Description;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox Rational;
		protected System.Web.UI.WebControls.TextBox Owner;
		protected System.Web.UI.WebControls.TextBox Source;
		
		protected System.Web.UI.WebControls.ImageButton AddFC;
		/// <summary>
		/// Holds the prompt for adding a fit criterion; Page_Load sets it only on the first
		/// request, and the label keeps it through view state on postbacks.
		/// </summary>
		protected System.Web.UI.WebControls.Label FitCriteriaID;
		/// <summary>
		/// Receives the generic error message when an insert or update does not report success.
		/// </summary>
		protected System.Web.UI.WebControls.Label UpdateFailed;
		protected System.Web.UI.WebControls.DropDownList Stability;
		protected System.Web.UI.WebControls.DropDownList CustSatisfaction;
		protected System.Web.UI.WebControls.DropDownList CustDissatisfaction;
		protected System.Web.UI.WebControls.TextBox SupportMaterial;
		protected System.Web.UI.WebControls.TextBox ReqFeedback;
		
		protected System.Web.UI.WebControls.Button Cancel;
		protected System.Web.UI.WebControls.Button Submit;

		
		/// <summary>
		/// Checks that the session gives a context for the requirement, then fills the form once;
		/// postbacks only run the click handlers.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try {

				// Put user code to initialize the page here                            
				if (Session["UCID"] == null && Session["CurrentUCID"] == null && Session["AddSystemReq"] == null)
				{	
					// With no use case key and no system-requirement flag, the requirement cannot
					// be attached to anything, so the page sets NoUseCase and sends the user to
					// the failure page.
					Session["NoUseCase"] = "true";
					Response.Redirect("FailedReq.aspx");
				}

				// Dropdown items and text values survive postbacks in view state. Filling them
				// again on a postback would add every item a second time and overwrite the user's
				// edits.
				if (!Page.IsPostBack) 
				{
					//Initializing intelisense javascript array used to autocomplete input textfields 
					EnableAutoComplete();

					// Check if we're updating requirement                
					if (Session["InsertThroughMFC"] != null)
					{             
						// GetRequirementTypes must run before GetRequirementInfo, because the
						// latter selects a ReqType item and needs the list filled.
						GetRequirementTypes();
						// The attributes and the main fields each load the requirement separately,
						// using the same ID from Session["reqID"].
						PopulateAttributesForExistingReq(Convert.ToInt32(Session["reqID"]));
						GetRequirementInfo(Convert.ToInt32(Session["reqID"]));
					}
					else
					{
						//call page initialization functions...	
						GetRequirementTypes();
						PopulateAttributesForNewReq();
					}
            			
					FitCriteriaID.Text = "...add new Fit Criterion";
				}
			}
			
			catch (Exception Error) {
				// The full exception text goes into session for ErrorPage.aspx, which the written
				// script opens in a popup window.
				Session["ErrorMsg"] = Error.ToString();
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}
		}
		
		
		/// <summary>
		/// Reads the ActorName column from the first table returned for the use case into a list of
		/// strings.
		/// </summary>
		ArrayList GetActorsForAutoCompl(int currentUCID)
		{
			DBSelect_.DBSelect usItem = new DBSelect_.DBSelect();  
			DataSet ActorDS = usItem.GetAllActorsWithinUC(currentUCID);
			DataTable ActorTable = ActorDS.Tables[0];
			
			ArrayList actorNames = new ArrayList();
			foreach (DataRow workRow in ActorTable.Rows)
			{                 
				actorNames.Add(workRow["ActorName"].ToString());
			}

			return actorNames;
		}
		

		/// <summary>
		/// Collects the TermValue column of the glossary lookup. EnableAutoComplete passes ucID 0
		/// when no use case key is in session.
		/// </summary>
		ArrayList GetGlossaryTermsForAutoCompl(int domainID, int systemID, int ucID)
		{
			DBSelect_.DBSelect usItem = new DBSelect_.DBSelect();  
			DataSet termsDS = usItem.GetAllTermsWithinGlossaryDS(domainID, systemID, ucID);
			DataTable ActorTable = termsDS.Tables[0];
			ArrayList currentArray = new ArrayList();

			foreach (DataRow workRow in ActorTable.Rows)
			{                 
				currentArray.Add(workRow["TermValue"].ToString());
			}

			return currentArray;
		}


		/// <summary>
		/// Builds a client script that loads the autocomplete libraries and attaches suggestion
		/// lists to the Description, Rational, SupportMaterial, Owner and Source text boxes. It
		/// registers the script at most once under the key AutoComplete.
		/// </summary>
		void EnableAutoComplete()
		{ 
			DBSelect_.DBSelect usItem = new DBSelect_.DBSelect();                     	
			
			int domID = GetDomainID();  
			
			int systemID = usItem.GetSystemID(Session["SystemName"].ToString());
			
			int ucID;
			ArrayList actors = new ArrayList();
			ArrayList terms = new ArrayList();
			
			// With neither use case key set, only glossary terms are fetched, with use case ID 0,
			// and the actor list stays empty.
			if (Session["UCID"] == null && Session["CurrentUCID"] == null)
				terms = GetGlossaryTermsForAutoCompl(domID, systemID, 0);
			else
			{
				// At least one key is set here. GetUseCaseID still yields 0 if both are set.
				ucID = GetUseCaseID(); 
				actors = GetActorsForAutoCompl(ucID);
				terms = GetGlossaryTermsForAutoCompl(domID, systemID, ucID);
			}


			string script = ""; 			
			script += "<script language=javascript src=javascript/actb.js></script>\n";
			script += "<script language=javascript src=javascript/common.js></script>\n";

			script += "<script language=JavaScript id='AutoComplete'>\n";      

			// declaring terms array...
			script += "var customarray=new Array(";
			// Each term is escaped for a single-quoted JavaScript literal, with a space added
			// inside the quotes. For example, the terms [login] give customarray = ('login ','The
			// system shall ','').
			for (int i=0;i<terms.Count;i++)
			{
				script += "'"+ EncodeJsString(terms[i].ToString()) + " ',"; 				
			}
			// These fixed entries always follow the terms, so the array closes without a trailing
			// comma even when there are no terms.
			script += "'The system shall ',''";
			script += ");";
			script += Environment.NewLine;

			// declaring owner array...
			script += "var ownerArray=new Array('anna ','bruno ','carla ','dario '";
            script += ");";
			script += Environment.NewLine;

			// declaring source array...
			script += "var sourceArray=new Array('Flight Seat Selection','Locate Point-Of-Interest','Hotel Reservation','Petrol Location','Cinema Booking','Select Route','Train Seat Reservation','London Route-Planner'";
			script += ");";
			script += Environment.NewLine;


			// calling js functions passing idasId...
			script += "var obj1 = actb(document.getElementById('Description'),customarray);";
			script += Environment.NewLine;
			script += "document.getElementById('Description').onfocus = function() { obj1.actb_keywords=customarray; };";
			script += Environment.NewLine;
			
			script += "var obj2 = actb(document.getElementById('Rational'),customarray);";
			script += Environment.NewLine;
			script += "document.getElementById('Rational').onfocus = function() { obj2.actb_keywords=customarray; };";
			script += Environment.NewLine;
            
			script += "var obj3 = actb(document.getElementById('SupportMaterial'),customarray);";
			script += Environment.NewLine;
			script += "document.getElementById('SupportMaterial').onfocus = function() { obj3.actb_keywords=customarray; };";
			script += Environment.NewLine;
			
			script += "var obj4 = actb(document.getElementById('Owner'),ownerArray);";
			script += Environment.NewLine;
			script += "document.getElementById('Owner').onfocus = function() { obj1.actb_keywords=ownerArray; };";
			script += Environment.NewLine;
            
			script += "var obj5 = actb(document.getElementById('Source'),sourceArray);";
			script += Environment.NewLine;
			script += "document.getElementById('Source').onfocus = function() { obj1.actb_keywords=sourceArray; };";

			script += "\n</script>";
            
			// The key check keeps the script from being added twice when this method runs again in
			// the same request.
			if(!IsStartupScriptRegistered("AutoComplete"))
				RegisterStartupScript("AutoComplete", script);    
		}


		internal static string EncodeJsString(string value)
		{
			return value.Replace("\\", "\\\\")
				.Replace("'", "\\'")
				.Replace("\"", "\\\"")
				.Replace("<", "\\u003c")
				.Replace(">", "\\u003e")
				.Replace("&", "\\u0026")
				.Replace("\r", "\\r")
				.Replace("\n", "\\n")
				.Replace("\u2028", "\\u2028")
				.Replace("\u2029", "\\u2029");
		}



		/// <summary>
		/// Returns UCID when only it is set and CurrentUCID when only it is set. It returns 0 when
		/// both or neither are set.
		/// </summary>
		int GetUseCaseID()
		{
			int ucID =0;
			
			if (Session["UCID"] != null && Session["CurrentUCID"] == null)
				ucID = Convert.ToInt32(Session["UCID"]);
			else if (Session["UCID"] == null && Session["CurrentUCID"] != null)
                 ucID = Convert.ToInt32(Session["CurrentUCID"]);

			return ucID;
		}


		/// <summary>
		/// Looks up the domain ID by the session domain name, passing an empty name when none is
		/// stored.
		/// </summary>
		int GetDomainID()
		{       
			DBSelect_.DBSelect ucs = new DBSelect_.DBSelect();
			string domName = "";

			// check if Domain Name is retrieved from Tree-Explorer or top toolbar...
			if (Session["DomainName"] != null)
				domName = Session["DomainName"].ToString();

			int domainID = ucs.GetDomainID(domName);
			
			return domainID; 
		}


		/// <summary>
		/// Fills ReqType from the database and AddReqFor from Session["ReqFor"], and applies the
		/// preset choices carried in session.
		/// </summary>
		private void GetRequirementTypes()
		{
			DBSelect_.DBSelect attrib = new DBSelect_.DBSelect();
			// Get RequirementTypes list of component 
			OdbcDataReader reqItem = attrib.GetAllRequirementTypesDR();


			// Each row's RequirementType value is cast to string and added in reader order.
			while(reqItem.Read())
			{
				ReqType.Items.Add((string) reqItem["RequirementType"]);
			}

			// The reader is closed after the last row. The placeholder is then inserted at index
			// 0, so it sits above the loaded types and is what SelectedIndex 0 selects below.
			reqItem.Close();
			// Add default value to Dropdown component -- of type combobox...
			ReqType.Items.Insert(0,"<--Select Type-->");  

			// set Requirement Type to type sent 
			if (Session["ReqType"] != null)
			{
				// Only the code FR maps to a type, the Functional item; any other code leaves the
				// placeholder selected. The key is removed, so a later load starts without a
				// preset type.
				if (Session["ReqType"].ToString() == "FR")
					ReqType.SelectedValue = "Functional";
				else
					ReqType.SelectedIndex = 0;

				Session.Remove("ReqType");
			}
			
			// populate "Add Requirement For" dropdown component
			if (Session["ReqFor"] != null && Session["ReqFor"].ToString() == "System") 
            {				
               // A system scope offers only Whole System. With no ReqFor key, or an unknown value,
               // AddReqFor stays empty.
               AddReqFor.Items.Add("Whole System");				
			}
			else if (Session["ReqFor"] != null && Session["ReqFor"].ToString() == "UC") 
			{				
				AddReqFor.Items.Add("Whole System");
				AddReqFor.Items.Add("Whole Use Case");				
				// A use case scope offers both choices, with Whole Use Case preselected.
				AddReqFor.SelectedValue = "Whole Use Case";
			}
			else if (Session["ReqFor"] != null && Session["ReqFor"].ToString() == "NC") 
			{
				AddReqFor.Items.Add("Whole System");
				AddReqFor.Items.Add("Whole Use Case");
				// A normal course scope adds the action level and preselects it.
				AddReqFor.Items.Add("Normal Course Action");				

				// set Requirement For ... dropdown list
				if (Session["ReqFor"] != null && Session["ReqFor"].ToString() == "NC")
					AddReqFor.SelectedValue = "Normal Course Action";
			}
			
			// ReqFor is consumed here. The click handlers write it again from AddReqFor before
			// InsertRequirement reads it.
			if (Session["ReqFor"] != null)  
				Session.Remove("ReqFor");

		}

		/// <summary>
		/// Fills the three scale dropdowns with the same item texts that
		/// PopulateAttributesForExistingReq uses. These texts are also the item values, so the
		/// saving code depends on their exact lengths.
		/// </summary>
		private void PopulateAttributesForNewReq()
		{
			// populate requirement "Stability" attribute
			Stability.Items.Add("< not applicable >");
			Stability.Items.Add("low");
			Stability.Items.Add("medium");
			Stability.Items.Add("high");

			// populate requirement "Satisfaction" attribute
			CustSatisfaction.Items.Add("< not applicable >");  
			// Each long label is 18 characters, counting the double space in "1 - not  concerned",
			// so Remove(1,17) cuts it to its first character when saved.
			CustSatisfaction.Items.Add("1 - not  concerned");
			CustSatisfaction.Items.Add("2");
			CustSatisfaction.Items.Add("3");
			CustSatisfaction.Items.Add("4");
            CustSatisfaction.Items.Add("5 - very concerned");

			// populate requirement "Dissatisfaction" attribute
			CustDissatisfaction.Items.Add("< not applicable >");
			CustDissatisfaction.Items.Add("1 - not  concerned");
			CustDissatisfaction.Items.Add("2");
			CustDissatisfaction.Items.Add("3");
			CustDissatisfaction.Items.Add("4");
            CustDissatisfaction.Items.Add("5 - very concerned");
		}
		
		/// <summary>
		/// Fills the scale dropdowns and selects the stored values of the requirement with ID
		/// curReqID.
		/// </summary>
		private void PopulateAttributesForExistingReq(int curReqID)
		{			
			DBSelect_.DBSelect item = new DBSelect_.DBSelect(); 
			Requirement reqObj = item.GetRequirement(curReqID);

			// populate requirement "Stability" attribute
			Stability.Items.Add("< not applicable >");  
			Stability.Items.Add("low");
			Stability.Items.Add("medium");
			Stability.Items.Add("high");

			// Stability is stored as the full item text, so it is selected directly. An empty
			// value leaves the first item selected.
			if (reqObj.Stability != "") 
			{				
				Stability.SelectedValue = reqObj.Stability;
			}

			// populate requirement "Satisfaction" attribute
			CustSatisfaction.Items.Add("< not applicable >");  
			CustSatisfaction.Items.Add("1 - not  concerned");
			CustSatisfaction.Items.Add("2");
			CustSatisfaction.Items.Add("3");
			CustSatisfaction.Items.Add("4");
            CustSatisfaction.Items.Add("5 - very concerned");
			
			
			// Satisfaction is stored as a single character: 1, 5 and < map back to the long
			// labels, while 2 to 4 match their items directly.
			if (reqObj.Satisfaction != "") 
			{
				if (reqObj.Satisfaction == "1")
					CustSatisfaction.SelectedValue = "1 - not  concerned";
				else if (reqObj.Satisfaction == "5")
					CustSatisfaction.SelectedValue = "5 - very concerned";
				else if (reqObj.Satisfaction == "<")
					CustSatisfaction.SelectedValue = "< not applicable >";
				else 
                  CustSatisfaction.SelectedValue = reqObj.Satisfaction;
			}
             

			// populate requirement "Dissatisfaction" attribute
			CustDissatisfaction.Items.Add("< not applicable >");
			CustDissatisfaction.Items.Add("1 - not  concerned");
			CustDissatisfaction.Items.Add("2");
			CustDissatisfaction.Items.Add("3");
			CustDissatisfaction.Items.Add("4");
            CustDissatisfaction.Items.Add("5 - very concerned");
			
			// Dissatisfaction uses the same single-character mapping as Satisfaction.
			if (reqObj.Dissatisfaction != "") 
			{
				if (reqObj.Dissatisfaction == "1")
					CustDissatisfaction.SelectedValue = "1 - not  concerned";
				else if (reqObj.Dissatisfaction == "5")
					CustDissatisfaction.SelectedValue = "5 - very concerned";
				else if (reqObj.Dissatisfaction == "<")
					CustDissatisfaction.SelectedValue = "< not applicable >";
				else 
					CustDissatisfaction.SelectedValue = reqObj.Dissatisfaction;
			}
		}
		

		// Fills the form fields from an existing requirement...
		private void GetRequirementInfo(int curReqID)
		{
			// Copies the text fields from the stored requirement. AddReqFor is not changed here.
			DBSelect_.DBSelect item = new DBSelect_.DBSelect(); 
			Requirement reqObj = item.GetRequirement(curReqID);

			Description.Text = reqObj.Description;
			Rational.Text = reqObj.Rational;
			Owner.Text = reqObj.Owner;
			Source.Text = reqObj.Source;

			SupportMaterial.Text = reqObj.SupportMaterial;
			
			string reqTypeCode = "";			
			DBSelect_.DBSelect items = new DBSelect_.DBSelect(); 
			// The stored RType is a code. GetOneRequirementType turns it into the type name listed
			// in ReqType, and UpdateRequirement turns the chosen name back into a code.
			reqTypeCode = items.GetOneRequirementType(reqObj.RType);
            ReqType.SelectedValue = reqTypeCode;
		}

		/// <summary>
		/// Builds a Requirement from the form and inserts it as a use case, normal course or system
		/// requirement. It returns true only when each insert it runs returns an empty string.
		/// currentUcID links the requirement in the relation tables, while currentUseCaseID is
		/// stored on the requirement itself.
		/// </summary>
		private bool InsertRequirement(int currentUcID, string domName, int currentUseCaseID)
		{
			// Insert requirement attributes into REQUIREMENTS & R_USE_CASES table...
			DBSelect_.DBSelect system = new DBSelect_.DBSelect(); 
			Requirement reqObj = new Requirement();
			DBInsert_.DBInsert dbinsItem = new DBInsert_.DBInsert();  		
		
        
			// Populating Requirement Attributes... 
			reqObj.DomainName = domName;
			reqObj.UseCaseID = currentUseCaseID; 
   			
			// default scenario id...
			reqObj.ScenarioID = 0;
			
			// populate requirement "Description" attribute
			reqObj.Description = Description.Text;
			
			// populate requirement "Rational" attribute
			reqObj.Rational = Rational.Text;

			// populate requirement "Owner" attribute
			reqObj.Owner = Owner.Text;

			// populate requirement "Source" attribute
			reqObj.Source = Source.Text;

			// populate requirement "Stability" attribute
			reqObj.Stability = Stability.SelectedItem.Value;

            // populate requirement "Satisfaction" attribute
			if (CustSatisfaction.SelectedItem.Value.Length.Equals(1))
                reqObj.Satisfaction = CustSatisfaction.SelectedItem.Value;
			else
				reqObj.Satisfaction = CustSatisfaction.SelectedItem.Value.Remove(1,17);

			// populate requirement "Dissatisfaction" attribute
            if (CustDissatisfaction.SelectedItem.Value.Length.Equals(1))
                reqObj.Dissatisfaction = CustDissatisfaction.SelectedItem.Value;
			else
				reqObj.Dissatisfaction = CustDissatisfaction.SelectedItem.Value.Remove(1,17);
			

			// populate supporting material section of requirement attributes
			reqObj.SupportMaterial = SupportMaterial.Text;


			// Get requirement code to update value in Requirements and R_Use Cases table...
			string reqCode = system.GetOneRequirementTypeCode(ReqType.SelectedItem.Value);
			// The type code is looked up from the chosen type name. The satisfaction values above
			// are shortened as traced in UpdateRequirement.
			reqObj.RType = reqCode;


			string  systemName = "";
			if (Session["SystemName"] != null)
				systemName = Session["SystemName"].ToString();

			int systemID = system.GetSystemID(systemName);
			reqObj.SystemID = systemID;

			int reqMaxIDByType = system.GetMaxReqTypeID(systemID, reqCode);
			// TypeID numbers requirements within each type per system: if the highest existing ID
			// for this system and type code is 4, the new one gets 5.
			reqObj.TypeID = reqMaxIDByType+1;

			// get maximum requirement ID number...
			int maxRequirementID = system.GetMaxReqID(); 
			// ReqID is one above the current maximum across all requirements, and the same value
			// is passed to every insert below.
			reqObj.ReqID = maxRequirementID+1; 

			// boolean variable to control whether next insert operations are performed...
			bool ok2Insert = false;
			string insertR = "";
			
			// When AddSystemReq is absent, Session["ReqFor"] must already be set, which both click
			// handlers do before calling.
			if (Session["AddSystemReq"] == null && Session["ReqFor"].ToString() != "System") // i.e. Use Case or Normal Course Req
			{
				
				// A use case requirement is chosen by either the AddUCReq flag or a UC scope.
				if (Session["AddUCReq"] != null || Session["ReqFor"].ToString() == "UC")  // Use Case Requirement
				{					
					// Insert into requirements table..                
					insertR = dbinsItem.InsertRequirementUseCase(maxRequirementID+1, reqObj);
									
					// The use case link is written only after the requirement row was inserted
					// without an error message.
					if (insertR == "") 
					{						
                        // Enter values into R_Use Cases table...
						string insertUC = dbinsItem.InsertReqWithinUseCase(maxRequirementID+1, currentUcID);
						
						if ( insertUC == "")					 
							ok2Insert = true;
						else
							ok2Insert = false;						
					}				
				}
				
				else if (Session["AddUCReq"] == null && Session["ReqFor"].ToString() == "NC") // Normal Course Requirement
				{  
					// Insert into requirements table..                
					insertR = dbinsItem.InsertRequirementUseCase(maxRequirementID+1, reqObj);
					// insertS starts empty, so the requirement still counts as inserted when acid
					// or NLang is missing and no action link is written.
					string insertS = "";
					
					if (insertR == "") 
					{						
					  // Enter values into R_Use Cases table...
						if (Session["acid"] != null && Session["NLang"] != null)
							insertS = dbinsItem.InsertReqWithinAction(maxRequirementID+1, currentUcID, Session["NLang"].ToString(), Convert.ToInt32(Session["acid"]));  
						
						// An empty string from the action link insert counts as success.
						if ( insertS == "")	 // No errors						 
					       ok2Insert = true;
						else
						   ok2Insert = false;						
					}				
				}
				
				else  // now Requirement For session is not in use...			 
                    ok2Insert = false;				

			}  // end if branch  i.e. for Use Cases
			else
			{                
				// A system requirement is inserted in a single call that includes the system ID,
				// with no use case link.
				insertR = dbinsItem.InsertSystemRequirement(maxRequirementID+1, reqObj, systemID);

				if (insertR == "") // No errors...
					ok2Insert = true;
				else
					ok2Insert = false;
			}
            
			return ok2Insert;
		}


		// Enables user to add Requirement through this Form...
		private bool InsertRequirementCases()
		{
			// Exactly one of the keys UCID, CurrentUCID and AddSystemReq must be set to pick a
			// path. Any other combination inserts nothing and returns false.
			bool ok2Insert = false;
			DBInsert_.DBInsert dbinsItem = new DBInsert_.DBInsert();  		

			// Populate Requirement object...
			Requirement reqObj = new Requirement();

			if (Session["UCID"] != null && Session["CurrentUCID"] == null && Session["AddSystemReq"] == null) // from MFC...
			{
				// Get currentUCID --> useCaseID 
				DBSelect_.DBSelect ucs = new DBSelect_.DBSelect();
				UseCase ucObj;				
				ucObj = ucs.GetUseCase(Convert.ToInt32(Session["UCID"])); 
					
				// The session UCID links the requirement, while the loaded use case's own
				// UseCaseID is stored on the requirement. The domain comes from
				// Session["DomainName"].
				int UcId = ucObj.UseCaseID; 
                    				
                // Insert values into Requirements Table...
				ok2Insert = InsertRequirement(Convert.ToInt32(Session["UCID"]), Session["DomainName"].ToString(), UcId);
						            
			}	
			else if (Session["UCID"] == null && Session["CurrentUCID"] != null && Session["AddSystemReq"] == null) // from Use Case Cell
			{
				// Get useCaseID 
				DBSelect_.DBSelect ucs = new DBSelect_.DBSelect();
				UseCase ucObj;				
				ucObj = ucs.GetUseCase(Convert.ToInt32(Session["CurrentUCID"])); 
					
				// From a use case cell, the domain name comes from the loaded use case rather than
				// from session.
				int UcId = ucObj.UseCaseID; 	
				// domain name...
				string domName = ucObj.DomainName;
                    				
                // Insert values into Requirements Table...
				ok2Insert = InsertRequirement(Convert.ToInt32(Session["CurrentUCID"]), domName, UcId);
			}			
			else if (Session["UCID"] == null && Session["CurrentUCID"] == null && Session["AddSystemReq"] != null) // from Manage System Requirements
				 ok2Insert = InsertRequirement(0, Session["DomainName"].ToString(), 0);
			
			else
			{
			    // Do nothing
			}

			return ok2Insert;
		}


		/// <summary>
		/// Rebuilds the edited fields into a new Requirement and writes it over the requirement in
		/// Session["reqID"]. It returns the update helper's message, which callers treat as success
		/// when empty.
		/// </summary>
		private string UpdateRequirement()
		{
			string updateR;
			DBSelect_.DBSelect reqItem1 = new DBSelect_.DBSelect(); 
            // Get requirement atributes...
			Requirement reqObjOld = reqItem1.GetRequirement(Convert.ToInt32(Session["reqID"]));


			DBUpdate_.DBUpdate updItem = new DBUpdate_.DBUpdate();
			Requirement reqObj = new Requirement();

			// Update requirement attributes into REQUIREMENTS table...
			reqObj.Description   = Description.Text;
			reqObj.Rational      = Rational.Text;
			reqObj.Owner         = Owner.Text;
			reqObj.Source        = Source.Text;


			// Get requirement code to update value in Requirements and R_Use Cases table...
			string reqCode = reqItem1.GetOneRequirementTypeCode(ReqType.SelectedItem.Value);

            
			// An unchanged type keeps the existing TypeID. A new type gets the next number in that
			// type for the current system, so a maximum of 2 gives 3.
			if (reqCode == reqObjOld.RType)
			{
				reqObj.RType = reqObjOld.RType;
			    reqObj.TypeID = reqObjOld.TypeID;
			}
			else
			{
				reqObj.RType = reqCode;

				string  systemName = "";
				if (Session["SystemName"] != null)
					systemName = Session["SystemName"].ToString();

				int systemID = reqItem1.GetSystemID(systemName);
				reqObj.SystemID = systemID;

				int reqMaxIDByType = reqItem1.GetMaxReqTypeID(systemID, reqCode);
				reqObj.TypeID = reqMaxIDByType+1;
			}

			
			reqObj.Stability      = Stability.SelectedItem.Value;
			reqObj.SupportMaterial = SupportMaterial.Text;
            			

			// Values of length 1 ("2", "3", "4") are kept. Longer labels keep only their first
			// character: "5 - very concerned" becomes "5" and "< not applicable >" becomes "<".
			if (CustSatisfaction.SelectedItem.Value.Length.Equals(1))
				reqObj.Satisfaction = CustSatisfaction.SelectedItem.Value;
			else
				reqObj.Satisfaction = CustSatisfaction.SelectedItem.Value.Remove(1,17);
				
			if (CustDissatisfaction.SelectedItem.Value.Length.Equals(1))
				reqObj.Dissatisfaction = CustDissatisfaction.SelectedItem.Value;
			else
				reqObj.Dissatisfaction = CustDissatisfaction.SelectedItem.Value.Remove(1,17);
			
			


			// The update is keyed by the session requirement ID, not by any ID on reqObj.
			updateR = updItem.UpdateRequirement(reqObj, Convert.ToInt32(Session["reqID"]));
            
			return updateR;
        }
                
         
		/// <summary>
		/// Saves the form and moves to EditMFC.aspx to add fit criteria. An existing requirement is
		/// updated; a new one is inserted and then treated as existing.
		/// </summary>
		protected void AddFC_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			   
			// Update Requirement attributes in Requirements and R_use Cases Tables
			if (Session["InsertThroughMFC"] != null)
			{
				string updateReqAttr;				
				updateReqAttr = UpdateRequirement();
                              
				if (updateReqAttr == "")
				{					                    
					/* Go to Add Fit Criteria...	*/
					if (AddReqFor.SelectedValue == "Whole System")
						Session["ReqFor"] = "System";
					else if (AddReqFor.SelectedValue == "Normal Course Action")
						Session["ReqFor"] = "NC";
					else if (AddReqFor.SelectedValue == "Whole Use Case")
						Session["ReqFor"] = "UC";
						 
					// ReqFor is set from the scope dropdown so that the next page knows the scope;
					// with no matching choice, the key is left as it was.
					Response.Redirect("EditMFC.aspx");
				}
				else
					UpdateFailed.Text = "Error occured - please contact systems administrator.";
			}           
			else
			{				
				// Enable Requirement attributes to be inserted in Requirements and R_use Cases Tables
				
				/* Go to Add Fit Criteria...	*/
				if (AddReqFor.SelectedValue == "Whole System")
					Session["ReqFor"] = "System";
				else if (AddReqFor.SelectedValue == "Normal Course Action")
					Session["ReqFor"] = "NC";
				else if (AddReqFor.SelectedValue == "Whole Use Case")
					Session["ReqFor"] = "UC";


				// ReqFor was just written from AddReqFor, which InsertRequirement relies on for
				// use case and normal course requirements.
				bool ok2Insert = InsertRequirementCases();
				
				if (ok2Insert)
				{	
                    // Set Session to be used on post back of Add/EditMFC page...
					DBSelect_.DBSelect reqMaxID = new DBSelect_.DBSelect();
					// The current maximum ID is read back as the new requirement's ID and stored
					// with InsertThroughMFC. Later loads of this form then edit that requirement
					// instead of inserting again.
					int reqID = reqMaxID.GetMaxReqID();

					Session["reqID"] = reqID;
					Session["InsertThroughMFC"] = "true";
                                                            
					Response.Redirect("EditMFC.aspx");
					
				}
				else
				{
					UpdateFailed.Text = "Error occured - please contact systems administrator.";
					// Returning keeps the user on the form with the error label shown.
					return;
				}
				
				Response.Redirect("EditMFC.aspx");
			}            
		}


		// Cancel Button Click event 
		protected void Cancel_Click(object sender, System.EventArgs e)
		{
			// The close script is written before the session keys are cleared. Removing
			// InsertThroughMFC makes the next opening of the form start a new requirement.
			Response.Write("<script language = Javascript>var win=window.close();</script>");


			// Clear session variables... 
            if (Session["AddSystemReq"] != null)	Session.Remove("AddSystemReq");
			Session.Remove("InsertThroughMFC");
			Session.Remove("ReqInserted");
		}


		// Submit Button Click event 
		protected void Submit_Click(object sender, System.EventArgs e)
		{
            
			try {
			
			// Page.IsValid reflects the required field validators. When it is false nothing is
			// saved, but the session keys below are still cleared.
			if (Page.IsValid)
			{					
				// Set the requirement scope from the selection
				if (AddReqFor.SelectedValue == "Whole System")
					Session["ReqFor"] = "System";
				else if (AddReqFor.SelectedValue == "Whole Use Case") 
					Session["ReqFor"] = "UC";
				else if (AddReqFor.SelectedValue == "Normal Course Action")
					Session["ReqFor"] = "NC";


				// Insert new Requirements...
				if (Session["InsertThroughMFC"] != null) 
				{
					// Update requirement attributes 
					string updateReqAttr;				
					updateReqAttr = UpdateRequirement();
                              
					// Passing false to Redirect lets the method go on, so the session keys below
					// are still cleared after a successful update. A failed update writes its
					// message into the response.
					if (updateReqAttr == "")	
						Response.Redirect("SuccessReq.aspx", false);
					else
						Response.Write(updateReqAttr);
				}             
				else
				{					
					bool ok2Insert = InsertRequirementCases();

					// A successful insert opens the success page in a popup and leaves this window
					// open.
					if (ok2Insert)// no errors...
						Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessReq.aspx','big','width=670,height=385,resizable=yes','true');</script>");
					else
					{
						UpdateFailed.Text = "Error occured - please contact systems administrator.";
						// Returning here skips the session cleanup, so the same context is still
						// there when the user submits again.
						return;
					}
				}                
			}
            
			// clear Session... AddSystemReq ...
			if (Session["AddSystemReq"] != null)	Session.Remove("AddSystemReq");
			// Clearing these flags means the next opening of the form has to set its context
			// again.
			if (Session["AddUCReq"] != null)	Session.Remove("AddUCReq");
			Session.Remove("InsertThroughMFC");
			Session.Remove("ReqInserted");
			}

			catch (Exception Error) {
				Session["ErrorMsg"] = Error.ToString();
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}
		}
	}
}

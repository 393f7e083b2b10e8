/*
 * Lets a user view and edit one stored requirement whose ID is in Session["reqID"]. On the first
 * request it loads the requirement into the form, fills the type and scope lists from the database
 * and from one-shot session hints, and registers an autocomplete script; on every request it locks
 * the form for read-only roles. Saving re-reads the stored record, builds a new Requirement from
 * the form and hands it to DBUpdate, where an empty return string means success. The image buttons
 * copy, link or template the requirement into the system, use case or action named by
 * Session["ReqExplorerTarget"].
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DBInsert_;
using DBUpdate_;
using DBSelect_;
using ClassComponents;


namespace TelveVex
{
	public class EditReqVolere : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label ReqID;
		protected System.Web.UI.WebControls.DropDownList ReqType;
		protected System.Web.UI.WebControls.DropDownList AddReqFor;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist1;
		protected System.Web.UI.WebControls.TextBox Description;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox Rational;
		protected System.Web.UI.WebControls.TextBox Owner;
		protected System.Web.UI.WebControls.TextBox Source;
		protected System.Web.UI.WebControls.ImageButton EditFC;
		protected System.Web.UI.WebControls.Label FitCriteriaID;
		protected System.Web.UI.WebControls.Label UpdateFailed;
		protected System.Web.UI.WebControls.DropDownList Stability;
		protected System.Web.UI.WebControls.DropDownList CustSatisfaction;
		protected System.Web.UI.WebControls.DropDownList CustDissatisfaction;
		protected System.Web.UI.WebControls.TextBox SupportMaterial;
		protected System.Web.UI.WebControls.TextBox ReqFeedback;
		protected System.Web.UI.WebControls.Button Cancel;
		protected System.Web.UI.WebControls.Button Submit;
		/// <summary>
		/// Row holding the three explorer image buttons; Page_Load shows it only when
		/// Session["ReqExplorerTarget"] is set.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow ReqExplorerFunctionsTR;
		/// <summary>
		/// ImageButton_Click tells these three buttons apart by their control ID strings, so
		/// renaming an ID changes which branch runs.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton ImageButtonDublicate;
		protected System.Web.UI.WebControls.ImageButton ImageButtonLink;
		protected System.Web.UI.WebControls.ImageButton ImageButtonTemplate;
		

		/// <summary>
		/// The form is filled only on the first request, because on postbacks the controls keep
		/// their posted state and adding the drop-down items again would duplicate them. The role
		/// check runs on every request so read-only users stay locked after postbacks too.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (!(this.Page.IsPostBack))
				{
					EnableAutoComplete();
										
					int currReqID = GetRequirementID();
					GetRequirementInfo(currReqID);
					PopulateAttributes(currReqID);

					// Overwrites the "< none >" text that GetRequirementInfo has just set.
					FitCriteriaID.Text = "...add new Fit Criterion";

					// The explorer buttons only apply when another page has stored a copy target
					// in the session.
					if
						(Session["ReqExplorerTarget"] != null)
						ReqExplorerFunctionsTR.Visible = true;
					else
						ReqExplorerFunctionsTR.Visible = false;

				}
				CheckUsersRole();
			}
			catch(Exception mEx_)
			{
				// Any failure while loading, such as a missing session value, is kept in the
				// session for ErrorPage.aspx and shown in a popup window.
				Session["ErrorMsg"] = mEx_.ToString();
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}	
		}

		/// <summary>
		/// Returns the ActorName of each row in the first result table, in query order; an empty
		/// table gives an empty list.
		/// </summary>
		private System.Collections.ArrayList GetActorsForAutoCompl(int currentUCID)
		{
			DBSelect_.DBSelect dbSelect_ = new DBSelect();
			DataSet allActorsDS = dbSelect_.GetAllActorsWithinUC(currentUCID);
			DataTable allActorsDT = allActorsDS.Tables[0];
			
			System.Collections.ArrayList actorsArr = new System.Collections.ArrayList();

			foreach(DataRow DR_ in allActorsDT.Rows)
			{
				actorsArr.Add(DR_["ActorName"].ToString());
			}
			return actorsArr;
		}

		/// <summary>
		/// Same pattern as GetActorsForAutoCompl but reads TermValue; EnableAutoComplete passes
		/// ucID 0 when no use case is in the session.
		/// </summary>
		private System.Collections.ArrayList GetGlossaryTermsForAutoCompl(int domainID, int systemID, int ucID)
		{
			DBSelect_.DBSelect dbSelect_ = new DBSelect();
			DataSet allGLTermsDS = dbSelect_.GetAllTermsWithinGlossaryDS(domainID, systemID, ucID);
			DataTable allGLTermsDT = allGLTermsDS.Tables[0];
			
			System.Collections.ArrayList GLTermsArr = new System.Collections.ArrayList();

			foreach(DataRow DR_ in allGLTermsDT.Rows)
			{
				GLTermsArr.Add(DR_["TermValue"].ToString());
			}
			return GLTermsArr;
		}

		/// <summary>
		/// Builds and registers a client script that attaches the actb autocomplete from
		/// javascript/actb.js to five text boxes. Session["SystemName"] must be set, since a null
		/// value makes ToString throw, which Page_Load's catch turns into the error page.
		/// </summary>
		private void EnableAutoComplete()
		{
			DBSelect_.DBSelect dbSelect_ = new DBSelect();
			int currDomainID = GetDomainID();			
			int currSysID = dbSelect_.GetSystemID(Session["SystemName"].ToString());

			int currUCID;
			System.Collections.ArrayList ucActors = new System.Collections.ArrayList();			
			System.Collections.ArrayList domainSystemGLTerms = new System.Collections.ArrayList();
			// With no use case in the session only domain and system terms are fetched; otherwise
			// GetUseCaseID picks the use case and its actors and terms are fetched.
			if (Session["UCID"] == null && Session["CurrentUCID"] == null)
			{
				domainSystemGLTerms = GetGlossaryTermsForAutoCompl(currDomainID, currSysID, 0);
			}
			else
			{
				currUCID = GetUseCaseID();
				ucActors = GetActorsForAutoCompl(currUCID);
				domainSystemGLTerms = GetGlossaryTermsForAutoCompl(currDomainID, currSysID, currUCID);
			}

			string str_;
			str_ = "";
			str_ += "<script language=javascript src=javascript/actb.js></script>\n";
			str_ += "<script language=javascript src=javascript/common.js></script>\n";
			str_ += "<script language=JavaScript id='AutoComplete'>\n";
			str_ += "var customarray=new Array(";
			for (int i = 0; i < domainSystemGLTerms.Count; i++)
			{
				// Each term is escaped by AddReqVolere.EncodeJsString and gets a trailing space
				// inside the quotes, so a completed word is followed by a space; every entry ends
				// with a comma.
				str_ += "'" + AddReqVolere.EncodeJsString(domainSystemGLTerms[i].ToString()) +" '," ;
			}
			// The fixed phrase and a final empty string close the array, so the comma after the
			// last term is always followed by an element; with no terms the array holds just these
			// two.
			str_ += "'The system shall ','');";
			str_ +=Environment.NewLine;
			// Owner and source suggestions are fixed lists written into the script, not read from
			// the database.
			str_ +="var ownerArray=new Array('alice ','bruno ','carla ','dario ');";
			str_ +=Environment.NewLine;
		    str_ +="var sourceArray=new Array('Flight Seat Selection','Locate Point-Of-Interest','Hotel Reservation','Petrol Location','Cinema Booking','Select Route','Train Seat Reservation','London Route-Planner');";
			str_ +=Environment.NewLine;
			// The getElementById calls depend on the rendered IDs of the text boxes matching these
			// strings.
			str_ +="var obj1 = actb(document.getElementById('Description'),customarray);";
			str_ +=Environment.NewLine;
			str_ +="document.getElementById('Description').onfocus = function() { obj1.actb_keywords=customarray; };";
			str_ +=Environment.NewLine;
			str_ +="var obj2 = actb(document.getElementById('Rational'),customarray);";
			str_ +=Environment.NewLine;
			str_ +="document.getElementById('Rational').onfocus = function() { obj2.actb_keywords=customarray; };";
			str_ +=Environment.NewLine;
			str_ +="var obj3 = actb(document.getElementById('SupportMaterial'),customarray);";
			str_ +=Environment.NewLine;
			str_ +="document.getElementById('SupportMaterial').onfocus = function() { obj3.actb_keywords=customarray; };";
			str_ +=Environment.NewLine;
			str_ +="var obj4 = actb(document.getElementById('Owner'),ownerArray);";
			str_ +=Environment.NewLine;
			str_ +="document.getElementById('Owner').onfocus = function() { obj1.actb_keywords=ownerArray; };";
			str_ +=Environment.NewLine;
			str_ +="var obj5 = actb(document.getElementById('Source'),sourceArray);";
			str_ +=Environment.NewLine;
			str_ +="document.getElementById('Source').onfocus = function() { obj1.actb_keywords=sourceArray; };";
			str_ += "\n</script>";

			// The key guard keeps the script from being registered twice in one request.
			if (!IsStartupScriptRegistered("AutoComplete"))
				RegisterStartupScript("AutoComplete", str_);


		}

		/// <summary>
		/// Read-only users still see the values but get every editable input disabled and no Submit
		/// button; other users keep the controls as they are.
		/// </summary>
		private void CheckUsersRole()
		{
			if(IsReadOnlyUser())

			{
				this.Submit.Visible = false;
				this.ReqType.Enabled = false;
				this.AddReqFor.Enabled = false;
				this.Description.Enabled = false;
				this.Rational.Enabled = false;
				this.Owner.Enabled = false;
				this.Source.Enabled = false;
				this.Stability.Enabled = false;
				this.CustSatisfaction.Enabled = false;
				this.CustDissatisfaction.Enabled = false;
				this.SupportMaterial.Enabled = false;
				this.ReqFeedback.Enabled = false;
			}

			
		}

		/// <summary>
		/// True when the current user is in any of these four roles, matched by exact role name.
		/// </summary>
		private bool IsReadOnlyUser()
		{
			return System.Web.HttpContext.Current.User.IsInRole("Read (Guest)") ||
			   System.Web.HttpContext.Current.User.IsInRole("Read (TelveVex only)") ||
			   System.Web.HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") || 
			   System.Web.HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)");
		}

		/// <summary>
		/// Uses whichever of UCID and CurrentUCID is set; if both or neither are set it returns 0.
		/// Example: UCID 12 with no CurrentUCID gives 12.
		/// </summary>
		private int GetUseCaseID()
		{
			int ucID = 0;
			if (Session["UCID"] != null && Session["CurrentUCID"] == null)
				ucID = Convert.ToInt32(Session["UCID"]);
			else if(Session["UCID"] == null && Session["CurrentUCID"] != null)
				ucID = Convert.ToInt32(Session["CurrentUCID"]);
	
			return ucID;
		}

		/// <summary>
		/// Looks up the domain by the name in Session["DomainName"], passing an empty string when
		/// none is set.
		/// </summary>
		private int GetDomainID()
		{

			DBSelect_.DBSelect dbSelect_ = new DBSelect();
			string domainName = "";
			if (Session["DomainName"] != null) 
				domainName = Session["DomainName"].ToString();
			
			if (Session["DomainName"] != null) 
				domainName = Session["DomainName"].ToString();
			
			int domainID = dbSelect_.GetDomainID(domainName);

			return domainID;
		}

		
		

		private int GetRequirementID()
		{

			// Convert.ToInt32 returns 0 for a null session value, so a missing reqID reads
			// requirement 0 instead of throwing.
			int currReqID = System.Convert.ToInt32(Session["reqID"]);

			return currReqID;
		}

		/// <summary>
		/// Fills the three rating drop-downs with fixed options and preselects the stored values.
		/// Satisfaction and dissatisfaction are stored as one character, so "1", "5" and "&lt;" are
		/// mapped to their long labels while "2" to "4" match an item directly; an empty stored
		/// value leaves the first item selected.
		/// </summary>
		private void PopulateAttributes(int curReqID)
		{
			DBSelect_.DBSelect dbSelect_ = new DBSelect();
			Requirement currRequirement = dbSelect_.GetRequirement(curReqID);			


			Stability.Items.Add("< not applicable >");
			Stability.Items.Add("low");
			Stability.Items.Add("medium");
			Stability.Items.Add("high");

			// Stability is stored as its full label, so it is selected as is.
			if (currRequirement.Stability != "")
			{
				Stability.SelectedValue = currRequirement.Stability;
			}


			CustSatisfaction.Items.Add("< not applicable >");
			CustSatisfaction.Items.Add("1 - not  concerned");
			CustSatisfaction.Items.Add("2");
			CustSatisfaction.Items.Add("3");
			CustSatisfaction.Items.Add("4");
			CustSatisfaction.Items.Add("5 - very concerned");

			if (currRequirement.Satisfaction != "")
			{
				if (currRequirement.Satisfaction == "1")
					CustSatisfaction.SelectedValue = "1 - not  concerned";
				else
					if (currRequirement.Satisfaction == "5")
					CustSatisfaction.SelectedValue = "5 - very concerned";
				else
					if (currRequirement.Satisfaction == "<")
					CustSatisfaction.SelectedValue = "< not applicable >";
				else
					CustSatisfaction.SelectedValue = currRequirement.Satisfaction;
			}


			CustDissatisfaction.Items.Add("< not applicable >");
			CustDissatisfaction.Items.Add("1 - not  concerned");
			CustDissatisfaction.Items.Add("2");
			CustDissatisfaction.Items.Add("3");
			CustDissatisfaction.Items.Add("4");
			CustDissatisfaction.Items.Add("5 - very concerned");

			if (currRequirement.Dissatisfaction != "")
			{
				if (currRequirement.Dissatisfaction == "1")
					CustDissatisfaction.SelectedValue = "1 - not  concerned";
				else
					if (currRequirement.Dissatisfaction == "5")
					CustDissatisfaction.SelectedValue = "5 - very concerned";
				else
					if (currRequirement.Dissatisfaction == "<")
					CustDissatisfaction.SelectedValue = "< not applicable >";
				else
					CustDissatisfaction.SelectedValue = currRequirement.Dissatisfaction;
			}
		}

		/// <summary>
		/// Fills the text fields from the stored requirement and shows its code as RType followed
		/// by TypeID, e.g. RType "P" and TypeID 3 give "P3". It then loads all requirement types
		/// with a "Select a Type" prompt at the top, sets up the scope list and selects the type.
		/// </summary>
		private Requirement GetRequirementInfo(int curReqID)
		{
			DBSelect_.DBSelect dbSelect_ = new DBSelect();
			Requirement currRequirement = dbSelect_.GetRequirement(curReqID);
			
			ReqID.Text = currRequirement.RType + "" + currRequirement.TypeID;
			Description.Text = currRequirement.Description;
			Rational.Text = currRequirement.Rational;
			Owner.Text = currRequirement.Owner;
			Source.Text = currRequirement.Source;
			SupportMaterial.Text = currRequirement.SupportMaterial;

			FitCriteriaID.Text = "< none >";

			OdbcDataReader reader_ = dbSelect_.GetAllRequirementTypesDR();
			
			// The reader is closed before the prompt is inserted; the types keep the database
			// order after it.
			while(reader_.Read())
			{
				ReqType.Items.Add((string)reader_["RequirementType"]);
			}

			reader_.Close();
			ReqType.Items.Insert(0,"Select a Type");


			// Session["ReqFor"] sets the scope list: System offers only the whole system, UC adds
			// the use case and selects it, NC also adds the normal course action and selects that.
			// Any other or missing value leaves the list empty.
			if (Session["ReqFor"] != null && Session["ReqFor"].ToString() == "System")
			{
				AddReqFor.Items.Add("Whole System");
			}
			else 
				if (Session["ReqFor"] != null && Session["ReqFor"].ToString() == "UC")
			{
				AddReqFor.Items.Add("Whole System");
				AddReqFor.Items.Add("Whole Use Case");
				AddReqFor.SelectedValue = "Whole Use Case";
			}
			else
				if (Session["ReqFor"] != null && Session["ReqFor"].ToString() == "NC")
			{
				AddReqFor.Items.Add("Whole System");
				AddReqFor.Items.Add("Whole Use Case");
				AddReqFor.Items.Add("Normal Course Action");
				if (Session["ReqFor"] != null && Session["ReqFor"].ToString() == "NC")
					AddReqFor.SelectedValue = "Normal Course Action";
			}
			// The scope hint is used once and removed so a later load does not reuse it.
			if (Session["ReqFor"] != null)
				Session.Remove("ReqFor");

			string reqTypeN = "";
			if (Session["ReqType"] != null)
			{
				// The FR hint selects Functional directly; any other hint, or none, selects the
				// name looked up from the stored type code. The hint is removed after use.
				if (Session["ReqType"].ToString() == "FR")
					ReqType.SelectedValue = "Functional";
				else
				{
					DBSelect_.DBSelect dbUpdate_ = new DBSelect();
					reqTypeN = dbUpdate_.GetOneRequirementType(currRequirement.RType);
					ReqType.SelectedValue = reqTypeN;
				}
				Session.Remove("ReqType");
			}
			else
			{
				DBSelect_.DBSelect dbUpdate_ = new DBSelect();
				reqTypeN = dbUpdate_.GetOneRequirementType(currRequirement.RType);
				ReqType.SelectedValue = reqTypeN;
			}

			return currRequirement;
		}

		/// <summary>
		/// Saves the form over the requirement named by Session["reqID"] and returns DBUpdate's
		/// result, which callers treat as success only when it is empty.
		/// </summary>
		private string UpdateRequirement()
		{
			string RetVal;
			int currReqID = GetRequirementID();

			
			DBSelect_.DBSelect dbSelect_ = new DBSelect();
			Requirement currRequirement = dbSelect_.GetRequirement(currReqID);
			DBUpdate_.DBUpdate dbUpdate_ = new DBUpdate();

			Requirement editRequirement = new Requirement();

			editRequirement.Description = this.Description.Text;
			editRequirement.Rational = this.Rational.Text;			
			editRequirement.Owner = this.Owner.Text;
			editRequirement.Source = this.Source.Text;
			
			string reqCode = dbSelect_.GetOneRequirementTypeCode(ReqType.SelectedItem.Value);
			// The per-type number is kept while the type is unchanged; on a type change the
			// requirement gets the next number for the new type within the current system, e.g. if
			// the highest for the new code is 7 it becomes 8. SystemID is set only in this branch.
			if (reqCode == currRequirement.RType)
			{
				editRequirement.RType = currRequirement.RType;
				editRequirement.TypeID = currRequirement.TypeID;
			}
			else
			{
				editRequirement.RType = reqCode;
				
				string currentSysName = "";
				if (Session["SystemName"] != null) 
					currentSysName = Session["SystemName"].ToString();

				int currSysId = dbSelect_.GetSystemID(currentSysName);
				editRequirement.SystemID = currSysId;
				
				int maxReqTypID = dbSelect_.GetMaxReqTypeID(currSysId,reqCode);
				editRequirement.TypeID = maxReqTypID + 1;
			}

			
			editRequirement.Stability = Stability.SelectedItem.Value;
			editRequirement.SupportMaterial = this.SupportMaterial.Text;

			// Long labels are cut to their first character, undoing PopulateAttributes' mapping:
			// "5 - very concerned" has 18 characters and Remove(1,17) leaves "5"; the same gives
			// "1" and "<" for the other long labels, while "2" to "4" are kept as they are.
			if (CustSatisfaction.SelectedItem.Value.Length.Equals(1))//because of "5 - very concerned" case
				editRequirement.Satisfaction = CustSatisfaction.SelectedItem.Value;
			else
				editRequirement.Satisfaction = CustSatisfaction.SelectedItem.Value.Remove(1,17);

			if (CustDissatisfaction.SelectedItem.Value.Length.Equals(1))//because of "5 - very concerned" case
				editRequirement.Dissatisfaction = CustDissatisfaction.SelectedItem.Value;
			else
				editRequirement.Dissatisfaction = CustDissatisfaction.SelectedItem.Value.Remove(1,17);

			
			RetVal = dbUpdate_.UpdateRequirement(editRequirement, currReqID);


			return RetVal;
		}	

		/// <summary>
		/// For Performance requirements only: saves the form, stores the chosen scope as the
		/// System, NC or UC hint that GetRequirementInfo reads, and opens EditMFC.aspx; other types
		/// go to message.aspx. On a failed save the page stays and shows an error.
		/// </summary>
		private void AddFC_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (ReqType.SelectedValue == "Performance")
			{
				
				string RetVal = UpdateRequirement();

				if (RetVal == "")
				{

					if (AddReqFor.SelectedValue == "Whole System")
						Session["ReqFor"] = "System";
					else
						if (AddReqFor.SelectedValue == "Normal Course Action")
						Session["ReqFor"] = "NC";
					else
						if (AddReqFor.SelectedValue == "Whole Use Case")
						Session["ReqFor"] = "UC";
			
					Response.Redirect("EditMFC.aspx");
				}
				else
					UpdateFailed.Text = "Error occured - please contact systems administrator.";
			}
			else
				Response.Redirect("message.aspx");
			
		}

		/// <summary>
		/// Copies, links or templates this requirement into the target the explorer stored, picking
		/// the action from the clicked button's ID. RetVal starts non-empty, so any combination not
		/// handled below, including a missing target, ends on FailedReq.aspx. Read-only users
		/// return at once.
		/// </summary>
		protected void ImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (IsReadOnlyUser())
				return;
			string RetVal = "not ok";
			
			DBSelect_.DBSelect dbSelect_ = new DBSelect();
			ReqExplorerTool reqExplTool = new ReqExplorerTool();

			int currReqID = 0;
			if (Session["reqID"] != null)
				currReqID = System.Convert.ToInt32(Session["reqID"]);

			int ucSysID = 0;
			if(Session["SystemName"] != null)
				ucSysID = dbSelect_.GetSystemID(Session["SystemName"].ToString());		

			string BeenSelectedFrom = "";
			// Tells which kind of item the requirement was picked from; only the system target
			// checks it.
			BeenSelectedFrom = Request.Params["ReqExplorerSource"];
			
			if (Session["ReqExplorerTarget"] != null)
			{
				if (Session["ReqExplorerTarget"].ToString() == "System")
				{
					if (((ImageButton)sender).ID.Equals("ImageButtonDublicate"))
					{
						// Duplicating into the system is refused when the requirement was picked
						// from a system, and linking to the system is always refused.
						if(BeenSelectedFrom.Equals("System"))
						{
							RetVal = "Error!";
						}
						else if(BeenSelectedFrom.Equals("UseCase"))
						{
							RetVal = reqExplTool.DublicateReqToSystem(currReqID, ucSysID); 
						}
						else if(BeenSelectedFrom.Equals("Action"))
						{
							RetVal = reqExplTool.DublicateReqToSystem(currReqID, ucSysID); 
						}
					}
					else if(((ImageButton)sender).ID.Equals("ImageButtonLink"))
					{
						RetVal = "Error!";
					}
					else if(((ImageButton)sender).ID.Equals("ImageButtonTemplate"))
					{
						Requirement templateReq = CopyUsingThisReqAsTemplate();
						RetVal = reqExplTool.TemplateReqToSystem(templateReq, ucSysID); 
					}
				}
				else if(Session["ReqExplorerTarget"].ToString() == "UseCase")
				{
					int ucID = 0;
					ucID = GetUseCaseID();
					if (((ImageButton)sender).ID.Equals("ImageButtonDublicate"))
					{
						RetVal = reqExplTool.DublicateReqToUC(currReqID, ucID, ucSysID); 
					}
					else if(((ImageButton)sender).ID.Equals("ImageButtonLink"))
					{
						RetVal = reqExplTool.LinkReqToUC(currReqID, ucID); 
					}
					else if(((ImageButton)sender).ID.Equals("ImageButtonTemplate"))
					{
						Requirement templateReq = CopyUsingThisReqAsTemplate();
						RetVal = reqExplTool.TemplateReqToUC(templateReq, ucID, ucSysID); 
					}
				}
				else if(Session["ReqExplorerTarget"].ToString() == "Action")
				{
					// Action targets also need the action ID and NLang from the session; missing
					// values fall back to 0 and an empty string.
					int ucID = 0;
					ucID = GetUseCaseID();

					int acID = 0;
					if (Session["acid"] != null)
						acID = System.Convert.ToInt32(Session["acid"]);
					
					string numeralLang_ = "";
					if (Session["NLang"] != null) 
						numeralLang_ = Session["NLang"].ToString();
				
					if (((ImageButton)sender).ID.Equals("ImageButtonDublicate"))
					{
						RetVal = reqExplTool.DublicateReqToAction(currReqID, ucID, numeralLang_, acID, ucSysID);
					}
					else if(((ImageButton)sender).ID.Equals("ImageButtonLink"))
					{
						RetVal = reqExplTool.LinkReqToAction(currReqID, ucID, numeralLang_, acID); 
					}
					else if(((ImageButton)sender).ID.Equals("ImageButtonTemplate"))
					{
						Requirement templateReq = CopyUsingThisReqAsTemplate();
						RetVal = reqExplTool.TemplateReqToAction(templateReq, ucID, numeralLang_, acID, ucSysID); 
					}
				}
			}

			// Any non-empty result counts as failure; on success the target is cleared so the
			// explorer row stays hidden on the next load.
			if(RetVal.Length > 0)
				Response.Redirect("FailedReq.aspx");
			else
			{
				Session.Remove("ReqExplorerTarget");
				Response.Write("<script language = Javascript>var win=window.close();</script>");
				Response.Redirect("SuccessReq.aspx");
			}
		}

		/// <summary>
		/// Builds an unsaved Requirement from the current form, with the stored domain name and the
		/// selected type code. TypeID and SystemID are left unset, and the ratings are shortened
		/// the same way as in UpdateRequirement.
		/// </summary>
		private Requirement CopyUsingThisReqAsTemplate()
		{
			int currReqID = GetRequirementID();
			
			DBSelect_.DBSelect dbSelect_ = new DBSelect();
			Requirement currRequirement = dbSelect_.GetRequirement(currReqID);

			Requirement editRequirement = new Requirement();
			ReqExplorerTool reqExplTool = new ReqExplorerTool();
			
			editRequirement.DomainName = currRequirement.DomainName;
			editRequirement.Description = this.Description.Text;
			editRequirement.Rational = this.Rational.Text;			
			editRequirement.Owner = this.Owner.Text;
			editRequirement.Source = this.Source.Text;
			
			string reqCode = dbSelect_.GetOneRequirementTypeCode(ReqType.SelectedItem.Value);
			editRequirement.RType = reqCode;
			
			editRequirement.Stability = Stability.SelectedItem.Value;
			editRequirement.SupportMaterial = this.SupportMaterial.Text;

			

			if (CustSatisfaction.SelectedItem.Value.Length.Equals(1))//because of "5 - very concerned" case
				editRequirement.Satisfaction = CustSatisfaction.SelectedItem.Value;
				
			else
				editRequirement.Satisfaction = CustSatisfaction.SelectedItem.Value.Remove(1,17);

			if (CustDissatisfaction.SelectedItem.Value.Length.Equals(1))//because of "5 - very concerned" case
				editRequirement.Dissatisfaction = CustDissatisfaction.SelectedItem.Value;
			else
				editRequirement.Dissatisfaction = CustDissatisfaction.SelectedItem.Value.Remove(1,17);

			return editRequirement;
		}


		/// <summary>
		/// Read-only users skip the save, which counts as success, so they still reach EditMFC.aspx
		/// with the scope hint set.
		/// </summary>
		protected void EditFC_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string RetVal = IsReadOnlyUser() ? "" : UpdateRequirement();

			if (RetVal == "")
			{

				if (AddReqFor.SelectedValue == "Whole System")
					Session["ReqFor"] = "System";
				else
					if (AddReqFor.SelectedValue == "Normal Course Action")
					Session["ReqFor"] = "NC";
				else
					if (AddReqFor.SelectedValue == "Whole Use Case")
					Session["ReqFor"] = "UC";
			
				Response.Redirect("EditMFC.aspx");
			}
			else
				UpdateFailed.Text = "Error occured - please contact systems administrator.";
			
		}

		protected void Cancel_Click(object sender, System.EventArgs e)
		{
			// Only closes the browser window; nothing is saved.
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}

		protected void Submit_Click(object sender, System.EventArgs e)
		{
			// The save runs only after every validator on the page, such as
			// RequiredFieldValidator1, has passed.
			if (this.Page.IsValid)
			{
				string RetVal = UpdateRequirement();

				if (RetVal == "")
				{
					Response.Redirect("SuccessReq.aspx");
				}
				else
					Response.Redirect("FailedReq.aspx");

			}
		}
	}
}

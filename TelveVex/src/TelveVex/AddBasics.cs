/*
 * Backs a web form for entering or editing the basic text of a use case (name, precis, problem
 * statement, assumptions) and its actors, keeping the working use case in session state. On first
 * load it fills the text boxes from the stored use case, lists its actors one per line, and
 * registers a client script that attaches glossary-term autocompletion to the four text fields.
 * Saving, whether by the save button or by a field's change event, inserts a new row when
 * Session["ExistingUC"] is unset, numbering it from the system's current maximum, and otherwise
 * updates the row named by Session["CurrentUCID"]. Actors are replaced as a whole: every linked
 * actor is deleted, then the text box is split and reinserted. After a successful insert the new
 * ID goes into session and ExistingUC is set, so later events in the same session take the update
 * path.
 */
namespace TelveVex 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DBSelect_ ;
	using DBInsert_;
	using DBDelete_;
	using DBUpdate_;
	using ClassComponents ;
	using System.Collections ;

	/// <summary>
	///	Web Form to add use case basics
	/// </summary>
	public class AddBasics : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.ImageButton Cancel;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		/// <summary>
		/// The four basic text boxes are read by the insert and update helpers, and the
		/// autocompletion script looks them up by these IDs, so renaming them means changing that
		/// script as well.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox UCName;
		/// <summary>
		/// Holds one actor per line, each ending in a period as written by GetActors; UpdateActors
		/// splits this text on periods, commas and semicolons.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TBoxActors;
		protected System.Web.UI.WebControls.TextBox Precis;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox ProblemStmt;
		protected System.Web.UI.WebControls.TextBox Assumptions;
		protected ReqDataGrid2 Reqdatagrid21;
		protected NFReqDataGrid NFReqDataGrid1;
		protected System.Web.UI.WebControls.ImageButton Save2;	
		protected System.Web.UI.WebControls.Label SuccConfirm;
		protected System.Web.UI.WebControls.Label FailedConfirm;
			
		#region Page Load Events

		/// <summary>
		/// Fills the form and registers autocompletion only on the first request; on postbacks the
		/// controls keep their posted values, and reloading from the database here would overwrite
		/// the user's edits before the change and click handlers read them.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				RetrieveUseCaseBasics();
				GetActors();
				EnableAutoComplete();
			}
		}
		#endregion

		#region Web Form Designer generated code

		/// <summary>
		/// Raises the <see cref="E:System.Web.UI.Control.Init"></see> event to initialize the page.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnInit(EventArgs e)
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
		#endregion

		#region Getting actors for autocompletion
		/// <summary>
		/// Returns the actor names linked to the given use case as strings, in the row order of the
		/// first table of the query result; an ID of 0 is passed to the query unchanged.
		/// </summary>
		private ArrayList GetActorsForAutoCompl(int currentUCID)
		{
			DBSelect dbSelect1 = new DBSelect();
			DataSet ds = dbSelect1.GetAllActorsWithinUC(currentUCID);
			DataTable dt = ds.Tables[0];
			
			ArrayList alUsers = new ArrayList();
			foreach(DataRow dtr in dt.Rows)
			{
				alUsers.Add(dtr["ActorName"].ToString());
			}

			return alUsers;

		}
		#endregion

		#region Getting glossaryterms for autocompletion
		/// <summary>
		/// Returns the glossary term values for the domain, system and use case as strings, in the
		/// row order of the first result table.
		/// </summary>
		private ArrayList GetGlossaryTermsForAutoCompl(int domainID, int systemID,int ucID)
		{
			DBSelect dbSelect1 = new DBSelect();
			DataSet ds = dbSelect1.GetAllTermsWithinGlossaryDS(domainID,systemID,ucID);
			DataTable dt = ds.Tables[0];
			
			ArrayList alGlossaryTerms = new ArrayList();
			foreach(DataRow dtr in dt.Rows)
			{
				alGlossaryTerms.Add(dtr["TermValue"].ToString());
			}

			return alGlossaryTerms;

		}
		#endregion

		#region Encoding text for JavaScript string literals
		private static string JsStringEncode(object value)
		{
			string s = Convert.ToString(value);
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach(char c in s)
			{
				if(char.IsLetterOrDigit(c) || c == ' ' || c == '_' || c == '-' || c == '.')
					sb.Append(c);
				else
					sb.AppendFormat("\\u{0:x4}", (int)c);
			}
			return sb.ToString();
		}
		#endregion

		#region Enable Simple Auto Complete Function
		/// <summary>
		/// Builds a startup script that loads actb.js and common.js, declares customarray with
		/// every glossary term, and calls actb on the four text boxes. Each term is written as
		/// 'term ' with a trailing space and the array ends with an empty string, so terms a and b
		/// give new Array('a ','b ','').
		/// </summary>
		private void EnableAutoComplete()
		{
			DBSelect dbSelect1 = new DBSelect();
			// Requires Session["SystemName"]; if it is missing, ToString throws here.
			int systemID = dbSelect1.GetSystemID(Session["SystemName"].ToString());

			//gets current use case ID
			int currentUCID = 0;
			// Without a current use case the ID stays 0, and that value is what the actor and
			// glossary queries receive.
			if(Session["CurrentUCID"] != null)
				currentUCID = Convert.ToInt32(Session["CurrentUCID"]);

			//get current domain id
			int domainID = GetDomainID();

			//gets ArrayList of Actors to add to String Array
			ArrayList alUsers = GetActorsForAutoCompl(currentUCID);

			//gets ArryaList of Glossaryterms to add to String Array
			ArrayList alGlossaryTerms = GetGlossaryTermsForAutoCompl(domainID, systemID, currentUCID);

			//string to add autocompletiion 
			string strAutoCompl =""; 
			strAutoCompl +="<script language=javascript src=javascript/actb.js></script>\n";
			strAutoCompl +="<script language=javascript src=javascript/common.js></script>\n";
			strAutoCompl += "<script language=JavaScript id='AutoComplete'>\n"; 
			strAutoCompl +="var customarray=new Array(";

			//adds glossaryterms to string array first
			for(int i = 0; i<alGlossaryTerms.Count;i++)
			{
				strAutoCompl = strAutoCompl + "'" + JsStringEncode(alGlossaryTerms[i]) + " ',";
			}

			// The closing empty element takes up the trailing comma left by the loop and keeps the
			// array valid when there are no terms.
			strAutoCompl += "'');";
			strAutoCompl += System.Environment.NewLine;
			strAutoCompl += "var obj1 = actb(document.getElementById('UCName'),customarray);";
			strAutoCompl += System.Environment.NewLine;
			strAutoCompl += "var obj2 = actb(document.getElementById('Precis'),customarray);";
			strAutoCompl += System.Environment.NewLine;
			strAutoCompl += "var obj3 = actb(document.getElementById('ProblemStmt'),customarray);";
			strAutoCompl += System.Environment.NewLine;
			strAutoCompl += "var obj4 = actb(document.getElementById('Assumptions'),customarray);";
			strAutoCompl += "\n</script>";


			// Registration happens only once per request under the key AutoComplete, so a second
			// call in the same request adds nothing.
			if(!IsStartupScriptRegistered("AutoComplete"))
			{
				RegisterStartupScript("AutoComplete", strAutoCompl);
			}
		}
		#endregion
		
		#region Enabling Advanced AutoCompl
		/// <summary>
		/// Works like EnableAutoComplete, but loads actb_Advanced.js and adds a parallel
		/// customarrayDescription array whose entry i is 'this is ' plus term i. Both arrays are
		/// passed to actb for each text box.
		/// </summary>
		private void EnableAutoCompleteAdvanced()
		{
			DBSelect dbSelect1 = new DBSelect();
			int systemID = dbSelect1.GetSystemID(Session["SystemName"].ToString());

			//gets current use case ID
			int currentUCID = 0;
			if(Session["CurrentUCID"] != null)
				currentUCID = Convert.ToInt32(Session["CurrentUCID"]);

			//get current domain id
			int domainID = GetDomainID();

			//gets ArrayList of Actors to add to String Array
			ArrayList alUsers = GetActorsForAutoCompl(currentUCID);

			//gets ArryaList of Glossaryterms to add to String Array
			ArrayList alGlossaryTerms = GetGlossaryTermsForAutoCompl(domainID, systemID, currentUCID);

			//string to add autocompletion 
			string strAutoCompl =""; 
			strAutoCompl +="<script language=javascript src=javascript/actb_Advanced.js></script>\n";
			strAutoCompl +="<script language=javascript src=javascript/common.js></script>\n";
			strAutoCompl += "<script language=JavaScript id='AutoComplete'>\n"; 
			strAutoCompl +="var customarray=new Array(";

			//adds glossaryterms to string array first
			for(int i = 0; i<alGlossaryTerms.Count;i++)
			{
				strAutoCompl = strAutoCompl + "'" + JsStringEncode(alGlossaryTerms[i]) + " ',";
			}


			strAutoCompl += "'');";
			strAutoCompl +="var customarrayDescription=new Array(";

			//adds glossaryterms to string array first
			for(int i = 0; i<alGlossaryTerms.Count;i++)
			{
				strAutoCompl = strAutoCompl + "'this is " + JsStringEncode(alGlossaryTerms[i]) + " ',";
			}

			strAutoCompl += "'');";

			strAutoCompl += System.Environment.NewLine;
			strAutoCompl += "var obj1 = actb(document.getElementById('UCName'),customarray,customarrayDescription);";
			strAutoCompl += System.Environment.NewLine;
			strAutoCompl += "var obj2 = actb(document.getElementById('Precis'),customarray,customarrayDescription);";
			strAutoCompl += System.Environment.NewLine;
			strAutoCompl += "var obj3 = actb(document.getElementById('ProblemStmt'),customarray,customarrayDescription);";
			strAutoCompl += System.Environment.NewLine;
			strAutoCompl += "var obj4 = actb(document.getElementById('Assumptions'),customarray,customarrayDescription);";
			strAutoCompl += "\n</script>";


			if(!IsStartupScriptRegistered("AutoComplete"))
			{
				RegisterStartupScript("AutoComplete",strAutoCompl);
			}
		}

		#endregion

		#region Getting DomainID from session
		/// <summary>
		/// Looks up the domain ID for Session["DomainName"], passing an empty name when the session
		/// has none; the ID returned for an empty or unknown name is whatever DBSelect.GetDomainID
		/// gives.
		/// </summary>
		private int GetDomainID()
		{
			DBSelect selectDB = new DBSelect();
			
			//getting the domain selected from the previous page
			string domainName ="";
			if(Session["DomainName"] != null)
				domainName = Session["DomainName"].ToString();
			
			//retrieving the domain ID
			int domainID = selectDB.GetDomainID(domainName);
			
			return domainID;
		}
		#endregion

        #region Methods
        /// <summary>
        /// Retrieving use case details to display on screen
        /// </summary>
        public void RetrieveUseCaseBasics()
        {
            // A new use case has no CurrentUCID yet, so the text boxes are left empty.
            if (Session["CurrentUCID"] != null)
            {
                DBSelect db = new DBSelect();
                int currentUCID = Convert.ToInt32(Session["CurrentUCID"]);

                UseCase uc = db.GetUseCase(currentUCID);

                UCName.Text = uc.UseCaseName;
                Precis.Text = uc.Precis;
                ProblemStmt.Text = uc.ProblemStmt;
                Assumptions.Text = uc.Assumptions;
            }
        }
		#endregion

		#region GetActors
		/// <summary>
		/// Writes each actor name followed by a period and a newline, so actors A and B show as
		/// "A.\nB.\n"; the period lets UpdateActors split the text back into names.
		/// </summary>
		private void GetActors()
		{
			if(Session["CurrentUCID"] != null)
			{
				DBSelect dbSelect1 = new DBSelect();
				DataSet ds = dbSelect1.GetAllActorsWithinUC(Convert.ToInt32(Session["CurrentUCID"]));
				DataTable dt = ds.Tables[0];

				string users = "";
				foreach(DataRow dtr in dt.Rows)
				{
					users += dtr["ActorName"].ToString();
					users +=".";
					users +="\n";
				}
				TBoxActors.Text = users;					
			}
		}
		#endregion

		#region Insert & Update UseCases

		#region GetUseCaseID
		/// <summary>
		/// Gets the highest use case ID in the system. For a new use case the system comes from
		/// Session["SystemName"]; for an existing one it comes from the stored use case's SysID.
		/// Callers add 1 to get the next number.
		/// </summary>
		private int GetMaxUseCaseID()
		{
			DBSelect db = new DBSelect();

			int systemID = 0;

			if(Session["ExistingUC"] ==null)
			{
				systemID = db.GetSystemID(Session["SystemName"].ToString());
			}
			else
			{
				UseCase uc = db.GetUseCase(Convert.ToInt32(Session["CurrentUCID"]));
				systemID = uc.SysID;
			}

			int max = db.GetMaxUseCaseID(systemID);

			return max;
		}
		#endregion 

		#region Insert into DataBase
		/// <summary>
		/// Inserts a use case numbered currentUcID + 1, built from the four text boxes plus the
		/// session's domain and system; with a maximum of 7 the new row gets 8.
		/// Session["DomainName"] must be set. An empty message from InsertUseCaseBasics means
		/// success, and any other message means failure.
		/// </summary>
		private bool InsertUseCase(int currentUcID)
		{
			DBSelect db = new DBSelect();
			UseCase uc = new UseCase();

			uc.DomainName = Session["DomainName"].ToString();
			uc.UseCaseID = currentUcID + 1;
			uc.UseCaseName = UCName.Text;
			uc.Precis = Precis.Text;
			uc.ProblemStmt = ProblemStmt.Text;
			uc.Assumptions = Assumptions.Text;
			uc.SysID = db.GetSystemID(Session["SystemName"].ToString());

			DBInsert idb = new DBInsert();
			string msg = idb.InsertUseCaseBasics(uc);

			bool success;

			//if successful
			if(msg =="")
				success = true;
				//if failed
			else
				success = false;

			return success;

		}
		#endregion

		#region Update to Database
		/// <summary>
		/// Sends only the four text fields, so domain and system stay as stored; an empty message
		/// from UpdateUseCaseBasics counts as success.
		/// </summary>
		private bool UpdateUseCase(int currentUCID)
		{
			UseCase uc = new UseCase();

			uc.UseCaseName = UCName.Text;
			uc.Precis = Precis.Text;
			uc.ProblemStmt = ProblemStmt.Text;
			uc.Assumptions = Assumptions.Text;

			DBUpdate ud = new DBUpdate();
			string msg = ud.UpdateUseCaseBasics(uc,currentUCID);

			bool success;

			//update Successful
			if(msg =="")
				success = true;
				//if update failed
			else
				success = false;

			return success;

		}
		#endregion

		#region Update Actors
		/// <summary>
		/// Replaces the actor set of a use case. Every actor currently linked is deleted by its
		/// ActorID, then the text box is split on periods, commas and semicolons into a SortedList
		/// and each entry becomes a new actor linked to the use case. The method returns true only
		/// if every insert left the message empty.
		/// </summary>
		private bool UpdateActors(int currentUCID)
		{
			DBSelect db = new DBSelect();

			DataSet ds = db.GetAllActorsWithinUC(currentUCID);

			//if there are previous Actors in DB
			if(ds.Tables[0].Rows.Count !=0)
			{
				DBDelete dd = new DBDelete();
				DataTable dt = ds.Tables[0];
				
				foreach(DataRow dtr in dt.Rows)
				{
					int actorID =  Convert.ToInt32(dtr["ActorID"]);
					bool succ = dd.DeleteActor(actorID);
				}
			}

			//filling new actors from TextBox into db
			DBInsert dbInsert1 = new DBInsert();
			char[] delimiter = new char[] {'.', ',',';' };
			
			WordProcessing wp = new WordProcessing();
			// The loop below reads values with GetByIndex, so actors are inserted in the
			// SortedList's key order.
			SortedList al = wp.SeperateStringByChar(this.TBoxActors.Text, delimiter);
			
			int actorIDmax = 0;
			string insert ="";
			string insertActor = "";
			string msg = "";

			//msg has to be "" or else it is not saved to database
			for (int i=0;i<al.Count;i++)
			{
				// The first non-empty message from either insert stops the loop, so later entries
				// are not written.
				if(msg == "" )
				{
					// This is read again on every pass because each new actor raises the maximum,
					// so consecutive actors get increasing IDs (max 12 gives 13, then 14).
					actorIDmax = db.GetMaxActorID();
					//if not end of line
					if(!al[i].ToString().Equals('\n'))
					{
						insert = dbInsert1.InsertActors(actorIDmax+1, al.GetByIndex(i).ToString());
						msg += insert; //add to msg

						// The link to the use case is written only when the actor row was inserted
						// without a message.
						if(msg == "")
						{
							insertActor = dbInsert1.InsertActorsWithinUC(currentUCID, actorIDmax+1);
							msg +=insertActor;
						}
						else
							break;
					}
				}
				else
					break;
			}

			bool success;
			//if successful
			if(msg == "")
				success = true;
			//failed
			else
				success = false;

			return success;
		}
		#endregion

		
		#endregion

		#region Save Data to DB
		
		/// <summary>
		/// saves first time and updates subsequent details
		/// </summary>
		protected void Save2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Runs only when the page validators pass. Both paths report their result by writing a
			// script that opens SuccessUC.aspx or FailedUC.aspx in a popup window.
			if(Page.IsValid)
			{
				try
				{
					if(Session["ExistingUC"] ==null)
					{
						int ucID = GetMaxUseCaseID();
						bool SuccessInsertUCBasics = this.InsertUseCase(ucID);

						//if successful
						if(SuccessInsertUCBasics)
						{
							int newUCID;
							DBSelect db = new DBSelect();

							// The two-argument GetUseCase returns an int that is used from here on
							// as the new use case's ID. It is found from the number just assigned
							// and the system.
							newUCID = db.GetUseCase(ucID+1,db.GetSystemID(Session["SystemName"].ToString()));

							bool SuccessUpdateActors = UpdateActors(newUCID);
							//if successful
							if(SuccessUpdateActors)
							{
								// Session is updated only after both the insert and the actors
								// succeed. A failure at either step leaves ExistingUC unset, so
								// the next click inserts again.
								Session["CurrentUCID"] = Session["SelectedUCID"] = newUCID;
								Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
								Session["ExistingUC"]="true";
							}
							else
								Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
							
						}
						else
							Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
					}//end if
					//update
					else
					{
						// An existing use case updates its basics first; its actors are rewritten
						// only if that update succeeded.
						bool SuccessUpdateUCBasics = this.UpdateUseCase(Convert.ToInt32(Session["CurrentUCID"]));
                        
						//if successful
						if(SuccessUpdateUCBasics)
						{
							bool SuccessUpdateActors = UpdateActors(Convert.ToInt32(Session["CurrentUCID"]));
							//if true
							if(SuccessUpdateActors)
								Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
							else
								Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
						}
						else
							Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
					}
				}
				catch(Exception ex)
				{
					// Any exception from either path puts its full text in Session["ErrorMsg"]
					// before ErrorPage.aspx is opened in the popup.
					Session["ErrorMsg"]=ex.ToString();
					Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
				}
			}

		}
		#endregion

		#region Edit ListView
		/// <summary>
		/// Adds a placeholder entry (ID, empty name) for a use case to Session["curUserInfo"], a
		/// SortedList keyed by domain ID that holds DomainComp objects. IsSameAsSystemInSession
		/// receives only the list element, so the system ID it compares with is placed in
		/// Session["sysID"] for the search and removed afterwards. The entry is added only if
		/// Contains finds no equal one.
		/// </summary>
		private void AddUsecaseToUserInfoSession(int domainID, int systemID, int ucID)
		{
			if(Session["curUserInfo"] != null)
			{
				SortedList sortedList = (SortedList)Session["curUserInfo"];
				// A domain ID that is not in the list gives null here, and the Systems access on
				// the next line then throws.
				DomainComp currDomain = (DomainComp)sortedList[domainID];
				Session["sysID"] = systemID;
				int systemIndex = currDomain.Systems.FindIndex(this.IsSameAsSystemInSession);
				if(systemIndex > -1)
				{
					SystemComp currSystem = currDomain.Systems[systemIndex];
					UseCaseComp currUsecase = new UseCaseComp();
					currUsecase.UseCaseID = ucID;
					currUsecase.UseCaseName = string.Empty;
					if(currSystem.Usecases != null)
					{
						if(!currSystem.Usecases.Contains(currUsecase))
							currSystem.Usecases.Add(currUsecase);
					}
					else
					{
						currSystem.Usecases = new System.Collections.Generic.List<UseCaseComp>();
						currSystem.Usecases.Add(currUsecase);
					}

					// The domain is removed and added again under the same key, then the list is
					// written back to session.
					sortedList.Remove(domainID);
					sortedList.Add(domainID,currDomain);
				}
				Session.Remove("sysID");
				Session["curUserInfo"] = sortedList;
			}
		}

		/// <summary>
		/// Predicate for FindIndex. It returns true only when Session["sysID"] is set and equals
		/// this system's ID; with no sysID nothing matches and FindIndex returns -1.
		/// </summary>
		private bool IsSameAsSystemInSession(SystemComp system)
		{
			if(Session["sysID"] != null)
				if(system.SystemID.Equals(Convert.ToInt32(Session["sysID"])))
					return true;
				else
					return false;
			else
				return false;
		}

		/// <summary>
		/// Predicate for FindIndex. It returns true only when Session["ucID"] is set and equals
		/// this use case's ID.
		/// </summary>
		private bool IsSameAsUsecaseInSession(UseCaseComp usecase)
		{
			if(Session["ucID"] != null)
				if(usecase.UseCaseID.Equals(Convert.ToInt32(Session["ucID"])))
					return true;
				else
					return false;
			else
				return false;
		}

		/// <summary>
		/// Renames the cached entry for the given domain, system and use case. Both IDs reach the
		/// predicates through Session["sysID"] and Session["ucID"]. A system without a Usecases
		/// list gives index -1, and nothing is renamed when the system or the use case is not
		/// found.
		/// </summary>
		private void EditUsecaseInUserInfoSession(int domainID, int systemID, int ucID, string ucName)
		{
			if(Session["curUserInfo"] != null)
			{
				SortedList sortedList = (SortedList)Session["curUserInfo"];
				DomainComp currDomain = (DomainComp)sortedList[domainID];
				Session["sysID"] = systemID;
				int systemIndex = currDomain.Systems.FindIndex(this.IsSameAsSystemInSession);
				if(systemIndex > -1)
				{
					SystemComp currSystem = currDomain.Systems[systemIndex];
					Session["ucID"] = ucID;
					int usecaseIndex = currSystem.Usecases == null ? -1 : currSystem.Usecases.FindIndex(this.IsSameAsUsecaseInSession);
					if(usecaseIndex > -1)
					{
						UseCaseComp currUsecase = currSystem.Usecases[usecaseIndex];
						currUsecase.UseCaseName = ucName;
						sortedList.Remove(domainID);
						sortedList.Add(domainID,currDomain);
					}
				}
				// When curUserInfo exists, both temporary keys are removed whether or not a match
				// was found.
				Session.Remove("sysID");
				Session.Remove("ucID");
				Session["curUserInfo"] = sortedList;
			}
		}
		#endregion 

		#region Attribute TextChanged
		/// <summary>
		/// Saves as soon as the precis, problem statement or assumptions change. A new use case is
		/// inserted and its ID recorded in session, then it is linked with an empty name to the
		/// current user and to every user in the administrator role, added to the cached user info,
		/// and given a glossary. An existing one gets its four text fields updated.
		/// </summary>
		private void AttributeTextChanged()
		{
			//if its a new entry
			if(Session["ExistingUC"] ==null)
			{
				int ucID = GetMaxUseCaseID();
				bool SuccessInsertUCBasics = this.InsertUseCase(ucID);

				//if successful
				if(SuccessInsertUCBasics)
				{
					int newUCID;
					DBSelect db = new DBSelect();
					DBInsert idb = new DBInsert();
					// dbIns, built with "useradmin", writes the user links; idb, built without an
					// argument, writes the glossary.
					DBInsert dbIns = new DBInsert("useradmin");

					newUCID = db.GetUseCase(ucID+1,db.GetSystemID(Session["SystemName"].ToString()));
					Session["CurrentUCID"] = Session["SelectedUCID"] = newUCID;
					Session["ExistingUC"]="true";
					int systemID = db.GetSystemID(Session["SystemName"].ToString());

					// Membership.GetUser returns null for a name it cannot find, and reading
					// ProviderUserKey then throws.
					dbIns.InsertUsecaseLinkedToUser(System.Web.Security.Membership.GetUser(System.Web.HttpContext.Current.User.Identity.Name).ProviderUserKey.ToString(),
						newUCID,"",systemID);

					string[] administrators = System.Web.Security.Roles.GetUsersInRole("administrator");
					foreach(string admin in administrators)
						dbIns.InsertUsecaseLinkedToUser(System.Web.Security.Membership.GetUser(admin).ProviderUserKey.ToString(),newUCID,"",systemID);

					AddUsecaseToUserInfoSession(GetDomainID(),systemID,newUCID);
					string msgg= idb.InsertGlossaryForUC(newUCID);

				}
			}
			//if the change is to existing entry
			else
			{
				bool SuccessUpdateUCBasics = this.UpdateUseCase(Convert.ToInt32(Session["CurrentUCID"]));
			}

			//renew autocompletion
			EnableAutoComplete();
		}

		//variation above so that we can insert into previous and/or put in the usecasename for insertUsecaseToUserTable.
		private void AttributeTextChanged(string ucName)
		{
			// Overload used for the name field. It works like the other one, but stores ucName on
			// the current user's link and also links the project managers tied to that user. For
			// an existing use case it also updates the user's link name and renames the cached
			// entry.
			DBSelect db = new DBSelect();
			int systemID = db.GetSystemID(Session["SystemName"].ToString());
			// Resolved up front because both branches need the current user's membership key.
			string membershipUserIDStr = System.Web.Security.Membership.GetUser(System.Web.HttpContext.Current.User.Identity.Name).ProviderUserKey.ToString();
			
			//if its a new entry
			if(Session["ExistingUC"] ==null)
			{
				int ucID = GetMaxUseCaseID();
				bool SuccessInsertUCBasics = this.InsertUseCase(ucID);

				//if successful
				if(SuccessInsertUCBasics)
				{
					int newUCID;
					DBInsert idb = new DBInsert();
					DBInsert idb1 = new DBInsert("useradmin");

					newUCID = db.GetUseCase(ucID+1,db.GetSystemID(Session["SystemName"].ToString()));
					Session["CurrentUCID"] = Session["SelectedUCID"] = newUCID;
					Session["ExistingUC"]="true";
					idb1.InsertUsecaseLinkedToUser(membershipUserIDStr,newUCID,ucName,systemID);

					string[] administrators = System.Web.Security.Roles.GetUsersInRole("administrator");
					foreach(string admin in administrators)
					{
						idb1.InsertUsecaseLinkedToUser(System.Web.Security.Membership.GetUser(admin).ProviderUserKey.ToString(),newUCID,"",systemID);
					}

					DBSelect dbSel = new DBSelect("useradmin");
					// The manager IDs are passed back to Membership.GetUser as provider keys to
					// get each manager's own key.
					System.Collections.Generic.List<object> userIDs = dbSel.GetProjectManagersLinkedToUser(System.Web.Security.Membership.GetUser(System.Web.HttpContext.Current.User.Identity.Name).ProviderUserKey);
					if(userIDs.Count > 0)
					{
						foreach(object objID in userIDs)
							idb1.InsertUsecaseLinkedToUser(System.Web.Security.Membership.GetUser(objID).ProviderUserKey.ToString(),newUCID,"",systemID);
					}
						
					AddUsecaseToUserInfoSession(GetDomainID(),systemID,newUCID);

					string msgg= idb.InsertGlossaryForUC(newUCID);

				}
			}
			//if the change is to existing entry
			else
			{
				bool SuccessUpdateUCBasics = this.UpdateUseCase(Convert.ToInt32(Session["CurrentUCID"]));
				DBUpdate dbU = new DBUpdate("useradmin");
				// Only the current user's link gets the new name; administrator and manager links
				// keep the empty name they were inserted with.
				dbU.UpdateUsecaseLinkedToUser(membershipUserIDStr,Convert.ToInt32(Session["CurrentUCID"]),ucName);
				EditUsecaseInUserInfoSession(GetDomainID(),systemID,Convert.ToInt32(Session["CurrentUCID"]),ucName);
			}

			//renew autocompletion
			EnableAutoComplete();
		}

		/// <summary>
		/// Saves when the actors box changes. For a new use case the session keys and the glossary
		/// are set only after both the insert and the actor write succeed, and unlike the attribute
		/// handlers it adds no user links or cached user info. For an existing use case the actors
		/// are rewritten only after the basics update succeeds.
		/// </summary>
		private void ActorsTextChanged()
		{
			//if its a new entry
			if(Session["ExistingUC"] ==null)
			{
				int ucID = GetMaxUseCaseID();
				bool SuccessInsertUCBasics = this.InsertUseCase(ucID);

				//if successful
				if(SuccessInsertUCBasics)
				{
					int newUCID;
					DBSelect db = new DBSelect();
					newUCID = db.GetUseCase(ucID+1,db.GetSystemID(Session["SystemName"].ToString()));
					bool SuccessUpdateActors = UpdateActors(newUCID);

					//if successful
					if(SuccessUpdateActors)
					{
					
						DBInsert idb = new DBInsert();
						Session["CurrentUCID"] = Session["SelectedUCID"] = newUCID;
						Session["ExistingUC"]="true";
						string msgg= idb.InsertGlossaryForUC(newUCID);

					}
				}
			}
			//if the change is to existing entry
			else
			{
				bool SuccessUpdateUCBasics = this.UpdateUseCase(Convert.ToInt32(Session["CurrentUCID"]));
				//if successful
				if(SuccessUpdateUCBasics)
				{
					bool SuccessUpdateActors = UpdateActors(Convert.ToInt32(Session["CurrentUCID"]));
				}
			}
			//renew autocompletion
			EnableAutoComplete();
		}
		#endregion

		#region TextChanged

		/// <summary>
		/// Only the name field passes its text, so the current user's link records the use case
		/// name.
		/// </summary>
		protected void UCName_TextChanged(object sender, System.EventArgs e)
		{
			AttributeTextChanged(UCName.Text);
		}

		protected void TBoxActors_TextChanged(object sender, System.EventArgs e)
		{
			ActorsTextChanged();
		}

		/// <summary>
		/// Precis, problem statement and assumptions share the overload that takes no name.
		/// </summary>
		protected void Precis_TextChanged(object sender, System.EventArgs e)
		{
			AttributeTextChanged();
		}

		protected void ProblemStmt_TextChanged(object sender, System.EventArgs e)
		{
			AttributeTextChanged();
		}

		protected void Assumptions_TextChanged(object sender, System.EventArgs e)
		{
			AttributeTextChanged();
		}
		#endregion

	}
}

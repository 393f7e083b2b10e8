/*
 * A user control lists the use cases of the system named in session, shows only those linked to
 * the current user, and lets the user open, add, delete or import a use case. Page_Load binds the
 * grid on the first request and hides controls by role. The grid's edit and delete commands turn a
 * row into database keys and act on them; edit also sets session values and redirects. During
 * init, a file path left in Session["ImportedUseCaseFilePath"] starts an import. The import parses
 * the file's XML text into use case fields, actions and requirements, stores them through
 * DBInsert, and links the result to users. The short-lived session keys "ucID" and "sysID" carry
 * values into the FindIndex predicates, which accept only one argument.
 */
namespace TelveVex {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DBInsert_;
	using DBSelect_;
	using DBDelete_;
	using System.Text.RegularExpressions;
	using ClassComponents;
	using skmDataGrid;

	/// <summary>
	///		Summary description for UseCase_DataGrid.
	/// </summary>
	public class UseCaseDataGrid : System.Web.UI.UserControl {
        protected System.Web.UI.WebControls.Label NoSystem;
        /// <summary>
        /// Column 0 holds the database primary key and column 2 the id shown to the user. Column 3
        /// holds the use case name, and column 7 is hidden for most roles.
        /// </summary>
        protected PrettyDataGrid PrettyDataGrid1;
        protected System.Web.UI.WebControls.Label lblNewUC;
        protected System.Web.UI.WebControls.ImageButton AddUC;
        protected System.Web.UI.WebControls.ImageButton Del;
        protected System.Web.UI.WebControls.Label text;

        protected System.Web.UI.WebControls.Label lblImportUC;
        protected System.Web.UI.WebControls.ImageButton ImportUC;
        protected System.Web.UI.WebControls.Label downloaductemp;

        protected System.Web.UI.WebControls.ImageButton Imagebutton3;
        protected System.Web.UI.WebControls.ImageButton DelUC;

		/// <summary>
		/// Binding happens only on the first request, so postback command handlers see the rows
		/// restored from view state. The role check runs on every request. Any exception is stored
		/// in Session["ErrorMsg"], and a script opens ErrorPage.aspx in a popup.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e) {
			try {
				if(!Page.IsPostBack) {
					BindGrid("UCID");
				}
				CheckUsersRole();
			} catch(Exception err) {
				Session["ErrorMsg"] = err.ToString();
				Response.Write("<script language = Javascript> " +
					"var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} " +
					"var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs GetImportedUseCaseFileName before Page_Load. On a first
		/// request, a use case imported here is therefore already in the database when BindGrid
		/// runs.
		/// </summary>
		protected override void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.PrettyDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand);
			this.AddUC.Click += new System.Web.UI.ImageClickEventHandler(this.AddUC_Click);

			GetImportedUseCaseFileName();
		}
		#endregion

		/// <summary>
		/// The first list covers eight roles and hides grid column 7 for each of them. The second
		/// list covers five of those roles and also hides the add and import labels and buttons.
		/// "Read &amp; Write" users lose column 7 but can still add, and users in none of the roles
		/// keep every control.
		/// </summary>
		private void CheckUsersRole() {
			if(HttpContext.Current.User.IsInRole("Read & Write") || HttpContext.Current.User.IsInRole("Read & Write (TelveVex only)") || HttpContext.Current.User.IsInRole("Reqts only") ||
				HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)") || HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") ||
				HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)") || HttpContext.Current.User.IsInRole("Read & Write (UC & Reqts only)")) {
					PrettyDataGrid1.Columns[7].Visible = false;
			}

			if(HttpContext.Current.User.IsInRole("Reqts only") || HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)") ||
				HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") || HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)")) {
				lblNewUC.Visible = false;
				lblImportUC.Visible = false;
				text.Visible = false;
				AddUC.Visible = false;
                ImportUC.Visible = false;
			}
		}


		/// <summary>
		/// The "OpenNewWin" key registers the Start(page,w,h) popup script only once per page. The
		/// braces are doubled because the string is interpolated ($@), so {{ and }} come out as
		/// literal braces.
		/// </summary>
		protected override void OnPreRender(EventArgs e) {
			base.OnPreRender (e);

			//Javascript function for opening a new window (When you start a new UC)
			if (!this.Page.IsClientScriptBlockRegistered("OpenNewWin"))
				this.Page.RegisterClientScriptBlock("OpenNewWin", $@"<script language=""JavaScript"">
				<!--
				function Start(page,w,h) 
				{{
					OpenWin = this.open(page, '_blank','toolbar=no,menubar=no,' +
						'location=no,scrollbars=no,resizable=no,' +
						'directories=no,status=no,width='+w+',height='+h+'');    
					}}
				
				// -->
				</script>");
		}

		private void BindGrid(string strSort) {
			lblNewUC.Text = "add new Use Case...";
			lblImportUC.Text = "import new Use Case...";
			downloaductemp.Text = "download UC template...";

			// A missing or empty SystemName hides the grid and the add controls and shows a prompt
			// instead of querying the database.
			string sysName = "";
			if(Session["SystemName"] != null) sysName = Session["SystemName"].ToString();

			if(sysName.Equals("")) {
				PrettyDataGrid1.Visible = false;
				NoSystem.Text = "Please select a system first!";
				AddUC.Visible = false;
				lblNewUC.Visible = false;
			} else {
				DBSelect dbAccess = new DBSelect();
				int sID = dbAccess.GetSystemID(sysName);
				// EditCommand later reads Session["SystemID"] to turn the displayed id into a
				// primary key.
				Session["SystemID"] = sID;
				DataSet ds = dbAccess.GetAllUseCasesDS(sID);

				// With no use cases, one placeholder row (column 4 set to empty) is added so the
				// grid still renders. The hidden columns, disabled row selection and header text
				// on column 2 make that header read as an instruction.
				if(ds.Tables[0].Rows.Count == 0) {
					//Dummy data
					for(int i = 0; i < 1; i++) {
						DataRow dr = ds.Tables[0].NewRow();
						dr[4] = "";
						ds.Tables[0].Rows.Add(dr);
					}
					PrettyDataGrid1.Columns[0].Visible = false;
					PrettyDataGrid1.Columns[1].Visible = false;
					PrettyDataGrid1.Columns[3].Visible = false;
					PrettyDataGrid1.Columns[4].Visible = false;
					PrettyDataGrid1.Columns[7].Visible = false;
					PrettyDataGrid1.RowSelectionEnabled = false;
					PrettyDataGrid1.Columns[2].HeaderText = "Currently no use cases stored. Please select the '+' symbol to add a new use case!";
					PrettyDataGrid1.DataSource = ds;
					PrettyDataGrid1.DataBind();
				} else {
					// Use cases linked to the current user come from the "useradmin" database. A
					// null list skips filtering, so every row of the system is shown.
					DBSelect dbAccessForUserLinkedToUC = new DBSelect("useradmin");
					List<UseCaseComp> usecaseLinkedToUsers = dbAccessForUserLinkedToUC.GetUsecasesLinkedToUser(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey.ToString(), sID);
					if (usecaseLinkedToUsers != null) {
						DataTable dt = ds.Tables[0];
						// The loop runs backwards so a removal does not shift rows not yet
						// visited. With rows 0..2, removing row 2 leaves rows 0 and 1 at the same
						// indexes.
						for (int i = dt.Rows.Count-1; i >= 0; i--) {
							DataRow dr = dt.Rows[i];
							// Session["ucID"] passes this row's UCID to IsSameAsUsecaseInSession.
							// The key is removed after the loop.
							Session["ucID"] = Convert.ToInt32(dr["UCID"]);
							int index = usecaseLinkedToUsers.FindIndex(IsSameAsUsecaseInSession);
							if (index == -1) dt.Rows.Remove(dr);
						}
						Session.Remove("ucID");
					}
					PrettyDataGrid1.AutoGenerateColumns = false;
					PrettyDataGrid1.DataSource = ds;
					PrettyDataGrid1.DataBind();
					// Column 0 is hidden only from display; DeleteCommand still reads the primary
					// key from Cells[0].
					PrettyDataGrid1.Columns[0].Visible = false;
				}
			}
		}

		/// <summary>
		/// Returns true only when Session["ucID"] is set and equals the use case's UseCaseID.
		/// Without the key it returns false, so FindIndex yields -1.
		/// </summary>
		private bool IsSameAsUsecaseInSession(UseCaseComp usecase) {
			if (Session["ucID"] != null) 
				if (usecase.UseCaseID.Equals(Convert.ToInt32(Session["ucID"]))) return true;
				else return false;
			else return false;
		}

		/// <summary>
		/// The id the user sees (cell 2) is converted to the database primary key using
		/// Session["SystemID"]. The key is stored in both UCID and SelectedUCID. Service Discovery
		/// roles go to PreRequest/StartForm.aspx without ending the response. Other roles get the
		/// name, domain, edit source and an "Edit" flag, then go to TelvevexStartForm.aspx. A
		/// missing DomainName throws, which lands in the catch and opens the error popup.
		/// </summary>
		public void PrettyDataGrid1_EditCommand(Object source, DataGridCommandEventArgs e) {
			try {
				DBSelect dbSelect = new DBSelect();
				int ucId = Convert.ToInt32(e.Item.Cells[2].Text); //This is the id shown to the user
				int uc_PrimKey = dbSelect.GetUCPrimaryKeyID(Convert.ToInt32(Session["SystemID"]), ucId);
				if(Session["SelectedUCID"] != null) Session.Remove("SelectedUCID");
				Session["UCID"] = Session["SelectedUCID"] = uc_PrimKey; //This is the id actually used in the database
				if(HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") || HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)")) {
					Session["TriggerForPreEddie"] = "UseCase";
					if (Session["CurrentUCID"] != null || Session["UCID"] != null) Response.Redirect("PreRequest/StartForm.aspx", false);
				} else  {
					Session["UCName"] = e.Item.Cells[3].Text;
					Session["DomName"] = Session["DomainName"].ToString();
					Session["src"] = "EditManagement.aspx";
					Session["Edit"] = "true";
					Response.Redirect("TelvevexStartForm.aspx");
				}
			} catch(Exception err) {
				Session["ErrorMsg"] = err.ToString();
				Response.Write("<script language = Javascript> " +
					"var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} " +
					"var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}
		}

		/// <summary>
		/// Removing DomName, UCID and Edit stops the start form from reusing a previously opened
		/// use case. Only src tells it to add.
		/// </summary>
		private void AddUC_Click(Object sender, System.Web.UI.ImageClickEventArgs e) {
			Session["src"] = "AddManagement.aspx";
			Session.Remove("DomName");
			Session.Remove("UCID");
			if(Session["Edit"] != null) Session.Remove("Edit");
			Response.Redirect("TelvevexStartForm.aspx");
		}


		/// <summary>
		/// Only opens the upload popup. The import itself runs in GetImportedUseCaseFileName
		/// whenever Session["ImportedUseCaseFilePath"] holds a path during init.
		/// </summary>
		protected void ImportUC_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			Response.Write("<script language = Javascript> " +
				"var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} " +
				"var win=window.open('UploadFile.aspx','big','width=320,height=110,resizable=yes','true');</script>");
		}

		private void PrettyDataGrid1_DeleteCommand(Object source, DataGridCommandEventArgs e) {
			try {
				DBDelete dbDelete = new DBDelete();
				// The use case is deleted first, then its user links in the "useradmin" database,
				// and the grid is rebound to drop the row.
				int ucId = Convert.ToInt32(e.Item.Cells[0].Text); //This is the id actually used in the database
				dbDelete.DeleteUseCase(ucId);

				DBDelete dbDeletionLinkUserToUsecase = new DBDelete("useradmin");
				bool deletedRow = dbDeletionLinkUserToUsecase.DeleteUsecaseLinkedToAnyUser(ucId);

				BindGrid("UCID");
				PrettyDataGrid1.RowClickEventCommandName = "Edit"; //Needs to be set because of the deletion of rows; The row which was behind the deleted one inherits the RowClickEventCommandName
			} catch(Exception err) {
				Session["ErrorMsg"] = err.ToString();
				Response.Write("<script language = Javascript> " +
					"var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} " +
					"var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}
		}

		protected void PrettyDataGrid1_SelectedIndexChanged(object sender, EventArgs e) {
			
		}

		/// <summary>
		/// Exact, case-sensitive match against the 16 section labels. During import, each matched
		/// label moves parsed text into the next field slot. "Normal Course" is tested separately
		/// before this result is used.
		/// </summary>
		private bool CheckUseCaseValue(String value) {
			switch(value) {
				case "Name":
					return true;
				case "Use Case ID":
					return true;
				case "Author":
					return true;
				case "Date":
					return true;
				case "Source":
					return true;
				case "Actors":
					return true;
				case "Problem statement":
					return true;
				case "Precis":
					return true;
				case "Added Value":
					return true;
				case "Justification":
					return true;
				case "Triggering event":
					return true;
				case "Preconditions":
					return true;
				case "Assumptions":
					return true;
				case "Successful end states":
					return true;
 				case "Unsuccessful end states":
					return true;
				case "Normal Course":
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Accepts exactly the 16 requirement type codes that also key reqTypeTable in the import.
		/// </summary>
		private bool CheckReqType(String value) {
			switch(value) {
				case "FR":
					return true;
				case "PR":
					return true;
				case "UR":
					return true;
				case "IR":
					return true;
				case "AR":
					return true;
				case "MR":
					return true;
				case "PTR":
					return true;
				case "RR":
					return true;
				case "SR":
					return true;
				case "SFR":
					return true;
				case "RCR":
					return true;
				case "DR":
					return true;
				case "TR":
					return true;
				case "SCA":
					return true;
				case "AD":
					return true;
				case "ACR":
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// The session path is cleared before parsing, so each path is processed at most once, even
		/// if parsing throws. A path whose file no longer exists is dropped silently.
		/// </summary>
		private void GetImportedUseCaseFileName() {
			if(Session["ImportedUseCaseFilePath"] != null) {
				String fName = Session["ImportedUseCaseFilePath"].ToString();
				Session["ImportedUseCaseFilePath"] = null;

				System.IO.FileInfo fi = new System.IO.FileInfo(fName);

				if(fi.Exists) {
					System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
					// A null XmlResolver stops Load from fetching external resources referenced by
					// the document.
					xDoc.XmlResolver = null;
					xDoc.Load(fName);
					// Parsing treats the document as a flat, ordered list of the inner texts of
					// its w:t elements.
					System.Xml.XmlNodeList xNodeList = xDoc.GetElementsByTagName("w:t");
					// Fifteen slots start empty so appending and Trim never meet null.
					String[] usecase = new String[15];
					for(int k = 0; k < usecase.Length; k++) usecase[k] = "";
					bool finished;
					int ucValueCount = 0;
					int goon = 0, i;


					// Scanning starts at element 2. Text before the first label goes into slot 0,
					// and text after the k-th label goes into slot k, each piece prefixed with a
					// space. Example: [t0, t1, "Order", "Name"] puts " Order" in slot 0, and
					// "Name" raises the counter to 1.
					for(i = 2; i < xNodeList.Count; i++) {
						finished = CheckUseCaseValue(xNodeList[i].InnerText);
						// "Normal Course" ends the scan by pushing i past the end and records
						// where the action flow starts. If the label is absent, goon stays 0 and
						// the action scan starts at the first element.
						if(xNodeList[i].InnerText == "Normal Course") {
							goon = i + 1;
							i = xNodeList.Count;
						} else if(finished) {
							ucValueCount++;
						} else {
							usecase[ucValueCount] = usecase[ucValueCount] + " " + xNodeList[i].InnerText;
						}
					}

					int frNfrCount = 0;
					int frCount = 0;
					string actFlow = "";
					string frFlow = "";
					string nfrFlow = "";
					// Texts are joined without separators until "Functional Requirements". The
					// next loop collects up to "Non-Functional Requirements", and the rest becomes
					// nfrFlow.
					while(goon < xNodeList.Count) {
						if(xNodeList[goon].InnerText == "Functional Requirements") {
							frCount = goon + 1;
							goon = xNodeList.Count;
						} else {
							actFlow += xNodeList[goon].InnerText;
							goon++;
						} 
					}

					while(frCount < xNodeList.Count) {
						if(xNodeList[frCount].InnerText == "Non-Functional Requirements") {
							frNfrCount = frCount + 1;
							frCount = xNodeList.Count;
						} else {
							frFlow += xNodeList[frCount].InnerText;
							frCount++;
						}
					}
							

					while(frNfrCount < xNodeList.Count) {
						nfrFlow += xNodeList[frNfrCount].InnerText;
						frNfrCount++;
					}

					DBInsert dbInsert;
					DBSelect dbSelect;

					// Each piece after the first begins just after a '[' tag. A piece starting
					// with a digit is an action, and a piece whose first three characters (minus
					// ']') form a known type is a requirement tied to the current action number.
					// Example: "[1] Enter name[FR] Validate" gives action "Enter name" (actionID
					// 1) and row {"1", "FR", " Validate"}.
					string[] splittedActFlow = actFlow.Split('[');
					int lengthSplittedActFlow = splittedActFlow.Length;
					// There is one row per piece, enough because each piece fills at most one row.
					// Unused rows stay null, and a null row marks the end later.
					string[,] reqConnectedToAction = new string[lengthSplittedActFlow,3];

					ArrayList actionStatements = new ArrayList();
					// The pattern is applied to a single character, so it acts as a digit test.
					Regex rx = new Regex("[0-9]+");
					int n, actionID = 0, rt = 0, count = 0, reqs = 0;
					var actStatement = "";
					for(n = 1; n < splittedActFlow.Length; n++) {
						string firstChar = splittedActFlow[n].Substring(0,1);
						string reqType = splittedActFlow[n].ToString().Substring(0,3).Replace("]", "").Trim();
						if(rx.Match(firstChar).Success) {
							actStatement = splittedActFlow[n].Substring(3).Replace("]", "").Trim();
							actionStatements.Add(actStatement);
							actionID++;
						} else if(CheckReqType(reqType)) {
							reqConnectedToAction[rt,0] = actionID.ToString();
							reqConnectedToAction[rt,1] = reqType;
							actStatement = splittedActFlow[n].Substring(3).Replace("]", "").Trim();
							reqConnectedToAction[rt,2] = splittedActFlow[n].Substring(3); 
							rt++;
						}
					}

					// Each piece longer than three characters drops its three-character tag, and
					// every one is later stored as type FR. Example: "FR] Login works" becomes
					// "Login works".
					string[] splittedFrFlow = frFlow.Split('[');
					ArrayList funcReqStatements = new ArrayList();
					foreach(string statement in splittedFrFlow) {
						if(statement != "" && statement.Length > 3) {
							funcReqStatements.Add(statement.Substring(3).Trim());
						}
					}

					string[] splittedNFrFlow = nfrFlow.Split('[');
					// Only pieces longer than five characters fill a row: the type from the first
					// three characters minus ']', and the text from the rest. Example: "PR] Fast"
					// gives {"PR", "Fast"}.
					String[,] reqNFuncReqStatements = new String[splittedNFrFlow.Length-1,2];
					int cut = 0;

					foreach(string statement in splittedNFrFlow) {
						if(statement != "" && statement.Length > 5) {
							reqNFuncReqStatements[cut,0] = statement.Substring(0, 3).Replace("]", "").Trim();				
							reqNFuncReqStatements[cut,1] = statement.Substring(3).Replace("]", "").Trim();				
							cut++;
						}				
					}

					//Reading the use case data from the document and saving to db
					ClassComponents.UseCase uc = new ClassComponents.UseCase();

					dbInsert = new DBInsert();
					dbSelect = new DBSelect();
					uc.DomainName = Session["DomainName"].ToString();
					uc.SysID = dbSelect.GetSystemID(Session["SystemName"].ToString());
					int ucMaxValue = dbSelect.GetMaxUseCaseID(uc.SysID);
					// The new displayed id is one above the current maximum for this system. The
					// primary key is read back after the insert from system id plus that displayed
					// id.
					uc.UseCaseID = ucMaxValue + 1;
					uc.UseCaseName = usecase[0].ToString().Trim();
					uc.Author = usecase[2].ToString().Trim();
					uc.Source = usecase[4].ToString().Trim();
					uc.ProblemStmt = usecase[6].ToString().Trim();
					uc.Precis = usecase[7].ToString().Trim();
					uc.AddedValue = usecase[8].ToString().Trim();
					uc.Justification = usecase[9].ToString().Trim();
					uc.Trigger = usecase[10].ToString().Trim();
					uc.Preconditions = usecase[11].ToString().Trim();
					uc.Assumptions = usecase[12].ToString().Trim();
					uc.SuccessEnd = usecase[13].ToString().Trim();
					uc.FailedEnd = usecase[14].ToString().Trim();
					dbInsert.InsertImportedUseCase(uc);
					int ucID = dbSelect.GetUCPrimaryKeyID(uc.SysID, uc.UseCaseID);

					dbInsert.InsertGlossaryForUC(ucID);
				
					// Actions are numbered 1, 2, 3 in document order. Requirements parsed after
					// the n-th action statement carry n, and GetAction(n, ucID) uses it below.
					int ocount = 1;
					foreach(string actSt in actionStatements) {
						if(actSt != "") {
							ClassComponents.Action action = new ClassComponents.Action();
							action.ActionID = ocount;
							ocount++;
							action.DomainName = Session["DomainName"].ToString();
							action.NatLang = actSt.Trim();
							action.UseCaseName = uc.UseCaseName;
							action.UCID = ucID;
							dbInsert.InsertAction(action);
						}
					}

					//Reading actors if any and saving them to db
					string actorSt = usecase[5].ToString().Trim();
					// Actors are split on ',' or ';'. Each actor's id is max plus one, queried
					// again for every actor, so each insert must finish before the next query. An
					// empty first entry skips all actors.
					string[] actors = actorSt.ToString().Split(',', ';');
					if(actors.Length >= 1 && (actors[0].ToString().Trim()).Length != 0) {
						foreach(string a in actors) {
							ClassComponents.Actor act = new ClassComponents.Actor();
							act.DomainName = Session["DomainName"].ToString();
							act.ActorName = a.Trim();
							int aMaxValue = dbSelect.GetMaxActorID();
							act.ID = aMaxValue + 1;
							dbInsert.InsertActors(act.ID, act.ActorName);
							dbInsert.InsertActorsWithinUC(ucID, act.ID);
						}
					}

					// There is one running counter per type, starting at 1 and shared by the three
					// requirement loops below. Example: two action-linked FRs and then one
					// functional requirement get TypeIDs 1, 2 and 3.
					System.Collections.Hashtable reqTypeTable = new System.Collections.Hashtable();
					reqTypeTable.Add("FR", 1);
					reqTypeTable.Add("PR", 1);
					reqTypeTable.Add("UR", 1);
					reqTypeTable.Add("IR", 1);
					reqTypeTable.Add("AR", 1);
					reqTypeTable.Add("MR", 1);
					reqTypeTable.Add("PTR", 1);
					reqTypeTable.Add("RR", 1);
					reqTypeTable.Add("SR", 1);
					reqTypeTable.Add("SFR", 1);
					reqTypeTable.Add("RCR", 1);
					reqTypeTable.Add("DR", 1);
					reqTypeTable.Add("TR", 1);
					reqTypeTable.Add("SCA", 1);
					reqTypeTable.Add("AD", 1);
					reqTypeTable.Add("ACR", 1);

					string req = "";
					//Reading the requirements which are connected with actions
					for(int y = 0; y < reqConnectedToAction.Length; y++) {
						if(reqConnectedToAction[y,0] == null ) { //No more fields
							y = reqConnectedToAction.Length;
						} else {
							string reqStatement = reqConnectedToAction[y,2].ToString().Replace("]", "");
							// Each requirement's id is the current maximum plus one, so inserts
							// must happen one at a time in this order.
							int reqID = dbSelect.GetMaxReqID() + 1;
							ClassComponents.Requirement r = new ClassComponents.Requirement(); 
							r.Description = reqStatement;
							r.DomainName = Session["DomainName"].ToString();
							r.UseCaseID = uc.UseCaseID;

							r.RType = reqConnectedToAction[y,1].ToString().Trim();
							req = reqConnectedToAction[y,1].ToString();
							// The key is the untrimmed type, which exists in the table because
							// CheckReqType matched it exactly during parsing.
							r.TypeID = Convert.ToInt32(reqTypeTable[req].ToString());
							reqTypeTable[req] = Convert.ToInt32(reqTypeTable[req].ToString()) + 1;

							r.Source = uc.Author;
							r.Owner = uc.Author;
							r.SystemID = uc.SysID;

							r.Dissatisfaction = "";
							r.NFRStatements = "";
							r.Rational = "";
							r.Satisfaction = "";
							r.Stability = "";
							r.SupportMaterial = "";

							dbInsert.InsertRequirementUseCase(reqID, r);

							// The stored action number fetches the action so its text can be saved
							// with the requirement-action link.
							int ii = Convert.ToInt32(reqConnectedToAction[y,0]);
							ClassComponents.Action acti = dbSelect.GetAction(ii, ucID);
							dbInsert.InsertReqWithinAction(reqID, ucID, acti.NatLang, ii);
						}
					}

					//Reading the functional requirements
					foreach(object o in funcReqStatements) {
						// Functional requirements are linked to the use case itself rather than to
						// an action.
						string frStatement = (string)o;
						int reqID = dbSelect.GetMaxReqID() + 1;
						ClassComponents.Requirement r = new ClassComponents.Requirement(); 
						r.Description = frStatement;
						r.DomainName = Session["DomainName"].ToString();
						r.UseCaseID = uc.UseCaseID;
						r.RType = "FR";

						r.TypeID = Convert.ToInt32(reqTypeTable["FR"].ToString());
						reqTypeTable["FR"] = Convert.ToInt32(reqTypeTable["FR"].ToString()) + 1;

						r.Source = uc.Author;
						r.Owner = uc.Author;
						r.SystemID = uc.SysID;
						
						r.Dissatisfaction = "";
						r.NFRStatements = "";
						r.Rational = "";
						r.Satisfaction = "";
						r.Stability = "";
						r.SupportMaterial = "";

						dbInsert.InsertRequirementUseCase(reqID, r);
						dbInsert.InsertReqWithinUseCase(reqID, ucID);
					}

					//Reading the nonfunctional requirements
					for(int y = 0; y < reqNFuncReqStatements.Length/2; y++) {
						if(reqNFuncReqStatements[y,0] == null) {
							y = reqNFuncReqStatements.Length;
						} else if(CheckReqType(reqNFuncReqStatements[y,0])) {
							string reqStatement = reqNFuncReqStatements[y,1].ToString();
							int reqID = dbSelect.GetMaxReqID() + 1;
							ClassComponents.Requirement r = new ClassComponents.Requirement(); 
							r.Description = reqStatement;
							r.DomainName = Session["DomainName"].ToString();
							r.UseCaseID = uc.UseCaseID;
							r.RType = reqNFuncReqStatements[y,0].ToString().Trim();
							req = reqNFuncReqStatements[y,0].ToString();
							r.TypeID = Convert.ToInt32(reqTypeTable[req].ToString());
							reqTypeTable[req] = Convert.ToInt32(reqTypeTable[req].ToString()) + 1;
							r.Source = uc.Author;
							r.Owner = uc.Author;
							r.SystemID = uc.SysID;

							r.Dissatisfaction = "";
							r.NFRStatements = "";
							r.Rational = "";
							r.Satisfaction = "";
							r.Stability = "";
							r.SupportMaterial = "";
							
							dbInsert.InsertRequirementUseCase(reqID, r);
							dbInsert.InsertReqWithinUseCase(reqID, ucID);
						}
					}

					// The new use case is linked in the "useradmin" database to the current user,
					// every member of the "administrator" role, and each project manager linked to
					// the user.
					DBInsert dbInsertForUserLinkedToUC = new DBInsert("useradmin");
					dbInsertForUserLinkedToUC.InsertUsecaseLinkedToUser(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey.ToString(), ucID, String.Empty, uc.SysID);
		
					//Add administrators who always should have access to usecase!
					string[] usersInRole = Roles.GetUsersInRole("administrator");
					foreach(string administrator in usersInRole) dbInsertForUserLinkedToUC.InsertUsecaseLinkedToUser(Membership.GetUser(administrator).ProviderUserKey.ToString(), ucID, String.Empty, uc.SysID);

					//Add assigned project managers to the usecase if user is an assigned developer
					DBSelect dbAccessForPM = new DBSelect("useradmin");
					List<object> projManagers = dbAccessForPM.GetProjectManagersLinkedToUser(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey);
					if(projManagers.Count > 0) {
						foreach(var projManager in projManagers) dbInsertForUserLinkedToUC.InsertUsecaseLinkedToUser(Membership.GetUser(projManager).ProviderUserKey.ToString(), ucID, String.Empty, uc.SysID);
					}

					// The cached user info in session is updated so the new use case counts as
					// accessible without reloading it.
					AddUsecaseToUserInfoSession(GetDomainID(), uc.SysID, ucID);
					
					// The file is deleted only after every insert succeeds. If an earlier step
					// throws, the file stays, but its session path is already cleared.
					fi.Delete();
				}
			}
		}

		/// <summary>
		/// A missing DomainName passes an empty name to the lookup.
		/// </summary>
		private int GetDomainID() {
			DBSelect dbAccess = new DBSelect();
			string domName = "";
			if(Session["DomainName"] != null)
				domName = Session["DomainName"].ToString();

			int domID = dbAccess.GetDomainID(domName);

			return domID;
		}

		/// <summary>
		/// Session["curUserInfo"] is a SortedList keyed by domain id. Session["sysID"] feeds the
		/// predicate that finds the system. List.Contains compares through UseCaseComp.Equals, and
		/// a null Usecases list is created on demand. Remove then Add puts the domain back under
		/// the same key.
		/// </summary>
		private void AddUsecaseToUserInfoSession(int domainID, int systemID, int ucID) {
			if(Session["curUserInfo"] != null) {
				SortedList sl = (SortedList)Session["curUserInfo"];
				DomainComp domp = (DomainComp)sl[domainID];
				Session["sysID"] = systemID;
				int index = domp.Systems.FindIndex(IsSameAsSystemInSession);
				if (index > -1) {
					SystemComp sysComp = domp.Systems[index];
					UseCaseComp useCase = new UseCaseComp();
					useCase.UseCaseID = ucID;
					useCase.UseCaseName = string.Empty;
					if (sysComp.Usecases != null) {
						if (!sysComp.Usecases.Contains(useCase)) sysComp.Usecases.Add(useCase);
					} else {
						sysComp.Usecases = new List<UseCaseComp>();
						sysComp.Usecases.Add(useCase);
					}
					sl.Remove(domainID);
					sl.Add(domainID, domp);
				}
				Session.Remove("sysID");
				Session["curUserInfo"] = sl;
			}
		}

		/// <summary>
		/// Like IsSameAsUsecaseInSession, but for Session["sysID"]: it returns false when the key
		/// is absent.
		/// </summary>
		private bool IsSameAsSystemInSession(SystemComp system) {
			if (Session["sysID"] != null) 
				if (system.SystemID.Equals(Convert.ToInt32(Session["sysID"]))) return true;
				else return false;
			else return false;
		}
	}
}

namespace TelveVex
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DBSelect_;
	using DBDelete_;
	using DBInsert_;
	using ClassComponents;
	using DBUpdate_;
	using System.Web.UI.WebControls.WebParts;
	using NLP;
	using DBSelect = DBSelect_.DBSelect;

	/// <summary>
	/// Summary description for EditBasics.
	/// </summary>
	public class EditBasics : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#region Custom Controls - Members
        protected System.Web.UI.WebControls.TextBox	UCName;
        protected System.Web.UI.WebControls.TextBox TBoxActors;
        protected System.Web.UI.WebControls.TextBox Precis;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox ProblemStmt;
        protected System.Web.UI.WebControls.TextBox Assumptions;
        protected System.Web.UI.WebControls.ImageButton Refresh;
        protected ReqDataGrid2 Reqdatagrid21;
        #endregion

        protected System.Web.UI.WebControls.ImageButton Refresh2;
        protected NFReqDataGrid NFReqDataGrid1;
        protected System.Web.UI.WebControls.ImageButton Save2;
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
            try
            {
                if (!this.Page.IsPostBack)
                {
                    int ucID = GetUseCaseID(); //Retrieves UCID from Session, IMPORTANT - this effects all other methods

                    GetUseCaseInfo(ucID); //Get use case basic info (name, precis, p.stmt, assumptions)
					GetActors(ucID); //Get all actors within the use case

					EnableAutoComplete(); //Get all requirements within project to be used in autocomplete
                }

                CheckUsersRole(); //Checks user role and disables text controls if user doesnt have write access

            }
            catch (Exception ex)
            {
				Session["ErrorMsg"] = ex.ToString();
                Response.Write("<script language = Javascript> var newWindow = null; " +
                    "if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window." +
                    "open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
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
		#endregion

		#region AutoComplete Methods

		/// <summary>
		/// Gets actors within a particular use case from the database for autocomplete
		/// </summary>
		/// <param name="currentUCID">ID of current use case</param>
		/// <returns>Arraylist with all req textual reps inside it</returns>
		private ArrayList GetActorsForAutoCompl(int currentUCID)
		{
			DBSelect_.DBSelect dbSelect = new DBSelect() ;
            DataSet ds = dbSelect.GetAllActorsWithinUC(currentUCID);
            DataTable testTable = ds.Tables[0];

            ArrayList terms = new ArrayList();
			//Adding actors name to arraylist
            foreach (DataRow dr in testTable.Rows)
            {
                terms.Add(dr["ActorName"].ToString()); 
            }
			return terms;
		}
		
		/// <summary>
		/// Gets all glossary terms defined within a project for autocomplete
		/// </summary>
		/// <param name="domainID">id of domain</param>
		/// <param name="systemID">id of system</param>
		/// <param name="ucID">id of use case</param>
		/// <returns>Arraylist containing all glossary terms</returns>
		private ArrayList GetGlossaryTermsForAutoCompl(int domainID, int systemID, int ucID)
		{
			DBSelect_.DBSelect dbSelect = new DBSelect() ;
			DataSet ds = dbSelect.GetAllTermsWithinGlossaryDS(domainID, systemID, ucID);
            DataTable testTable = ds.Tables[0];

            ArrayList terms = new ArrayList();
			//Adding all glossary terms defined within a project
            foreach (DataRow dr in testTable.Rows)
            {
                terms.Add(dr["TermValue"].ToString()); 
            }
			return terms;
		}

		/// <summary>
		/// Enables autocomplete for textboxes in page, with basic functionality of autoselction
		/// from listbox
		/// </summary>
		private void EnableAutoComplete()
		{
			DBSelect_.DBSelect dbSelect = new DBSelect() ;
			int sysID = dbSelect.GetSystemID(Session["SystemName"].ToString());
			int ucID = GetUseCaseID();
			int domainID = GetDomainID();

			ArrayList actors = GetActorsForAutoCompl(ucID);
			ArrayList glossaryTerms = GetGlossaryTermsForAutoCompl(domainID, sysID, ucID);

			string constantStr = "";
			//Relative path to script
			constantStr += "<script language=javascript src=javascript/actb.js></script>\n";
			constantStr += "<script language=javascript src=javascript/common.js></script>\n"; 
			constantStr += "<script language=JavaScript id='AutoComplete'>\n"; 
			constantStr += "var customarray=new Array(";
			//creating javascript array with all terms for autocomplete					
			for(int i = 0; i < glossaryTerms.Count; i++)
			{
				constantStr	+= "'" + EditNormalCourse.EncodeJsString(glossaryTerms[i].ToString()) + " ',";
			}
			constantStr += "'');";
			constantStr += System.Environment.NewLine;
			//Binding textboxes with autocomplete util, terms are contained inside 'customarray'
			constantStr += "var obj1 = actb(document.getElementById('UCName'),customarray);";
			constantStr += System.Environment.NewLine;
			constantStr += "var obj2 = actb(document.getElementById('Precis'),customarray);";
			constantStr += System.Environment.NewLine;
			constantStr += "var obj3 = actb(document.getElementById('ProblemStmt'),customarray);";
			constantStr += System.Environment.NewLine;
			constantStr += "var obj4 = actb(document.getElementById('Assumptions'),customarray);";
			constantStr += "\n</script>";

			//Checking to see if javascript is already registered
			if(!IsStartupScriptRegistered("AutoComplete"))
			{
				RegisterStartupScript("AutoComplete", constantStr);
			}
		}

		/// <summary>
		/// Autocomplete functionality with ability to view descriptions of the terms
		/// (currently not used)
		/// </summary>
		private void EnableAutoCompleteAdvanced()
		{

			DBSelect_.DBSelect dbSelect = new DBSelect() ;
			int sysID = dbSelect.GetSystemID(Session["SystemName"].ToString());
			int ucID = GetUseCaseID();
			int domainID = GetDomainID();

			ArrayList actors = GetActorsForAutoCompl(ucID);
			ArrayList glossaryTerms = GetGlossaryTermsForAutoCompl(domainID, sysID, ucID);

			string constantStr = "";
			constantStr += "<script language=javascript src=javascript/actb_Advanced.js></script>\n";
			constantStr += "<script language=javascript src=javascript/common.js></script>\n"; 
			constantStr += "<script language=JavaScript id='AutoComplete'>\n"; 
			constantStr += "var customarray=new Array(";
			//creating javascript array with all terms for autocomplete					
			for(int i = 0; i < glossaryTerms.Count; i++)
			{
				constantStr	+= "'" + glossaryTerms[i].ToString().Replace("\\", "\\\\").Replace("'", "\\'") + " ',";
			}
			constantStr += "'');";
			//create another array for the descriptions of the terms
			constantStr += "var customarrayDescription=new Array(";
			for(int i = 0; i < glossaryTerms.Count; i++)
			{
				constantStr	+= "'" + "this is " + glossaryTerms[i].ToString().Replace("\\", "\\\\").Replace("'", "\\'") + " ',";
			}
			constantStr += "'');";
			constantStr += System.Environment.NewLine;

			//Binding textboxes with autocomplete util, terms are contained inside 'customarray', also
			//for the advanced version the descriptions are contained in 'customarrayDescription'
			constantStr += "var obj1 = actb(document.getElementById('UCName'),customarray,customarrayDescription);";
			constantStr += System.Environment.NewLine;
			constantStr += "var obj2 = actb(document.getElementById('Precis'),customarray,customarrayDescription);";
			constantStr += System.Environment.NewLine;
			constantStr += "var obj3 = actb(document.getElementById('ProblemStmt'),customarray,customarrayDescription);";
			constantStr += System.Environment.NewLine;
			constantStr += "var obj4 = actb(document.getElementById('Assumptions'),customarray,customarrayDescription);";
			constantStr += "\n</script>";

			//Checking to see if javascript is already registered
			if(!IsStartupScriptRegistered("AutoComplete"))
			{
				RegisterStartupScript("AutoComplete", constantStr);
			}
		}

		#endregion

		/// <summary>
		/// Checks users role, and depending on what role, it will enable or disable text controls
		/// </summary>
		private void CheckUsersRole()
		{
			if(HttpContext.Current.User.IsInRole("Reqts only")
				|| HttpContext.Current.User.IsInRole("Read (Guest)")
				|| HttpContext.Current.User.IsInRole("Read (TelveVex only)")
				|| HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)")
				|| HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)")
				)
			{
				this.UCName.Enabled = false;
				this.TBoxActors.Enabled = false;
				this.Precis.Enabled = false;
				this.ProblemStmt.Enabled = false;
				this.Assumptions.Enabled = false;
			}
		}

		private int GetUseCaseID()
		{
			if(Session["SelectedUCID"] != null)
				Session["UCID"] = Session["SelectedUCID"];

			int currentUCID = System.Convert.ToInt32(Session["UCID"]);
			return currentUCID;
		}

		/// <summary>
		/// Retrieves domainID
		/// </summary>
		/// <returns>Current project domain id</returns>
		private int GetDomainID()
		{
			DBSelect_.DBSelect dbSelect = new DBSelect();

			string domainName = "";
			if(Session["DomainName"] != null)
				domainName = Session["DomainName"].ToString();
			int domainID = dbSelect.GetDomainID(domainName);
			return domainID;
		}

		/// <summary>
		/// Retrieves use case basic attribute info such as: name, precis, p.stmt, assumptions
		/// </summary>
		private void GetUseCaseInfo(int currentUCID)
		{
			DBSelect_.DBSelect dbSelect = new DBSelect();
			UseCase uc = dbSelect.GetUseCase(currentUCID);
			UCName.Text = uc.UseCaseName;
			Precis.Text = uc.Precis;
			ProblemStmt.Text = uc.ProblemStmt;
			Assumptions.Text = uc.Assumptions;
		}

		/// <summary>
		/// Gets all actors within the current use case
		/// </summary>
		/// <param name="currentUCID">ID of current use case</param>
		private void GetActors(int currentUCID)
		{
			DBSelect_.DBSelect dbSelect = new DBSelect() ;
            DataSet ds = dbSelect.GetAllActorsWithinUC(currentUCID);
            DataTable testTable = ds.Tables[0];

			string actorStr = "";
			//Each actor ends with a full stop on its own line
			foreach (DataRow dr in testTable.Rows)
			{
				actorStr += dr["ActorName"].ToString();
				actorStr += ".";
				actorStr += "\n";
			}

			TBoxActors.Text = actorStr;
		}

		/// <summary>
		/// Updates actors within a use case and into the database
		/// </summary>
		/// <param name="currentUCID">ID of current use case</param>
		private bool UpdateActors(int currentUCID)
		{
			DBSelect_.DBSelect dbSelect = new DBSelect() ;
			DataSet ds = dbSelect.GetAllActorsWithinUC(currentUCID);

			//Cleaning all actors relating to use case
			if(ds.Tables[0].Rows.Count != 0)
			{
				DBDelete_.DBDelete dbDelete = new DBDelete();
				DataTable testTable = ds.Tables[0];
				foreach (DataRow dr in testTable.Rows)
				{
					int actorID = System.Convert.ToInt32(dr["ActorID"]);
					bool returnValue = dbDelete.DeleteActor(actorID);

				}
			}
			//Seperate by delimiters and store each actor
			DBInsert_.DBInsert dbInsert = new DBInsert();
            char[] charArray6 = new char[] { '.', ',', ';' };
			WordProcessing wp = new WordProcessing();
            SortedList sl5 = wp.SeperateStringByChar(TBoxActors.Text, charArray6);
			int actorID5 = 0;
			string outResult5 = "";
			string outResult6 = "";
			string outResult7 = "";
			for(int i = 0; i < sl5.Count; i++)
			{
				if(outResult7 == "")
				{
					actorID5 = dbSelect.GetMaxActorID(); 
					if(sl5.GetByIndex(i).ToString().Trim().Length != 0)
					{
						outResult5 = dbInsert.InsertActors(actorID5 + 1, sl5.GetByIndex(i).ToString()); 
						outResult7 += outResult5;
						if(outResult7 == "")
						{
							outResult6 = dbInsert.InsertActorsWithinUC(currentUCID, actorID5 + 1); 
							outResult7 += outResult6;
						}else
						{
							break;
						}
					}
				}else
				{
					break;
				}
			}


			//Return true if input fields are valid
			if(outResult7 == "")
				return true;
			else
				return false;
		}

		/// <summary>
		/// Updates use case AttributeS such as: name, precis, p.stmt, assumptions
		/// </summary>
		/// <param name="currentUCID">ID of current use case</param>
		private bool UpdateUseCase(int currentUCID)
		{
			UseCase uc = new UseCase();
			uc.UseCaseName = UCName.Text;
			uc.Precis = Precis.Text;
			uc.ProblemStmt = ProblemStmt.Text;
			uc.Assumptions = Assumptions.Text;

			DBUpdate_.DBUpdate dbUpdate = new DBUpdate();
			string returnStr = dbUpdate.UpdateUseCaseBasics(uc, currentUCID); 

			//Return true if input fields are valid
			if(returnStr == "")
				return true;
			else
				return false;
		}

		protected void Save2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid == true)
			{
				try
				{
					if(Session["UCID"] != null)
					{
						int ucID = GetUseCaseID();
						bool ucReturnValue = UpdateUseCase(ucID);
						if(ucReturnValue == true)
						{
							bool actorReturnValue = UpdateActors(ucID);
							if(actorReturnValue == true)
								Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessUC.aspx','big','width=670,height=385,resizable=yes','true');</script>"); 
							else
								Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>"); 
						}else
							Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>"); 
						
					}
				}catch(Exception ex)
				{
                    Session["ErrorMsg"] = ex.ToString();
                    Response.Write("<script language = Javascript> var newWindow = null; " +
                        "if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window." +
                        "open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
				}
			}
		}

		protected void Refresh_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("EditBasics.aspx");
		}

		protected void Refresh2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("EditBasics.aspx");
		}

		#region UserInfoSession methods
		private bool IsSameAsSystemInSession(SystemComp system)
		{
			if(Session["sysID"] != null)
			{
				if(system.SystemID.Equals(Convert.ToInt32(Session["sysID"])))
					return true;
				else
					return false;
			}
			else
				return false;
		}

		private bool IsSameAsUsecaseInSession(UseCaseComp usecase)
		{
			if(Session["ucID"] != null)
			{
				if(usecase.UseCaseID.Equals(Convert.ToInt32(Session["ucID"])))
					return true;
				else
					return false;
			}
			else
				return false;
		}


		/// <summary>
		/// Edit the NAME of Use Case in the UserInfo Session so that it is synchronised with 
		/// the database version, so that all methods access it intead of accessing the database
		/// </summary>
		/// <param name="domainID"></param>
		/// <param name="systemID"></param>
		/// <param name="ucID"></param>
		/// <param name="ucName"></param>
		private void EditUsecaseInUserInfoSession(int domainID, int systemID, int ucID, string ucName)
		{
			if(Session["curUserInfo"] != null)
			{
				SortedList curUserInfo = (SortedList)Session["curUserInfo"];
				DomainComp domain = (DomainComp)curUserInfo[domainID];

				Session["sysID"] = systemID;
				int iSystemIndex = domain.Systems.FindIndex(IsSameAsSystemInSession);
				if(iSystemIndex > -1)
				{
					SystemComp system = domain.Systems[iSystemIndex];
					Session["ucID"] = ucID;
					int iUCIndex = system.Usecases == null ? -1 : system.Usecases.FindIndex(IsSameAsUsecaseInSession);
					if(iUCIndex > -1)
					{
						UseCaseComp usecase = system.Usecases[iUCIndex];
						usecase.UseCaseName = ucName;
						curUserInfo.Remove(domainID);
						curUserInfo.Add(domainID, domain);
					}
				}

				Session.Remove("sysID");
				Session["curUserInfo"] = curUserInfo;
			}
		}
		#endregion


		/// <summary>
		/// Updates a particular attribute such as: name, precis, p.stmt, assumptions,
		/// and only has autocomplete attached to it. Requires already inputting the name
		/// of the current use case already.
		/// </summary>
		private void AttributeTextChanged()
		{
			if(Session["UCID"] != null)
			{
				int ucID = GetUseCaseID(); //Retrieves UCID from Session, IMPORTANT - this effects all other methods
				bool ucReturnValue = UpdateUseCase(ucID);
				EnableAutoComplete(); 
			}
		}

		/// <summary>
		/// Overloaded version of AttributeTextChanged, which does the same thing
		/// but also updates use case within session
		/// </summary>
		/// <param name="ucName"></param>
		private void AttributeTextChanged(string ucName)
		{
			if(Session["UCID"] != null)
			{
				int ucID = GetUseCaseID(); //Retrieves UCID from Session, IMPORTANT - this effects all other methods
				bool ucReturnValue = UpdateUseCase(ucID);

				string curUserName = Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey.ToString();

				DBSelect_.DBSelect dbSelect = new DBSelect() ;
				int sysID = dbSelect.GetSystemID(Session["SystemName"].ToString());
				DBUpdate_.DBUpdate dbUpdate = new DBUpdate("useradmin");
				dbUpdate.UpdateUsecaseLinkedToUser(curUserName, Convert.ToInt32(Session["UCID"]), ucName);
				EditUsecaseInUserInfoSession(GetDomainID(), sysID, Convert.ToInt32(Session["UCID"]), ucName);

				EnableAutoComplete(); 
			}
		}

		#region OnTextChange Methods
		protected void UCName_TextChanged(object sender, System.EventArgs e)
		{
			AttributeTextChanged(UCName.Text);
		}


		protected void TBoxActors_TextChanged(object sender, System.EventArgs e)
		{
			if(Session["UCID"] != null)
			{
				int ucID = GetUseCaseID(); //Retrieves UCID from Session, IMPORTANT - this effects all other methods
				bool actReturnValue = UpdateActors(ucID);
				EnableAutoComplete(); 
			}
		}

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

/*
 * Loads one use case's management attributes (creation date, author, source, added value,
 * justification and owning system) into a form and writes edits back through DBSelect_ and
 * DBUpdate_. The use case is chosen by session values: GetUseCaseID copies "SelectedUCID" into
 * "UCID" and later lookups read "UCID", while "DomainName" and "SystemName" pick the domain and
 * the current system. On first load the system list has to be filled before the use case's system
 * is selected in it. A save can start from the Save2 button or from any attribute's change event,
 * and both paths go through UpdateUseCase, which can also move the use case and its requirements
 * to another system. Glossary terms are turned into a client-side autocomplete script for the four
 * text boxes.
 */
namespace TelveVex
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    //===========================================================
	// CLASS:		EditManagement
	// DESCRIPTION: This class provides the administrative functionality for the edit view 
	//===========================================================
	public class EditManagement : System.Web.UI.Page
    {
        # region UI control member objects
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
        protected System.Web.UI.WebControls.Button Button1;
        #endregion

        //===========================================================
		// FUNCTION:	Page_Load()
		// DESCRIPTION: Handles the downlevel and uplevel browsers
		//===========================================================
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Data is loaded only on the first request. On postbacks the controls keep their
				// values from view state, so reloading here would overwrite what the user typed.
				if(!Page.IsPostBack)
				{
					// The ID is read first, so GetUseCaseID has already copied "SelectedUCID" into
					// "UCID" before EnableAutoComplete reads the ID again.
					int currentUCID = GetUseCaseID();
                    // The dropdown has to be filled before GetUseCaseInfo sets its SelectedValue,
                    // because setting a value that is not among the items throws.
                    GetAllSystemNames();
                    GetUseCaseInfo(currentUCID);

                    EnableAutoComplete();
                }

				// This runs on every request, both first load and postback, so users in the
				// restricted roles always see the edit controls disabled.
				CheckUsersRole();
			}
			catch(Exception ex)
			{
				// Any failure while loading ends here. The full exception text is stored in
				// session under "ErrorMsg" for ErrorPage.aspx, which the written script opens in a
				// popup.
				Session["ErrorMsg"] = ex.ToString();

				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}
		}


//******************************************************************************************
// Methods used for the AutoComplete features
//******************************************************************************************

    //===========================================================
    // FUNCTION:	GetActorsForAutoCompl(int currentUCID)
    // DESCRIPTION: - This function is only used to get all Actors for the auto completion function
    //              - It provides its information to the EnableAutoComplete function
    //===========================================================
    private ArrayList GetActorsForAutoCompl(int currentUCID)
    {
        //get all actors that interact with this use cas
        DBSelect_.DBSelect ds = new  DBSelect_.DBSelect();
        DataSet dsTerms = ds.GetAllActorsWithinUC(currentUCID);

        // Only the first table of the returned set is read. Each row's ActorName becomes one
        // string in row order, and an empty table gives an empty list.
        DataTable DT = dsTerms.Tables[0];
        ArrayList actorList = new ArrayList();

        foreach (DataRow dr in DT.Rows)
        {
            actorList.Add(dr["ActorName"].ToString());
        }

        return actorList;
    }

    //===========================================================
    // FUNCTION:	GetGlossaryTermsForAutoCompl(int domainID, int systemID, int ucID)
    // DESCRIPTION: - This function is only used to get all Terms for the auto completion function
    //              - It provides its information to the EnableAutoComplete function
    //===========================================================
    private ArrayList GetGlossaryTermsForAutoCompl(int domainID, int systemID, int ucID)
    {
        //get all glossary terms for this domain, system and use case
        DBSelect_.DBSelect ds = new  DBSelect_.DBSelect();
        DataSet dsTerms = ds.GetAllTermsWithinGlossaryDS(domainID, systemID, ucID);

        // This works like the actor lookup: only the first table is read and each row gives one
        // TermValue string. A use case with no terms gives an empty list.
        DataTable DT = dsTerms.Tables[0];
        ArrayList termList = new ArrayList();

        foreach (DataRow dr in DT.Rows)
        {
            termList.Add(dr["TermValue"].ToString());
        }

        return termList;
    }
        
    //===========================================================
    // FUNCTION:	EnableAutoComplete()
    // DESCRIPTION: - register the startup script that provides the glossary terms for auto completion
    // - The script is only registered if it does not already exist on the page
    //===========================================================
    private void EnableAutoComplete()
    {
        DBSelect_.DBSelect ds = new  DBSelect_.DBSelect();
        // Session "SystemName" has to be set before this runs. If it is missing, ToString throws
        // and Page_Load's handler shows the error page.
        int systemID = ds.GetSystemID(Session["SystemName"].ToString());
        int ucID = GetUseCaseID();
        int domainID = GetDomainID();


        ArrayList actorList = GetActorsForAutoCompl(ucID);
        ArrayList termList = GetGlossaryTermsForAutoCompl(domainID, systemID, ucID);

        string javascript = "";

        javascript += "<script language=javascript src=javascript/actb.js></script>\n";
        javascript += "<script language=javascript src=javascript/common.js></script>\n";

        javascript += "<script language=JavaScript id='AutoComplete'>\n";

        // The client array is built from the glossary terms only. Each term goes through
        // EditNormalCourse.EncodeJsString and is quoted with a space appended inside the quotes.
        javascript += "var customarray=new Array(";

        for (int i = 0; i < termList.Count; i++)
        {
            string term = EditNormalCourse.EncodeJsString(termList[i].ToString());
            javascript += @"'" + term + " ',";
        }

        // The closing empty string lets every real entry keep its trailing comma. For the terms
        // Order and Item the line becomes var customarray=new Array('Order ','Item ','');
        javascript += @"'');";
        javascript += Environment.NewLine;
        // actb attaches the same term array to all four text boxes, found by their client ids
        // Author, Source, AddedValue and Justification.
        javascript += "var obj1 = actb(document.getElementById('Author'),customarray);";
        javascript += Environment.NewLine;
        javascript += "var obj2 = actb(document.getElementById('Source'),customarray);";
        javascript += Environment.NewLine;
        javascript += "var obj3 = actb(document.getElementById('AddedValue'),customarray);";
        javascript += Environment.NewLine;
        javascript += "var obj4 = actb(document.getElementById('Justification'),customarray);";
        javascript += "\n</script>";

        // Startup scripts are keyed. If "AutoComplete" is already registered in this response, the
        // new script is dropped and the first one is kept.
        if ( ! IsStartupScriptRegistered("AutoComplete") )
        {
            RegisterStartupScript("AutoComplete", javascript);                      
        }
    }

    //===========================================================
    // FUNCTION:	CheckUsersRole()
    // DESCRIPTION: - Enable/disable controls
    //===========================================================
    private void CheckUsersRole()
    {
        // Membership in any one of these five roles disables the system dropdown and the four
        // attribute boxes. Users in none of these roles keep the controls as declared.
        if (Context.User.IsInRole("Reqts only") 
            || Context.User.IsInRole("Read (Guest)")
            || Context.User.IsInRole("Read (TelveVex only)")
            || Context.User.IsInRole("Read & Write (Service Discovery only)")
            || Context.User.IsInRole("Full Control (Service Discovery only)")
            )
        {
            DropDownSystem.Enabled = false;
            Author.Enabled = false;
            Source.Enabled = false;
            AddedValue.Enabled = false;
            Justification.Enabled = false;
        }
    }
    
    //===========================================================
    // FUNCTION:	GetMaxUseCaseID()
    // DESCRIPTION: - Gets the highest Use Case ID from the Database
    //===========================================================
    private int GetMaxUseCaseID()
    {
        // The lookup uses the system chosen in the dropdown. After a move, it is therefore the
        // destination system's highest use case ID that UpdateUseCase adds one to.
        string selectedSystem = DropDownSystem.SelectedItem.Value;

        DBSelect_.DBSelect ds = new  DBSelect_.DBSelect();
        int systemID = ds.GetSystemID(selectedSystem);
        int maxUseCaseID = ds.GetMaxUseCaseID(systemID);

        return maxUseCaseID;
    }

    //===========================================================
    // FUNCTION:	GetUseCaseID()
    // DESCRIPTION: The use case currently being displayed:
    //===========================================================
    private int GetUseCaseID()
    {
        // When SelectedUCID is present it overrides UCID and is written back, so later code that
        // reads UCID directly sees the same use case.
        if (Session["SelectedUCID"] != null)
            Session["UCID"] = Session["SelectedUCID"];
        
        // If there is no UCID in session, Convert.ToInt32 gives 0 instead of throwing.
        int ucID = Convert.ToInt32(Session["UCID"]);

        return ucID;
    }
    
    //===========================================================
    // FUNCTION:	GetDomainID()
    // DESCRIPTION: Gets the domain ID,for the Glossary!
    //===========================================================
    private int GetDomainID()
    {
        DBSelect_.DBSelect ds = new  DBSelect_.DBSelect();
        string domName = "";

        // If no domain name is in session, GetDomainID is called with an empty name instead of
        // failing.
        if (Session["DomainName"] != null)  
            domName = Session["DomainName"].ToString();
        
        int domID = ds.GetDomainID(domName);
        
        return domID;
    }                

    //===========================================================
    // FUNCTION:	GetAllSystemNames()
    //===========================================================
    private void GetAllSystemNames()
    {
        DBSelect_.DBSelect ds = new DBSelect_.DBSelect();

        int id = ds.GetDomainID(Session["DomainName"].ToString());
        System.Data.Odbc.OdbcDataReader dr = ds.GetAllSystemNamesDR(id);
        
        while(dr.Read())
        {
            // Items.Add with a string sets both the text and the value to the system name. This is
            // why SelectedItem.Value can be passed straight to GetSystemID elsewhere.
            DropDownSystem.Items.Add((string)dr["SysName"]);
        }

        dr.Close(); 
    }

    //===========================================================
    // FUNCTION:	GetUseCaseInfo(int ucID)
    // DESCRIPTION: does exactly what the name suggests ...
    //===========================================================
    private void GetUseCaseInfo(int currentUCID)
    {
        DBSelect_.DBSelect ds = new DBSelect_.DBSelect();
        
        ClassComponents.UseCase indUC = ds.GetUseCase(currentUCID);
        
        // Only the date part is shown, in the server culture's short date format.
        string date = indUC.DateCreated.ToShortDateString();
        
        Date.Text = date;
        Author.Text = indUC.Author;
        Source.Text = indUC.Source;
        AddedValue.Text = indUC.AddedValue;
        Justification.Text = indUC.Justification;

        // This selects the system named in session and relies on GetAllSystemNames having added
        // that name to the list.
        DropDownSystem.SelectedValue = Session["SystemName"].ToString();
    }

    //===========================================================
    // FUNCTION:	CheckDomainNameExists()
    // DESCRIPTION: Does exactly what the name suggests ...
    //===========================================================
    private bool CheckDomainNameExists(string domName)
    {
        DBSelect_.DBSelect ds = new DBSelect_.DBSelect();
        
        System.Data.Odbc.OdbcDataReader dr = ds.GetAllDomainNamesDR();
        
        bool domainExist = false;

        while(dr.Read())
        {
            // Both names are lower-cased, so the match ignores case. The loop reads every row even
            // after a match, and the reader is closed afterwards.
            string domNameDR = dr["DomainName"].ToString().ToLower();
            string domNameTB = domName.ToLower();

            if (domNameTB == domNameDR)
            {
                domainExist = true;
            }
        }
        
        dr.Close();
        
        return domainExist;
    }

    //===========================================================
    // FUNCTION:	UpdateUseCase(int currentUCID, int useCaseID)
    // DESCRIPTION: updates the use case
    //===========================================================
    private bool UpdateUseCase(int currentUCID, int useCaseID)
    {
        DBSelect_.DBSelect ds = new DBSelect_.DBSelect();
        DBUpdate_.DBUpdate us = new DBUpdate_.DBUpdate();

        // The stored use case supplies the original system ID, the use case number and the domain
        // name, none of which the form holds.
        ClassComponents.UseCase indUC = ds.GetUseCase(currentUCID);

        string selectedSystem = DropDownSystem.SelectedItem.Value;
        int selSysID;
        int selectedSysID = ds.GetSystemID(selectedSystem);

        //assing different system id if this use case has been moved
        if (selectedSysID != indUC.SysID)
        {
            // Both branches end with the system chosen in the dropdown, because the else branch
            // runs only when that system equals the stored one.
            selSysID = selectedSysID;
        }
        else
        {
            selSysID = indUC.SysID;
        }

        
        ClassComponents.UseCase updatedUC = new ClassComponents.UseCase();
        
        //assign different id if moved
        if (selectedSysID != indUC.SysID)
        {
            // A moved use case is numbered one past the highest ID in the destination system, so
            // if that system's highest is 7 the use case becomes 8. An unmoved use case keeps its
            // number.
            updatedUC.UseCaseID = useCaseID + 1;
        }
        else
        {
            updatedUC.UseCaseID = indUC.UseCaseID;
        }
        
        updatedUC.DomainName =  indUC.DomainName;
        updatedUC.Author = Author.Text;
        updatedUC.Source = Source.Text;
        updatedUC.AddedValue = AddedValue.Text;
        updatedUC.Justification = Justification.Text;
        updatedUC.SysID = selSysID;
        
        // The update is keyed by the current database ID. This method treats an empty returned
        // string as success and any other text as failure.
        string strState = us.UpdateUseCaseMgmt (updatedUC, currentUCID);

        bool ucUpdated;

        if (strState == "")
            ucUpdated = true;
        else 
            ucUpdated = false;
        

        //assign different system id for requirements !
        string strState2 = "";

        // The requirements are moved only when the use case moves, from the old system and number
        // to the new ones. Otherwise strState2 stays empty and the result depends on the use case
        // update alone.
        if (selectedSysID != indUC.SysID)
        {
            strState2 = us.UpdateReqChangedDomain(selectedSysID, indUC.SysID, useCaseID+1, indUC.UseCaseID);
        }

        bool reqUpdated;

        // The result is true only when the use case update and, for a move, the requirement update
        // both returned empty strings.
        if ((ucUpdated) && (strState2 == ""))
            reqUpdated = true;
        else 
            reqUpdated = false;


		return reqUpdated;
    }


    //===========================================================
    // FUNCTION:	Save_Click()
    //===========================================================
    private void Save_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {

    }

    //===========================================================
    // FUNCTION:	Edit_Click()
    //===========================================================
    private void Edit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
    }

    //===========================================================
    // FUNCTION:	Save2_Click()
    //===========================================================
    protected void Save2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Nothing is saved unless every validator on the page passed, including the required field
        // validators.
        if(Page.IsValid)
        {
        try
            {
            // If there is no UCID in session, the click does nothing and no popup opens.
            if (Session["UCID"]!=null)
            {
                // The destination system's highest ID is read before the update, so UpdateUseCase
                // can number a moved use case one past it.
                int maxUseCaseID = GetMaxUseCaseID();
                int ucID = GetUseCaseID();
       
                bool editUCOk = UpdateUseCase (ucID, maxUseCaseID);

                if (editUCOk)
                {
                    // The outcome is reported only by opening SuccessUC.aspx or FailedUC.aspx in a
                    // popup. The form itself is not reloaded.
                    Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");   
                }
				else 
				{
					Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");   
				}
            }
            }
			catch(Exception ex)
			{
				Session["ErrorMsg"] = ex.ToString();

				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}			
		}
    }

        
    //===========================================================
    // FUNCTION:	Button1_Click()
    //===========================================================
    private void Button1_Click(object sender, System.EventArgs e)
    {
    }

    //===========================================================
    // FUNCTION:	AttributeTextChanged()
    //===========================================================
    private void AttributeTextChanged()
    {
        // This runs the same update as Save2_Click whenever an attribute box or the system
        // dropdown fires its change event. It does not check validators and does not report the
        // outcome.
        if (Session["UCID"]!=null)
        {
            int maxUseCaseID = GetMaxUseCaseID();
            int ucID = GetUseCaseID();
       
            bool editUCOk = UpdateUseCase (ucID, maxUseCaseID);

            // The script is registered again because a startup script is only emitted in the
            // response that registers it. Without this, the autocomplete would be lost after the
            // change postback.
            EnableAutoComplete();
        }
    }

    //===========================================================
    // FUNCTION:	Author_TextChanged()
    // DESCRIPTION: - Event triggered if the author name has changed
    //===========================================================
    protected void Author_TextChanged(object sender, System.EventArgs e)
    {
       // Each change handler only delegates, so the update rules live in AttributeTextChanged.
       AttributeTextChanged();
    }

    //===========================================================
    // FUNCTION:	Source_TextChanged()
    // DESCRIPTION: - Event triggered if the source of the use case has changed
    //===========================================================
    protected void Source_TextChanged(object sender, System.EventArgs e)
    {
       AttributeTextChanged();
    }

    //===========================================================
    // FUNCTION:	AddedValue_TextChanged()
    // DESCRIPTION: - Event triggered if the added value of the use case has changed 
    //===========================================================
    protected void AddedValue_TextChanged(object sender, System.EventArgs e)
    {
       AttributeTextChanged();
    }

    //===========================================================
    // FUNCTION:	Justification_TextChanged()
    // DESCRIPTION: - Event triggered if the justification of the use case has changed
    //===========================================================
    protected void Justification_TextChanged(object sender, System.EventArgs e)
    {
       AttributeTextChanged();
    }	
    
    //===========================================================
    // FUNCTION:	DropDownSystem_SelectedIndexChanged()
    // DESCRIPTION: - Event triggered if the dropdownlist with the systems is changed
    //===========================================================
    protected void DropDownSystem_SelectedIndexChanged(object sender, System.EventArgs e)
    {
       AttributeTextChanged();
    }        
	}
}

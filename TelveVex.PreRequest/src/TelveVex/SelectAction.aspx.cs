/*
 * Lets the user tick actions of the current use case in PrettyDataGrid1 and, per ticked action,
 * requirements in PrettyDataGrid2, then saves them as a service request in the database and an XML
 * file. The selection lives in Session["selectedActionsTemp"], a SortedList from action ID to
 * ActionComp, which handlers reload before changing it. A command on an action row puts curAcID,
 * curCheckBoxAction, acid and NLang in the session for the requirement binding and checkbox
 * handlers. When CurrentServiceRequestID is set, the stored request's items are ticked and merged
 * into the selection, and saving deletes and reinserts its rows.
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
using XMLProc;
using ClassComponents;
using DBSelect_;
using skmDataGrid;
using DBDelete_;
using System.Data.Odbc;

namespace TelveVex
{
	public class SelectAction : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        ///<summary>
        /// Hold selected action elements
        ///</summary>
        protected System.Collections.ArrayList selectedActions = new System.Collections.ArrayList();
        ///<summary>
        /// Hold selected action elements
        ///</summary>
        protected System.Collections.SortedList selectedActionsTemp = new System.Collections.SortedList();
        ///<summary>
        /// Hold selected Normal Course Funct Req elements
        ///</summary>
        protected System.Collections.ArrayList selectedActionFReqs = new System.Collections.ArrayList();
        ///<summary>
        /// Hold selected Normal Course Funct Req Descr elements
        ///</summary>
        protected System.Collections.ArrayList selectedActionFReqsDescr = new System.Collections.ArrayList();
        ///<summary>
        /// Hold selected Normal Course Non Funct Req elements
        ///</summary>
        protected System.Collections.ArrayList selectedActionNFReqs = new System.Collections.ArrayList();
        ///<summary>
        /// Hold selected Normal Course Non Funct Req Descr elements
        ///</summary>
        protected System.Collections.ArrayList selectedActionNFReqsDescr = new System.Collections.ArrayList();
		/// <summary>
		/// Action grid: cell 0 shows the action ID, cell 2 its text and cell 6 holds CheckBox1,
		/// while DataKeys holds the ID passed as acid to GetSelectAction and stored as
		/// ActionInNormalCourseID.
		/// </summary>
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
        /// <summary>
        /// Requirement grid: cell 0 holds the requirement ID, cell 2 its text, Label3 its type and
        /// cell 5 the cbSelectDelete checkbox; Check_Clicked_Req takes the ID from DataKeys, the
        /// other methods from cell 0.
        /// </summary>
        protected skmDataGrid.PrettyDataGrid PrettyDataGrid2;
        protected System.Web.UI.WebControls.Button Save2;
        protected System.Web.UI.WebControls.Label SavedOK;
        protected System.Web.UI.WebControls.Label SavedFailed;
        protected System.Web.UI.WebControls.Image Image1;


		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (!this.Page.IsPostBack)
				{
                    // Only the first request clears the previous selection, the selected action
                    // and the record of loaded actions, so a fresh visit starts with nothing
                    // ticked; postbacks keep all of them.
                    if (Session["selectedActionsTemp"] != null)
                        Session.Remove("selectedActionsTemp");

                    if (Session["acid"] != null)
                        Session.Remove("acid");

                    if (Session["loadedReqActions"] != null)
                        Session.Remove("loadedReqActions");
                    
					// Both grids are bound before the edit-mode ticking below, since that ticking
					// searches the bound rows of PrettyDataGrid1.
					int ucid = GetUseCaseID();
                    this.BindGridActions(ucid);

                    if(Session["acid"] != null)
                        this.BindGridActionReqs("RequirementID");
                    else
                    {
						this.BindGridActionReqs();
                    }
                    // In edit mode the actions already stored in the request are ticked, which
                    // also rebuilds selectedActionsTemp from them. A missing TriggerForPreEddie
                    // counts as no trigger.
                    if(Convert.ToString(Session["TriggerForPreEddie"]).Equals("UseCase_Action"))
                    {
                        if(Session["CurrentServiceRequestID"] != null)
                        {
                            // Only actions whose ID appears in cell 0 of a bound row get ticked;
                            // stored IDs with no matching row are passed over.
                            this.CheckSelectedReqsWithRequestID(Convert.ToInt32(Session["CurrentServiceRequestID"]), PrettyDataGrid1);
                        }
                    }
				}
			}
			catch (Exception ex)
			{
				// A load failure is traced and a short message written to the response instead of
				// redirecting to the error page.
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred while loading the actions.");
			}
		}

		/// <summary>
		/// InitializeComponent attaches PrettyDataGrid1_SelectItem to the action grid's ItemCommand
		/// before base.OnInit, so row commands reach it on postback.
		/// </summary>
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
			this.PrettyDataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_SelectItem);
		}

        ///<summary>
		/// Gets the ID of the current selected use case.
		///</summary>
        private int GetUseCaseID()
        {
            int ucid = 0;

            // A missing session value gives 0.
            ucid = Convert.ToInt32(Session["SelectedUCID"]);

            return ucid;
        }

        /// <summary>
        /// Shows the actions of the given use case; with none it renders a single message row
        /// instead.
        /// </summary>
        public void BindGridActions(int currentUCID)
        {
            DBSelect dbSelect = new DBSelect();
            DataSet dataSet = dbSelect.GetAllActionDS(currentUCID);

            if (dataSet.Tables[0].Rows.Count == 0)
            {
                // Exactly one blank row is added so the grid still renders, and every column but 3
                // is hidden so its header can carry the message; row selection is switched off so
                // the blank row can't be picked.
                for(int i = 0; i < 1; i++)
                {
                    DataRow dr = dataSet.Tables[0].NewRow();
                    dataSet.Tables[0].Rows.Add(dr);
                }
                PrettyDataGrid1.Columns[0].Visible = false;
                PrettyDataGrid1.Columns[1].Visible = false;
                PrettyDataGrid1.Columns[2].Visible = false;
                PrettyDataGrid1.Columns[4].Visible = false;
                PrettyDataGrid1.Columns[5].Visible = false;
                PrettyDataGrid1.Columns[6].Visible = false;
                this.PrettyDataGrid1.RowSelectionEnabled = false;
                PrettyDataGrid1.Columns[3].Visible = true;
                PrettyDataGrid1.Columns[3].HeaderText = "Currently no actions stored. To add a Normal Course go back to Use Case Authoring Window.";
                this.PrettyDataGrid1.DataSource = dataSet;
                this.PrettyDataGrid1.DataBind();
            }
            else
            {
                // With rows, the table is renamed "action" and bound with the grid's declared
                // columns only.
                dataSet.Tables[0].TableName = "action"; 
            
                PrettyDataGrid1.AutoGenerateColumns = false;
                PrettyDataGrid1.DataSource = dataSet;
                this.PrettyDataGrid1.DataBind();
            }
        }

        /// <summary>
        /// Puts a prompt in PrettyDataGrid2 while no action is chosen. It queries with an empty
        /// natural language text and binds only if that returns no rows, adding one blank row under
        /// the column 1 header; otherwise the grid is left as it was.
        /// </summary>
        private void BindGridActionReqs()
        {
            DBSelect dbSelect = new DBSelect();
            string test = "";
            DataSet dataSet = dbSelect.GetActionReqDS(test);

            if (dataSet.Tables[0].Rows.Count == 0)
            {
                for(int i = 0; i < 1; i++)
                {
                    DataRow dr = dataSet.Tables[0].NewRow();
                    dataSet.Tables[0].Rows.Add(dr);
                }
                PrettyDataGrid2.Columns[0].Visible = false;
                PrettyDataGrid2.Columns[2].Visible = false;
                PrettyDataGrid2.Columns[3].Visible = false;
                PrettyDataGrid2.Columns[5].Visible = false;
                this.PrettyDataGrid2.RowSelectionEnabled = false;
                PrettyDataGrid2.Columns[1].HeaderText = "Please select an action to view related requirements!";
                this.PrettyDataGrid2.DataSource = dataSet;
                this.PrettyDataGrid2.DataBind();
            }
        }

        /// <summary>
        /// Shows the requirements of the action whose text PrettyDataGrid1_SelectItem stored in
        /// Session["NLang"]; without that value it falls back to the prompt version above.
        /// </summary>
        private void BindGridActionReqs(string strSort)
        {
            DBSelect dbSelect = new DBSelect();
            
            if (Session["NLang"] != null)
            {
                DataSet dataSet = dbSelect.GetActionReqDS(Session["NLang"].ToString());
            
            // No requirements: one blank row is shown and the column 1 header asks the user to add
            // some.
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                for(int i = 0; i < 1; i++)
                {
                    DataRow dr = dataSet.Tables[0].NewRow();
                    dataSet.Tables[0].Rows.Add(dr);
                }
                PrettyDataGrid2.Columns[0].Visible = false;
                PrettyDataGrid2.Columns[2].Visible = false;
                PrettyDataGrid2.Columns[3].Visible = false;
                PrettyDataGrid2.Columns[5].Visible = false;
                this.PrettyDataGrid2.RowSelectionEnabled = false;
				PrettyDataGrid2.Columns[1].HeaderText = "Currently no requirements for this action. Please select the '+' symbol to add requirements!";
                this.PrettyDataGrid2.DataSource = dataSet;
                this.PrettyDataGrid2.DataBind();
            }
            else
            {
                // Columns hidden by the empty case are shown again and column 1's header is set
                // back to "ID".
                PrettyDataGrid2.Columns[1].HeaderText = "ID";
                PrettyDataGrid2.Columns[1].Visible = true;
                PrettyDataGrid2.Columns[2].Visible = true;
                PrettyDataGrid2.Columns[3].Visible = true;
                PrettyDataGrid2.Columns[5].Visible = true;
                PrettyDataGrid2.AutoGenerateColumns = false;
                PrettyDataGrid2.DataSource = dataSet;
                this.PrettyDataGrid2.DataBind();
                // Column 0, which carries the requirement ID that the check methods read from
                // Cells[0].Text, is hidden only after the grid is bound.
                PrettyDataGrid2.Columns[0].Visible = false;               
            }
            }
            else if (Session["NLang"] == null)
            {
				BindGridActionReqs();
            }
        }

        /// <summary>
        /// Runs for any command on an action row: records the clicked action in the session, loads
        /// its requirements into PrettyDataGrid2 and ticks those already chosen for it.
        /// </summary>
        public void PrettyDataGrid1_SelectItem(object source, DataGridCommandEventArgs e)
        {
            try
            {
                DBSelect dbSelect = new DBSelect();            

                // curID comes from DataKeys and curActionID from cell 0; the first becomes acid
                // for the requirement lookup, the second keys selectedActionsTemp.
                int curID = Convert.ToInt32(this.PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
                int curActionID = Convert.ToInt32(e.Item.Cells[0].Text); 
                Session["curAcID"] = curActionID;
                bool curCheckBoxAction = ((CheckBox)e.Item.Cells[6].FindControl("CheckBox1")).Checked;
                Session["curCheckBoxAction"] = curCheckBoxAction;
                // The highlighted row is index curID-1, so a key of 3 selects the third row; it
                // matches the clicked row only when keys run 1, 2, 3 in grid order.
                PrettyDataGrid1.SelectedIndex = curID-1;
                Session["acid"] = curID;
                int ucid = 0;
                ucid = this.GetUseCaseID();

                if (Session["acid"] != null)
                {
                        string nlang = "";
                    // GetSelectAction returns the action's natural language text, which the
                    // requirement query then uses through Session["NLang"].
                    nlang = dbSelect.GetSelectAction(Convert.ToInt32(ucid), Convert.ToInt32(Session["acid"]));
                    Session["NLang"] = nlang;
                    this.BindGridActionReqs("RequirementID");

                    // Requirements can only be attached to a ticked action, so for an unticked one
                    // every requirement checkbox is cleared and disabled; a ticked one enables
                    // them again.
                    if(!curCheckBoxAction)    //-->check for normal course
                    {
                        foreach (DataGridItem dgi in this.PrettyDataGrid2.Items)
                        {
                            ((CheckBox)dgi.Cells[5].FindControl("cbSelectDelete")).Checked = false;
                            ((CheckBox)dgi.Cells[5].FindControl("cbSelectDelete")).Enabled = false;
                        }
                    }
                    else
                    {
                        foreach (DataGridItem dgi in this.PrettyDataGrid2.Items)
                        {
                            ((CheckBox)dgi.Cells[5].FindControl("cbSelectDelete")).Enabled = true;
                        }
                    }
                }
                // In edit mode the stored request fills a ticked action once, the first time it is
                // viewed. The checks then come from the in-session selection, and only if this
                // action is in it.
                ArrayList loadedReqActions = (ArrayList)Session["loadedReqActions"];
                if (Session["CurrentServiceRequestID"] != null && curCheckBoxAction && (loadedReqActions == null || !loadedReqActions.Contains(curActionID)))
                {
                    this.CheckSelectedReqsWithRequestID(Convert.ToInt32(Session["CurrentServiceRequestID"]), PrettyDataGrid2);
                    if (loadedReqActions == null)
                        loadedReqActions = new ArrayList();
                    loadedReqActions.Add(curActionID);
                    Session["loadedReqActions"] = loadedReqActions;
                }
                {
                    // Reapplies ticks from the session selection; a requirement ticked above from
                    // the stored request is in both sources and is simply ticked again.
                    if (Session["selectedActionsTemp"] != null)
                    {
                        this.selectedActionsTemp = (SortedList)Session["selectedActionsTemp"];
                        if (this.selectedActionsTemp.ContainsKey(curActionID))
                            this.CheckSelectedReqsWithoutRequestID(this.selectedActionsTemp, curActionID, PrettyDataGrid2);
                    }
                }
            }catch (Exception ex)
            {
                // Any failure stores the exception text in Session["ErrorMsg"] and redirects to
                // ErrorPage.aspx.
                Session["ErrorMsg"] = ex.ToString();
                Response.Redirect("ErrorPage.aspx");                    
            }
        }
        
        /// <summary>
        /// Writes selectedActions to fileRef as an "ActionComp" request with the given ID, so it
        /// must run after Save2_Click has filled that list.
        /// </summary>
        private void SaveActionCompToXml(int serviceRequestID, string fileRef)
        {
            XMLProc.WriteServiceRequest xmlWrite = new XMLProc.WriteServiceRequest(fileRef, selectedActions, "ActionComp");
            xmlWrite.WriteActionCompToXml(serviceRequestID);
        }

        /// <summary>
        /// Ticks the rows of dataGrid that belong to a stored service request: actions come from
        /// column AID for PrettyDataGrid1, requirements from RequirementID for PrettyDataGrid2.
        /// Each ID triggers a full row scan in CheckReqWithRequestID.
        /// </summary>
        private void CheckSelectedReqsWithRequestID(int serviceRequestID, PrettyDataGrid dataGrid)
        {
            DBSelect dbSelect = new DBSelect();
            OdbcDataReader odbcDataReader = null;

            if(dataGrid == this.PrettyDataGrid1)
                odbcDataReader = dbSelect.GetAllActionsWithinServiceRequest(serviceRequestID);
            else if(dataGrid == this.PrettyDataGrid2)
                odbcDataReader = dbSelect.GetAllRequirementWithinServiceRequest(serviceRequestID);
    
            while (odbcDataReader.Read())
            {
                if(dataGrid == this.PrettyDataGrid1)
                    this.CheckReqWithRequestID(Convert.ToInt32(odbcDataReader["AID"]), dataGrid);
                else if(dataGrid == this.PrettyDataGrid2)
                    this.CheckReqWithRequestID(Convert.ToInt32(odbcDataReader["RequirementID"]), dataGrid);
            }
            odbcDataReader.Close();
        }

        /// <summary>
        /// Ticks every row whose cell 0 equals curID and merges it into the session selection as a
        /// user click would: for an action, an ActionComp is added if its ID is new; for a
        /// requirement, it is appended to the current action's lists.
        /// </summary>
        private void CheckReqWithRequestID(int curID, PrettyDataGrid dataGrid)
        {
            string checkBoxID;

            if(dataGrid == this.PrettyDataGrid1)
                checkBoxID = "CheckBox1";
            else
                checkBoxID = "cbSelectDelete";

            foreach (DataGridItem dgi in dataGrid.Items) 
            {
                if(dgi.Cells[0].Text == curID.ToString())
                {
                    // Check checkbox for the given RequirementID.
                    if(dataGrid == this.PrettyDataGrid1)
                    {
                        ((CheckBox)dgi.Cells[6].FindControl(checkBoxID)).Checked = true;
                        // The ActionComp is created only once per action ID, so ticking an already
                        // selected action keeps its requirement lists.
                        int curAcID = Convert.ToInt32(dgi.Cells[0].Text); 
                        int curAcInNCID = Convert.ToInt32(this.PrettyDataGrid1.DataKeys[dgi.ItemIndex]);
                        string currentActionNatLang = dgi.Cells[2].Text;
                        
                        if (Session["selectedActionsTemp"] != null)
                            this.selectedActionsTemp = (SortedList)Session["selectedActionsTemp"];
    
                        // add all in checkBoxActions to SortedList selectedActions.
                        if(!selectedActionsTemp.ContainsKey(curAcID))
                        {
                            ActionComp tempActionComp = new ActionComp();
                            tempActionComp.ActionID = curAcID;
                            tempActionComp.ActionInNormalCourseID = curAcInNCID;
                            tempActionComp.NatLang = currentActionNatLang;
                            this.selectedActionsTemp.Add(curAcID, tempActionComp);
                            Session["selectedActionsTemp"] = this.selectedActionsTemp;
                        }      
                    }
                    else if(dataGrid == this.PrettyDataGrid2)
                    {
                        ((CheckBox)dgi.Cells[5].FindControl(checkBoxID)).Checked = true;
                        if (Session["selectedActionsTemp"] != null)
                            this.selectedActionsTemp = (SortedList)Session["selectedActionsTemp"];

                        int reqID = curID;
                        Label labelType = (Label)dgi.FindControl("Label3");
                        string type = labelType.Text;
                        string currentReqNatLang = dgi.Cells[2].Text;                        
                        // Unboxing needs Session["curCheckBoxAction"] to be set, which
                        // PrettyDataGrid1_SelectItem does before it loads requirements.
                        bool curCheckBoxAction = (bool) Session["curCheckBoxAction"];
                        
                        if(curCheckBoxAction)
                        {
                            int curAcID = Convert.ToInt32(Session["curAcID"]);
                            ActionComp tempActionComp = (ActionComp)this.selectedActionsTemp[curAcID];
                            string isFRorNFR = "";
                            // Types starting with "FR" count as functional and anything else as
                            // non-functional; e.g. requirement 12 of type "FR-2" gives FunctReqs
                            // [12, text], of type "Performance" NonFunctReqs [12, "Performance",
                            // text].
                            if (type.StartsWith("FR"))
                                isFRorNFR = "FR";
                            else
                                isFRorNFR = "NFR";
                            if (tempActionComp.FunctReqs != null || tempActionComp.NonFunctReqs != null)
                            {
                                // A requirement already in either list is not added again, which
                                // keeps the records at their strides of 2 and 3.
                                if (!tempActionComp.FunctReqs.Contains(reqID) && !tempActionComp.NonFunctReqs.Contains(reqID))
                                {
                                    
                                    if (isFRorNFR == "FR")
                                    {
                                        tempActionComp.FunctReqs.Add(reqID);
                                        tempActionComp.FunctReqs.Add(currentReqNatLang);
                                    }                                      
                                    else if (isFRorNFR == "NFR")
                                    {
                                        tempActionComp.NonFunctReqs.Add(reqID);
                                        tempActionComp.NonFunctReqs.Add(type);
                                        tempActionComp.NonFunctReqs.Add(currentReqNatLang);
                                    }                                        
                                    //Put changes of tempActionComp into the SortedList<ActionComp>
                                    Session["selectedActionsTemp"] = this.selectedActionsTemp;
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ticks the requirement rows stored for one action by reading the ID at the start of each
        /// record: FunctReqs [12, "a", 17, "b"] yields 12 and 17 (step 2), NonFunctReqs [20,
        /// "Performance", "c"] yields 20 (step 3). The caller checks first that acID is a key.
        /// </summary>
        private void CheckSelectedReqsWithoutRequestID(SortedList selectedActionsLocal, int acID, PrettyDataGrid dataGrid)
        {
            ActionComp tempActionComp = (ActionComp)selectedActionsLocal[acID];
            for(int i = 0; i < tempActionComp.FunctReqs.Count; i+=2)
            {
                this.CheckReqWithoutRequestID((int)tempActionComp.FunctReqs[i], dataGrid);
            }
            for(int j = 0; j < tempActionComp.NonFunctReqs.Count; j+=3)
            {
                this.CheckReqWithoutRequestID((int)tempActionComp.NonFunctReqs[j], dataGrid);
            }
        }

        /// <summary>
        /// Ticks cbSelectDelete on every row whose cell 0 text equals reqID; no other state
        /// changes.
        /// </summary>
        private void CheckReqWithoutRequestID(int reqID, PrettyDataGrid dataGrid) 
        {
            string checkBoxID = "cbSelectDelete";
            foreach (DataGridItem dgi in dataGrid.Items) 
            {
                if(dgi.Cells[0].Text == reqID.ToString())
                {
                    ((CheckBox)dgi.Cells[5].FindControl(checkBoxID)).Checked = true;
                }
            }
        }

        /// <summary>
        /// Inserts a new service request for the use case with an ID one above the current maximum,
        /// e.g. maximum 41 gives ID 42 and file "ServiceRequest_42.xml", then links each selected
        /// action and requirement to it.
        /// </summary>
        private bool CreateNewServiceRequest(int ucID)
        {
            DBSelect dbSelect = new DBSelect();
            DBInsert_.DBInsert dbInsert = new DBInsert_.DBInsert();
            string usertest = "sampleuser";
            int maxTempServiceRequestID = dbSelect.GetMaxServiceRequestID();
            string fileRef = "ServiceRequest_" + (maxTempServiceRequestID + 1) + ".xml";
            ClassComponents.Query dbSR = new ClassComponents.Query();
            // InsertServiceRequestAction records the request with the user name "sampleuser", the
            // file name and the use case ID.
            string mySQLErr = dbInsert.InsertServiceRequestAction(maxTempServiceRequestID + 1, usertest, fileRef, ucID);

            bool status;
            string mySQLErrApp = "";

            // The insert helpers return error text, empty meaning success; the link inserts' texts
            // are concatenated, so any single failure makes the total non-empty.
            if(mySQLErr == "")
            {
                for(int i = 0; i < this.selectedActions.Count; i++)
                {
                    ActionComp currentActionComp = (ActionComp)this.selectedActions[i];
                    mySQLErrApp += dbInsert.InsertServiceRequestWithAction(maxTempServiceRequestID+1, currentActionComp.ActionID);

                    // Loop bounds stop before an incomplete record: FunctReqs of 4 items visits j
                    // = 0 and 2, NonFunctReqs of 6 items visits k = 0 and 3, each the requirement
                    // ID of a record.
                    for(int j = 0; j < currentActionComp.FunctReqs.Count - 1;  j+=2)
                    {
                        mySQLErrApp += dbInsert.InsertServiceRequestWithReq(maxTempServiceRequestID+1, (int)currentActionComp.FunctReqs[j]);    
                    }
                    for(int k = 0; k < currentActionComp.NonFunctReqs.Count - 2;  k+=3)
                    {
                        mySQLErrApp += dbInsert.InsertServiceRequestWithReq(maxTempServiceRequestID+1, (int)currentActionComp.NonFunctReqs[k]);    
                    }
                }
                if(mySQLErrApp == "")
                {
                    status = true;
                    // Storing the new ID turns later saves in this session into updates of the
                    // same request, and the XML file is written only after all database inserts
                    // succeeded.
                    Session["CurrentServiceRequestID"] = (maxTempServiceRequestID+1);
                    //XML Saving     
                    this.SaveActionCompToXml(Convert.ToInt32(Session["CurrentServiceRequestID"]), fileRef);
                }
                else
                    status = false;
            }
            else
                status = false;

            return status;
        }

        /// <summary>
        /// Replaces the actions and requirements of an existing request: the two deletions run in
        /// order, inserts follow only if both succeeded, and any insert error text makes the result
        /// false and skips the XML write.
        /// </summary>
        private bool UpdateServiceRequest(int serviceRequestID)
        {
            DBInsert_.DBInsert dbInsert = new DBInsert_.DBInsert();
            DBDelete dbDelete = new DBDelete();

            // first delete existing actions            
            bool status = dbDelete.DeleteActionWithinServiceRequest(serviceRequestID);
            // then delete existing requirements
            if(status)
                status = dbDelete.DeleteReqWithinServiceRequest(serviceRequestID);
            // then insert new actions and reqs
            bool status2;
            string mySQLErrApp = "";
            if(status)
            {
                for(int i = 0; i < this.selectedActions.Count; i++)
                {
                    ActionComp currentActionComp = (ActionComp)this.selectedActions[i];
                    mySQLErrApp += dbInsert.InsertServiceRequestWithAction(serviceRequestID, currentActionComp.ActionID); 

                    for(int j = 0; j < currentActionComp.FunctReqs.Count - 1;  j+=2)
                    {
                        mySQLErrApp += dbInsert.InsertServiceRequestWithReq(serviceRequestID, (int)currentActionComp.FunctReqs[j]);    
                    }
                    for(int k = 0; k < currentActionComp.NonFunctReqs.Count - 2;  k+=3)
                    {
                        mySQLErrApp += dbInsert.InsertServiceRequestWithReq(serviceRequestID, (int)currentActionComp.NonFunctReqs[k]);    
                    }
                }
                if(mySQLErrApp == "")
                {
                    status2 = true;
                    //XML Saving start
                    string fileRef = "ServiceRequest_" + serviceRequestID + ".xml";
                    this.SaveActionCompToXml(serviceRequestID, fileRef);
                }
                else
                    status2 = false;
            }
            else
                status2 = false;

            return status2;
        }
        
        /// <summary>
        /// check all check boxes for regarding actions.
        /// </summary>
        public void Check_Clicked_Action(Object sender, EventArgs e)
        {
            // Handles a tick change on an action row: reads the row through the checkbox's
            // NamingContainer and updates selectedActionsTemp under the action ID from cell 0.
            CheckBox cb = (CheckBox) sender;
            DataGridItem dgi = (DataGridItem) cb.NamingContainer;
            bool curCheckBoxAction = ((CheckBox)dgi.Cells[6].FindControl("CheckBox1")).Checked;
            int curAcID = Convert.ToInt32(dgi.Cells[0].Text); 
            int curAcInNCID = Convert.ToInt32(this.PrettyDataGrid1.DataKeys[dgi.ItemIndex]);
            string currentActionNatLang = dgi.Cells[2].Text;

            if (Session["selectedActionsTemp"] != null)
                this.selectedActionsTemp = (SortedList)Session["selectedActionsTemp"];
    
            // Ticking adds a new ActionComp only if the ID isn't present yet; unticking removes
            // the action together with every requirement chosen for it.
            if (curCheckBoxAction == true)
            {
                // add all in checkBoxActions to SortedList selectedActions.
                if(!selectedActionsTemp.ContainsKey(curAcID))
                {
                    ActionComp tempActionComp = new ActionComp();
                    tempActionComp.ActionID = curAcID;
                    tempActionComp.ActionInNormalCourseID = curAcInNCID;
                    tempActionComp.NatLang = currentActionNatLang;
                    selectedActionsTemp.Add(curAcID, tempActionComp);
                    Session["selectedActionsTemp"] = selectedActionsTemp;
                }      
            }
            else
            {
                selectedActionsTemp.Remove(curAcID);
            }
            
        }
        /// <summary>
        /// Handles a tick change on a requirement row by updating the current action's FunctReqs or
        /// NonFunctReqs in the session selection; curAcID and curCheckBoxAction must have been
        /// stored by PrettyDataGrid1_SelectItem, since unboxing a missing flag throws.
        /// </summary>
        public void Check_Clicked_Req(Object sender, EventArgs e)
        {
            if (Session["selectedActionsTemp"] != null)
                this.selectedActionsTemp = (SortedList)Session["selectedActionsTemp"];
            CheckBox cb = (CheckBox) sender;
            DataGridItem dgi = (DataGridItem) cb.NamingContainer;
            bool curCheckBoxReq = ((CheckBox)dgi.Cells[5].FindControl("cbSelectDelete")).Checked;
            // Here the requirement ID comes from DataKeys, not from cell 0 as in the check
            // methods.
            int reqID = Convert.ToInt32(this.PrettyDataGrid2.DataKeys[dgi.ItemIndex]);
            Label labelType = (Label)dgi.FindControl("Label3");
            string type = labelType.Text;
            string currentReqNatLang = dgi.Cells[2].Text;
            bool curCheckBoxAction = (bool) Session["curCheckBoxAction"];
            
            if(curCheckBoxAction)
            {
                int curAcID = Convert.ToInt32(Session["curAcID"]);
                // The ticked action is expected in selectedActionsTemp, where Check_Clicked_Action
                // or edit-mode loading puts it.
                ActionComp tempActionComp = (ActionComp)this.selectedActionsTemp[curAcID];
                if(curCheckBoxReq == true)
                {
                    string isFRorNFR = "";
                    if (type.StartsWith("FR"))
                    isFRorNFR = "FR";
                    else
                    isFRorNFR = "NFR";
                    if (tempActionComp.FunctReqs != null || tempActionComp.NonFunctReqs != null)
                    {
                        if (!tempActionComp.FunctReqs.Contains(reqID) && !tempActionComp.NonFunctReqs.Contains(reqID))
                        {
                            
                            if (isFRorNFR == "FR")
                            {
                                tempActionComp.FunctReqs.Add(reqID);
                                tempActionComp.FunctReqs.Add(currentReqNatLang);
                            }                                      
                            else if (isFRorNFR == "NFR")
                            {
                                tempActionComp.NonFunctReqs.Add(reqID);
                                tempActionComp.NonFunctReqs.Add(type);
                                tempActionComp.NonFunctReqs.Add(currentReqNatLang);
                            }                                        
                        }
                    }
                }
                else
                {
                    // Removal is by position, so only this requirement's pair or triple goes,
                    // even if another requirement shares its type or text.
                    if (tempActionComp.FunctReqs.Contains(reqID))
                    {
                        // RemoveAt at the same index twice drops the ID and then its text, which
                        // has shifted into that slot: removing 17 from [12, "a", 17, "b"] gives
                        // IndexOf 2 and leaves [12, "a"].
                        int fIndex = tempActionComp.FunctReqs.IndexOf(reqID);
                        tempActionComp.FunctReqs.RemoveAt(fIndex);
                        tempActionComp.FunctReqs.RemoveAt(fIndex);
                    }
                    else if (tempActionComp.NonFunctReqs.Contains(reqID))
                    {
                        int nfIndex = tempActionComp.NonFunctReqs.IndexOf(reqID);
                        tempActionComp.NonFunctReqs.RemoveAt(nfIndex);
                        tempActionComp.NonFunctReqs.RemoveAt(nfIndex);
                        tempActionComp.NonFunctReqs.RemoveAt(nfIndex);
                    }
                }
                //Put changes of tempActionComp into the SortedList<ActionComp>
                Session["selectedActionsTemp"] = this.selectedActionsTemp;
            }
            else
            {
                // Without a ticked current action nothing changes and the user is told to select
                // one.
                this.SavedFailed.Text = "Please select an action first!";
            }
        }

        /// <summary>
        /// Removes those of the listed session keys that are set; Save2_Click calls it only after a
        /// successful save.
        /// </summary>
        private void DeleteSessions()
        {
            if(Session["CurrentQueryID"] != null)
                Session.Remove("CurrentQueryID");
            if(Session["selectedRegistries"] != null)
                Session.Remove("selectedRegistries");
            if(Session["selectedDateRange"] != null)
                Session.Remove("selectedDateRange");
            if(Session["selectedOwner"] != null)
                Session.Remove("selectedOwner");
            if(Session["selectedTermExpansion"] != null)
                Session.Remove("selectedTermExpansion");
            if(Session["selectedPartOfSpeech"] != null)
                Session.Remove("selectedPartOfSpeech");
            if(Session["selectedMaxResults"] != null)
                Session.Remove("selectedMaxResults");
            if(Session["selectedProvider"] != null)
                Session.Remove("selectedProvider");
            if(Session["RequestHistoryDataGrid.SelectedIndex"] != null)
                Session.Remove("RequestHistoryDataGrid.SelectedIndex");
        }
        
        /// <summary>
        /// Save service request when the "Save" button has been hit.
        /// </summary>
        protected void Save2_Click(object sender, System.EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    // No selection in the session stops the save; one emptied by unticking still
                    // passes and saves a request with no actions.
                    if(Session["selectedActionsTemp"] == null)
                        this.SavedFailed.Text = "Please select at least one element!" ;
                    else
                    {
                        this.SavedOK.Text = "";
                        this.SavedFailed.Text = "";
                        this.selectedActionsTemp = (System.Collections.SortedList)Session["selectedActionsTemp"];
                        
                        // SortedList enumerates keys in ascending action ID order, which becomes
                        // the order of the inserts and of the XML.
                        foreach(int k in this.selectedActionsTemp.Keys)
                        {
                            ActionComp tempActionComp = (ActionComp)this.selectedActionsTemp[k];
                            selectedActions.Add(tempActionComp);
                        }

                        bool status = false;
                        //If new Request
                        if(Session["CurrentServiceRequestID"] == null)
                        {
                            status = CreateNewServiceRequest(Convert.ToInt32(Session["SelectedUCID"]));
                         
                            if (status)
                            {
                                this.SavedOK.Text = "Your selection has been added successfully.";
                                Session["CreatePreRequestButton"] = "true";
                                Session["ServiceRequestType"] = "ActionComp";
                                DeleteSessions();
                            }
                            else
                                this.SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";                        
                        }
                        else //edit existing Request
                        {
                            status = UpdateServiceRequest(Convert.ToInt32(Session["CurrentServiceRequestID"]));
                            if (status)
                            {
                                this.SavedOK.Text = "Your selection has been added successfully.";
                                Session["CreatePreRequestButton"] = "true";
                                Session["ServiceRequestType"] = "ActionComp";
                                // Sets the edit trigger that Page_Load checks to tick this
                                // request's actions on a later first load.
                                Session["TriggerForPreEddie"] = "UseCase_Action";//-->edit
                                DeleteSessions();
                            }
                            else
                                this.SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";                        

                        }
                    }  
                }
                catch (Exception ex)
                {
                    // Any exception is traced and reported with the same message as a failed
                    // insert.
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    this.SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";
                }
            }
        }

        protected void PrettyDataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
    }
}

/*
 * Lets a user confirm the system held in Session["SystemName"] and tick its requirements, then
 * saves that choice as a service request. On first load it looks up the system ID, sets the name
 * checkbox from the current service request XML, binds the requirement grid and pre-ticks
 * requirements already linked to Session["CurrentServiceRequestID"]. On save it splits ticked rows
 * into an "FR" group and the rest. It then either creates a request with the next ID or replaces
 * the links of the current one, writes ServiceRequest_<id>.xml and clears search-related session
 * keys. Session state carries the system name and request ID between requests.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using XMLProc;
using PreRequest;
using ClassComponents;
using DBSelect_;
using DBInsert_;
using DBUpdate_;
using DBDelete_;
using skmDataGrid;

namespace TelveVex
{
	/// <summary>
	/// Summary description for SelectSystem.
	/// </summary>
	public class SelectSystem : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label SysName;
		protected System.Web.UI.WebControls.CheckBox cbSysName;
		protected skmDataGrid.PrettyDataGrid SysRDataGrid;
		protected System.Web.UI.WebControls.Button Save2;
		protected System.Web.UI.WebControls.Label SavedOK;
		protected System.Web.UI.WebControls.Label SavedFailed;

		/// <summary>
		/// Filled by StoreSelectedSysReqs during a save; each page request gets a new instance, so
		/// they start empty. The Descr lists are flat: "FR" rows add (key, description) pairs,
		/// other rows add (key, label text, description) triples.
		/// </summary>
		protected System.Collections.ArrayList selectedSysFReqs = new System.Collections.ArrayList();
		protected System.Collections.ArrayList selectedSysFReqsDescr = new System.Collections.ArrayList();
		protected System.Collections.ArrayList selectedSysNFReqs = new System.Collections.ArrayList();
		protected System.Collections.ArrayList selectedSysNFReqsDescr = new System.Collections.ArrayList();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first load matters because rebinding on a postback would rebuild
			// the rows and lose the ticks that Save2_Click reads.
			if (!Page.IsPostBack)
			{
				int intSystemID = GetSystemID();
				GetSystemInfo();

				CheckBoxStatusChecked();
				CheckBoxStatusEnabled();
				BindGridSysReqs("RequirementID");

				if (Session["CurrentServiceRequestID"] != null)
				{
					// Pre-ticking needs the rows that BindGridSysReqs has just created.
					CheckSelectedReqs(Convert.ToInt32(Session["CurrentServiceRequestID"]),SysRDataGrid);
				}
	
			}

		}

		/************ GET SYSTEM ATTRIBUTES ***********/

		private int GetSystemID()
		{
			DBSelect obDBSelect = new DBSelect();

			// Throws NullReferenceException if Session["SystemName"] is not set, because ToString
			// is called on null.
			int intSystemID = obDBSelect.GetSystemID(Session["SystemName"].ToString());

			return intSystemID;
		}

		private void GetSystemInfo()
		{
			SysName.Text = Session["SystemName"].ToString();
		}

		/**************** CHECK BOX FIELDS ***************/

		private void CheckBoxStatusEnabled()
		{

			SysName.Text = Session["SystemName"].ToString();
			cbSysName.Enabled = true;

		}

		/***************** CHECK BOX FIELDS CHECKED ****/

		private void CheckBoxStatusChecked()
		{
			if (Session["CurrentQueryID"] != null)
			{
				CheckSystemFieldsFromQuery();
			}
		}

		private void CheckSystemFieldsFromQuery()
		{
			cbSysName.Checked = false;

			// The file name is rebuilt from the service request ID in the same form that
			// CreateNewServiceRequest and UpdateServiceRequest write.
			ReadServiceRequest obReadSR = new ReadServiceRequest("ServiceRequest_" + Session["CurrentServiceRequestID"].ToString()+ ".xml", "ServiceRequest");

			SystemComp	obSystemComp = obReadSR.GetSystemCompFromXML();

			if(!obSystemComp.SystemName.Equals(String.Empty))
             {
				cbSysName.Checked = true;
			}
		}

		/**************** CHECKBOX BINDING ***************/

		private void BindGridSysReqs(string strSort)
		{
			int intSystemID = GetSystemID();
			DBSelect obDBSelect = new DBSelect();
			DataSet obDsReq = obDBSelect.GetAllSystemRequirementsDS(intSystemID);

			// With no requirements, one blank row is added so the grid still renders; its header
			// then carries the message, and the other columns and row selection are switched off.
			if (obDsReq.Tables[0].Rows.Count == 0)
			{
				for (int i=0; i<1; i++)
				{
					DataRow obDsAddReq = obDsReq.Tables[0].NewRow();
					obDsReq.Tables[0].Rows.Add(obDsAddReq);
				}
				((DataGrid)SysRDataGrid).Columns[0].Visible = false;
				((DataGrid)SysRDataGrid).Columns[2].Visible = false;
				((DataGrid)SysRDataGrid).Columns[3].Visible = false;
				((DataGrid)SysRDataGrid).Columns[5].Visible = false;
				((DataGrid)SysRDataGrid).Columns[6].Visible = false;

				SysRDataGrid.RowSelectionEnabled = false;
				((DataGrid)SysRDataGrid).Columns[1].HeaderText = "Currently no requirements. To add new requirements go back to Use Case Authoring Window.";

				((DataGrid)SysRDataGrid).DataSource = obDsReq;
				((DataGrid)SysRDataGrid).DataBind();
			}
			else
			{
				((DataGrid)SysRDataGrid).AutoGenerateColumns = false;
				((DataGrid)SysRDataGrid).DataSource = obDsReq;
				((DataGrid)SysRDataGrid).DataBind();
				((DataGrid)SysRDataGrid).Columns[0].Visible = false;
			}

		}


		/***************CHECK SELECTED RESOURCES ***********/

		private void CheckSelectedReqs(int serviceRequestID, PrettyDataGrid dataGrid)
		{
			DBSelect obDBSelect = new DBSelect();
			OdbcDataReader reader;
			int intServiceRequestID = serviceRequestID;
			// Each linked requirement ID triggers a full scan of the grid rows in CheckReq, so the
			// cost grows with links times rows.
			reader = obDBSelect.GetAllRequirementWithinServiceRequest(intServiceRequestID);
			while (reader.Read())
			{
				CheckReq(Convert.ToInt32(reader["RequirementID"]), dataGrid);
			}
			reader.Close();
		}

		private void CheckReq(int reqID, PrettyDataGrid dataGrid)
		{
			string dgrid="selectSysReq";
			foreach (DataGridItem item in ((DataGrid)dataGrid).Items)
			{
				// Matching uses the text of cell 0, so that column must render the plain
				// requirement ID; the checkbox with ID selectSysReq is then looked up in cell 5.
				if (item.Cells[0].Text == reqID.ToString())
				{
					((CheckBox)item.Cells[5].FindControl(dgrid)).Checked = true;
				}
			}
		}


		/*************** SELECTED ATTRIBUTES ************/

		private SystemComp StoreSelectedSysAttributes()
		{
			SystemComp obSysComp = new SystemComp();

			int intSystemID = GetSystemID();
			obSysComp.SystemID = intSystemID;

			if (cbSysName.Checked)
				obSysComp.SystemName = SysName.Text;
			else if (!cbSysName.Checked)
				obSysComp.SystemName = "empty";

			return obSysComp;
		}


		/******************* SELECTED REQ *************/

		private SortedList StoreSelectedSysReqs()
		{
			int sizeSysFReq = 0;
			int sizeSysNFReq = 0;

			foreach (DataGridItem item in ((DataGrid)SysRDataGrid).Items)
			{
                if (!((item.ItemType == ListItemType.Header)||(item.ItemType == ListItemType.Footer)||(item.ItemType == ListItemType.Pager)))
                {
					bool b = ((CheckBox)item.Cells[5].FindControl("selectSysReq")).Checked;
					if (b == true)
					{
						// The row's grid data key, not its label text, is what gets linked to the
						// service request.
						int kee = Convert.ToInt32(((DataGrid)SysRDataGrid).DataKeys[item.ItemIndex]);
						Label temp1 = (Label)item.Cells[1].FindControl("Label1");
						String temp = temp1.Text.ToString();
						String immDescr = item.Cells[2].Text.ToString();

						// Rows whose label text starts with "FR" go to the first group; any other
						// text, including an empty one, goes to the second.
						if (temp.StartsWith("FR"))
						{
							selectedSysFReqs.Add(kee);

							selectedSysFReqsDescr.Add(kee);
							// Example: ticking an "FR" row with key 7 and another row with key 4
							// and label L gives FReqsDescr [7, desc7] and NFReqsDescr [4, L,
							// desc4].
							selectedSysFReqsDescr.Add(immDescr);

							sizeSysFReq += 1;
						}
						else
						{
							selectedSysNFReqs.Add(kee);

							selectedSysNFReqsDescr.Add(kee);
							selectedSysNFReqsDescr.Add(temp);
							selectedSysNFReqsDescr.Add(immDescr);

							sizeSysNFReq += 1;
						}
					}
				}
			}
			

			((DataGrid)SysRDataGrid).EditItemIndex = -1;

			// An empty group becomes null, and that null is what Save2_Click passes on as the
			// group's description list.
			if (sizeSysFReq.Equals(0))
			{
				selectedSysFReqs = null;
				selectedSysFReqsDescr = null;
			}
			if(sizeSysNFReq.Equals(0))
			{
				selectedSysNFReqs = null;
				selectedSysNFReqsDescr = null;
			}

			SortedList _SysReqs = new SortedList();
			// Builds keys 0..n-1 with "FR" IDs first, then the others, values as strings: "FR"
			// keys 7, 9 and other key 4 give {0:"7", 1:"9", 2:"4"}. With nothing ticked the result
			// is null.
			if (selectedSysFReqs != null || selectedSysNFReqs !=null)
			{
				if (selectedSysFReqs != null)
				{
					for (int i=0; i<selectedSysFReqs.Count; i++)
					{
						_SysReqs.Add(i,selectedSysFReqs[i].ToString());
					}
					if (selectedSysNFReqs != null)
					{
						// j carries on after the "FR" entries because SortedList.Add throws on a
						// duplicate key.
						for (int j=selectedSysFReqs.Count; j<selectedSysFReqs.Count+selectedSysNFReqs.Count; j++)
						{
							_SysReqs.Add(j,selectedSysNFReqs[j-selectedSysFReqs.Count].ToString());
						}
					}
				}
				else
				{
					if (selectedSysNFReqs != null)
					{
						for (int i=0; i<selectedSysNFReqs.Count; i++)
						{
							_SysReqs.Add(i,selectedSysNFReqs[i].ToString());
						}
					}
				}
			}
			else
				_SysReqs = null;

			return _SysReqs;
		}

		/******************** DO SAVE PROCESS *************/

	private bool CreateNewServiceRequest(int sysID, SortedList selectedReqs,
		System.Collections.ArrayList selectedFReqsDescr, System.Collections.ArrayList selectedNFReqsDescr)
	{
		DBSelect obDBSelect = new DBSelect();
		DBInsert obDBInsert = new DBInsert();

		string userName = "demo_user";

     	// The new ID is the current maximum plus one: with a maximum of 41 the request becomes 42
     	// and its file ServiceRequest_42.xml.
     	int maxServiceRequestID = obDBSelect.GetMaxServiceRequestID();

		string serviceRequestFileRef = "ServiceRequest_"+(maxServiceRequestID+1).ToString()+".xml";

		Query obQuery = new Query();
		bool reqResult;
		string strDBInsertResultSysReqs = "";

		//*** main SERVICE REQUEST Table
		string strsysres = obDBInsert.InsertServiceRequestSys(maxServiceRequestID+1, userName, serviceRequestFileRef, sysID);

		// Insert methods signal success with an empty string; their messages are concatenated, so
		// any non-empty text marks the save as failed.
		if (strsysres == "")
		{
			if (selectedReqs !=null)
			{
				for (int i=0; i<selectedReqs.Count; i++)
				{
					strDBInsertResultSysReqs += obDBInsert.InsertServiceRequestWithReq(maxServiceRequestID+1, Convert.ToInt32(selectedReqs[i]));
				}
			}

			if (strDBInsertResultSysReqs == "")
			{
				reqResult = true;
				// Set before SaveSystemCompToXml, which reads it back, and it sends later saves on
				// this page down the update path.
				Session["CurrentServiceRequestID"] = maxServiceRequestID+1;

				SaveSystemCompToXml(Convert.ToInt32(Session["CurrentServiceRequestID"]),selectedFReqsDescr, selectedNFReqsDescr,serviceRequestFileRef);
			}
			else
			{
				reqResult = false;
			}
		}
		else
		{
			reqResult = false;
		}

		return reqResult;

	}


	private bool UpdateServiceRequest(int serviceRequestID, int sysID, SortedList selectedReqs,
		System.Collections.ArrayList selectedFReqsDescr, System.Collections.ArrayList selectedNFReqsDescr)
	{
		DBInsert obDBInsert = new DBInsert();
		DBDelete obDBDelete = new DBDelete();

		string strDBInsertResultReqs = "";
		// Every existing requirement link is deleted first, so requirements unticked since the
		// last save are dropped; nothing is inserted if the delete reports failure.
		bool deleteReqResult = obDBDelete.DeleteReqWithinServiceRequest(serviceRequestID);
		bool retVal;

		if (deleteReqResult)
		{
			if (selectedReqs !=null)
			{
				for (int i=0; i<selectedReqs.Count; i++)
				{
					strDBInsertResultReqs += obDBInsert.InsertServiceRequestWithReq(serviceRequestID, Convert.ToInt32(selectedReqs[i]));
				}
			}

			if (strDBInsertResultReqs == "")
			{
				retVal = true;
				string serviceRequestFileRef = "ServiceRequest_"+serviceRequestID.ToString()+".xml";
				// Writes the XML again under the same file name used for this ID, with the current
				// selection.
				SaveSystemCompToXml(serviceRequestID, selectedFReqsDescr, selectedNFReqsDescr ,serviceRequestFileRef);
			}
			else
			{
				retVal = false;
			}
		}
		else
		{
			retVal = false;
		}

		return retVal;
	}


	private void SaveSystemCompToXml(int serviceRequestID,
		System.Collections.ArrayList selectedFReqsDescr,
		System.Collections.ArrayList selectedNFReqsDescr,
		string fileRef)
	{
		//*** process for XmlFile
		SystemComp obSysComp = StoreSelectedSysAttributes();
		// The stored system name comes from cbSysName and SysName as they stand at save time.
		WriteServiceRequest obWriteSR = new WriteServiceRequest(fileRef, obSysComp, "SystemComp");
		obWriteSR.WriteSystemCompToXml(serviceRequestID, selectedFReqsDescr, selectedNFReqsDescr);
	}


	private void DeleteSessions()
	{
		if (Session["CurrentQueryID"] != null) Session.Remove("CurrentQueryID");//*** needs to be removed otherwise xml object, which needs to be created later will not be created

		//*** search for resources and then process a service request session
		if (Session["selectedRegistries"] != null) Session.Remove("selectedRegistries");
		if (Session["selectedDateRange"] != null) Session.Remove("selectedDateRange");
		if (Session["selectedOwner"] != null) Session.Remove("selectedOwner");
		if (Session["selectedTermExpansion"] != null) Session.Remove("selectedTermExpansion");
		if (Session["selectedPartOfSpeech"] != null) Session.Remove("selectedPartOfSpeech");
		if (Session["selectedMaxResults"] != null) Session.Remove("selectedMaxResults");
		if (Session["selectedProvider"] != null) Session.Remove("selectedProvider");
		if (Session["RequestHistoryDataGrid.SelectedIndex"] != null) Session.Remove("RequestHistoryDataGrid.SelectedIndex");
	}


	/***************** BUTTON PROCESSING ****************/

		protected void Save2_Click(object sender, System.EventArgs e)
		{
			if (this.Page.IsValid)
			{
				try
				{
					// Runs before the name check; when the name is unticked the collected lists
					// are simply discarded.
					SortedList selectedReqs = StoreSelectedSysReqs();

					if (cbSysName.Checked == false)
						SavedFailed.Text = "Please select at least one element - system name has to be selected!";
					else
					{
						SavedOK.Text = ""; SavedFailed.Text = ""; //*** clear message labels

						int intSystemID = GetSystemID();

						bool reqResult;

						// Without a current service request a new one is created; otherwise the
						// existing one's links are replaced.
						if (Session["CurrentServiceRequestID"] == null)
						{
							//***** new service request
							reqResult = CreateNewServiceRequest(intSystemID, selectedReqs, selectedSysFReqsDescr, selectedSysNFReqsDescr);

							if (reqResult == true)
							{
								SavedOK.Text = "Your selection has been added successfully.";
								Session["CreatePreRequestButton"] = "true";
								Session["ServiceRequestType"] = "SystemComp";

								// Search-related session keys are cleared only after a successful
								// save.
								this.DeleteSessions();
							}
							else
							{
								SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";
							}
						}
						else
						{
							//***** service request already exists - return existing service request

							reqResult = UpdateServiceRequest(Convert.ToInt32(Session["CurrentServiceRequestID"]), intSystemID,
								 selectedReqs,selectedSysFReqsDescr, selectedSysNFReqsDescr);

							if (reqResult == true)
							{
								SavedOK.Text = "Your selection has been added successfully.";
								Session["CreatePreRequestButton"] = "true";
								Session["ServiceRequestType"] = "SystemComp";
								// Only the update path sets TriggerForPreEddie.
								Session["TriggerForPreEddie"] = "System";

								this.DeleteSessions();
							}
							else
							{
								SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";
							}
	
						}
					}
				}
				catch (Exception ex)
				{
					// Any exception is reported through the failure label with a general message.
					SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";
				}
			}
		}
	}
}

/*
 * Lets a user choose which parts of a stored use case, and which of its functional and
 * non-functional requirements, go into a service request, and then saves that choice. On first
 * load the page fills its labels from the database and lists the actors. It unticks and disables
 * checkboxes whose field is empty and binds both requirement grids. When a request is already
 * open, it restores earlier ticks from that request's XML file and its stored requirement links.
 * Saving gathers the ticked grid rows into the instance lists and merges their IDs. It then either
 * creates a request with the next ID or replaces the links of the open one, and writes the XML
 * file in both cases. The session keys SelectedUCID and CurrentServiceRequestID carry the use case
 * and the request between requests.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.Odbc;
using XMLProc;
using DBSelect_;
using DBInsert_;
using DBDelete_;

namespace TelveVex
{
	public class SelectBasics : System.Web.UI.Page
	{
		
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label UCName;
		protected System.Web.UI.WebControls.CheckBox cbUCName;
		protected System.Web.UI.WebControls.Label TBoxActors;
		protected System.Web.UI.WebControls.CheckBox cbActors;
		protected System.Web.UI.WebControls.Label Precis;
		protected System.Web.UI.WebControls.CheckBox cbPrecis;
		protected System.Web.UI.WebControls.Label ProblemStmt;
		protected System.Web.UI.WebControls.CheckBox cbProblemStmt;
		protected System.Web.UI.WebControls.Label Assumptions;
		protected System.Web.UI.WebControls.CheckBox cbAssumptions;
		protected System.Web.UI.WebControls.Label Preconditions;
		protected System.Web.UI.WebControls.CheckBox cbPreconditions;
		protected System.Web.UI.WebControls.Label SuccEnd;
		protected System.Web.UI.WebControls.CheckBox cbSuccEnd;
		protected System.Web.UI.WebControls.Label UnSuccEnd;
		protected System.Web.UI.WebControls.CheckBox cbUnSuccEnd;
		protected System.Web.UI.WebControls.Label TriggerEvent;
		protected System.Web.UI.WebControls.CheckBox cbTriggerEvent;
		protected skmDataGrid.PrettyDataGrid FRDataGrid;
		protected skmDataGrid.PrettyDataGrid NFRDataGrid;
		protected System.Web.UI.WebControls.Button Save2;
		protected System.Web.UI.WebControls.Label SavedOK;
		protected System.Web.UI.WebControls.Label SavedFailed;

		/// <summary>
		/// Filled by StoreSelectedFunctReqs during a save click; a page object is created per
		/// request, so the list starts empty each time. It is set to null when nothing is ticked,
		/// and StoreAllSelectedReqs and the XML writer then receive null.
		/// </summary>
		protected ArrayList selectedFReqs = new ArrayList();
		/// <summary>
		/// Flat list of pairs, requirement ID then its description: ticking IDs 4 and 9 gives [4,
		/// descr4, 9, descr9].
		/// </summary>
		protected ArrayList selectedFReqsDescr = new ArrayList();
		protected ArrayList selectedNFReqs = new ArrayList();
		/// <summary>
		/// Flat list of triples, ID then the Label1 text then the cell 2 text, e.g. one ticked ID
		/// 12 gives [12, text1, text2].
		/// </summary>
		protected ArrayList selectedNFReqsDescr = new ArrayList();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Runs only on the first request; on postbacks the controls come back from view
				// state, so rerunning this would overwrite the user's ticks.
				if (!this.Page.IsPostBack)
				{
					int currentUCID = GetUseCaseID();
					GetUseCaseInfo(currentUCID);
					GetActors(currentUCID);				
					// Must follow GetActors, because CheckBoxStatus disables the actors checkbox
					// when the actors text is empty.
					CheckBoxStatus(currentUCID);
					BindGridFReqs("RequirementID");
					BindGridNFReqs("RequirementID");
				
					// Requirement ticks are restored only when the previous page set this trigger
					// and a request is open. Both grids get the same ID list, and an ID that is
					// not in a grid matches no row there.
					if (Convert.ToString(Session["TriggerForPreEddie"]).Equals("UseCase"))
					{
						if (Session["CurrentServiceRequestID"] != null)
						{
							CheckSelectedReqs(Convert.ToInt32(Session["CurrentServiceRequestID"]), NFRDataGrid);
							CheckSelectedReqs(Convert.ToInt32(Session["CurrentServiceRequestID"]), FRDataGrid);
						}
					}
				}
			}
			catch(Exception ex)
			{
				
                // The exception is logged and replaced by a generic message; controls filled
                // before the failure keep their values.
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred while loading the use case.");
			}
		}

		private int GetUseCaseID()
		{
			// Convert.ToInt32 of a missing session value gives 0, so with no selected use case the
			// queries run for ID 0.
			int ucID = Convert.ToInt32(Session["SelectedUCID"]);
			return ucID;
		}

		private void GetUseCaseInfo(int currentUCID)
		{
			DBSelect dbSelect= new DBSelect();			
			ClassComponents.UseCase currentUC = dbSelect.GetUseCase(currentUCID);

			UCName.Text = currentUC.UseCaseName;			
			Precis.Text = currentUC.Precis;
			ProblemStmt.Text = currentUC.ProblemStmt;
			Assumptions.Text = currentUC.Assumptions;
			Preconditions.Text = currentUC.UseCaseName;
			SuccEnd.Text =	currentUC.Precis;
			UnSuccEnd.Text = currentUC.ProblemStmt;
			TriggerEvent.Text  = currentUC.Assumptions;
		}

		private void GetActors(int currentUCID)
		{
			DBSelect dbSelect = new DBSelect();
			DataSet dsActorsWithinUC = dbSelect.GetAllActorsWithinUC(currentUCID);
			DataTable dtActorsWithinUC = dsActorsWithinUC.Tables[0];

			string descr = "";

			// Each actor name ends with "." and a newline, so rows "Clerk" and "Manager" give
			// "Clerk.\nManager.\n". No rows leave an empty string, which CheckBoxStatus uses to
			// disable the actors box.
			foreach(DataRow dr in dtActorsWithinUC.Rows)
			{
				descr += dr["ActorName"].ToString();
				descr += ".";
				descr += "\n";
			}
			
			TBoxActors.Text = descr;
		}

		/// <summary>
		/// First ticks boxes from the saved XML when a request is open. Then it reloads the use
		/// case, sets each label text, and unticks and disables any box whose field is empty, so an
		/// empty field cannot stay selected even if the XML marked it. The name checkbox is never
		/// disabled here.
		/// </summary>
		private void CheckBoxStatus(int currentUCID)
		{
			
			if (Session["CurrentServiceRequestID"] != null)
			{
				CheckUseCaseFieldsFromQuery();
			}							

			DBSelect dbSelect= new DBSelect();			
			ClassComponents.UseCase currentUC = dbSelect.GetUseCase(currentUCID);			

			if (TBoxActors.Text.Equals(string.Empty))
			{
				cbActors.Enabled = false;
				cbActors.Checked = false;
			}

			// The label texts set from here on are the ones shown and the ones
			// StoreSelectedUCAttributes copies on save.
			Precis.Text = currentUC.Precis;
			if (Precis.Text.Equals(string.Empty))
			{
				cbPrecis.Checked = false;
				cbPrecis.Enabled = false;
			}
				
			ProblemStmt.Text = currentUC.ProblemStmt;
			if (ProblemStmt.Text.Equals(string.Empty))
			{
				cbProblemStmt.Checked = false;
				cbProblemStmt.Enabled = false;
			}
				
			Assumptions.Text = currentUC.Assumptions;
			if (Assumptions.Text.Equals(string.Empty))
			{
				cbAssumptions.Checked = false;
				cbAssumptions.Enabled = false;
			}
			
			Preconditions.Text = currentUC.Preconditions;
			if (Preconditions.Text.Equals(string.Empty))
			{
				cbPreconditions.Checked = false;
				cbPreconditions.Enabled = false;
			}
			
			SuccEnd.Text = currentUC.SuccessEnd;
			if (SuccEnd.Text.Equals(string.Empty))
			{
				cbSuccEnd.Checked = false;
				cbSuccEnd.Enabled = false;
			}
			
			UnSuccEnd.Text = currentUC.FailedEnd;
			if (UnSuccEnd.Text.Equals(string.Empty))
			{
				cbUnSuccEnd.Checked = false;
				cbUnSuccEnd.Enabled = false;
			}
			
			TriggerEvent.Text  = currentUC.Trigger;
			if (TriggerEvent.Text.Equals(string.Empty))
			{
				cbTriggerEvent.Checked = false;
				cbTriggerEvent.Enabled = false;
			}

		}

		private void CheckBoxStatusChecked(int currentUCID)
		{
			if (Session["CurrentServiceRequestID"] != null)
			{
				CheckUseCaseFieldsFromQuery();
			}
		}

		/// <summary>
		/// Clears all nine boxes first, so fields not selected in the file end up unticked. It then
		/// reads ServiceRequest_&lt;id&gt;.xml for the open request and ticks each field that has a
		/// stored value. It needs CurrentServiceRequestID in session, and both callers check that
		/// for null first.
		/// </summary>
		private void CheckUseCaseFieldsFromQuery()
		{
			cbUCName.Checked = false;
			cbActors.Checked = false;
			cbPrecis.Checked = false;
			cbProblemStmt.Checked = false;
			cbAssumptions.Checked = false;
			cbPreconditions.Checked = false;
			cbSuccEnd.Checked = false;
			cbUnSuccEnd.Checked = false;
			cbTriggerEvent.Checked = false;

			ReadServiceRequest readServiceRequest = new ReadServiceRequest("ServiceRequest_" + Session["CurrentServiceRequestID"].ToString() + ".xml", "ServiceRequest");
			ClassComponents.UseCaseComp useCaseCompSR = readServiceRequest.GetUseCaseCompFromXML();
			
			// A field counts as selected when its value read back from the XML is neither an
			// empty string nor the placeholder "empty".
			if (!useCaseCompSR.UseCaseName.Equals(string.Empty) && !useCaseCompSR.UseCaseName.Equals("empty")) cbUCName.Checked = true;
			if (!useCaseCompSR.Actors.Equals(string.Empty) && !useCaseCompSR.Actors.Equals("empty")) cbActors.Checked = true;

			if (!useCaseCompSR.Precis.Equals(string.Empty) && !useCaseCompSR.Precis.Equals("empty"))	cbPrecis.Checked = true;
			
			if (!useCaseCompSR.ProblemStmt.Equals(string.Empty) && !useCaseCompSR.ProblemStmt.Equals("empty")) cbProblemStmt.Checked = true;
			
			if (!useCaseCompSR.Assumptions.Equals(string.Empty) && !useCaseCompSR.Assumptions.Equals("empty")) cbAssumptions.Checked = true;
			
			if (!useCaseCompSR.Preconditions.Equals(string.Empty) && !useCaseCompSR.Preconditions.Equals("empty")) cbPreconditions.Checked = true;
			
			if (!useCaseCompSR.SuccessEnd.Equals(string.Empty) && !useCaseCompSR.SuccessEnd.Equals("empty")) cbSuccEnd.Checked = true;
			
			if (!useCaseCompSR.FailedEnd.Equals(string.Empty) && !useCaseCompSR.FailedEnd.Equals("empty")) cbUnSuccEnd.Checked = true;
			
			if (!useCaseCompSR.Trigger.Equals(string.Empty) && !useCaseCompSR.Trigger.Equals("empty"))	cbTriggerEvent.Checked = true;
			
		}

		/// <summary>
		/// Binds the functional requirements of the selected use case. With no rows, one blank row
		/// is added so the grid still renders; the header of column 1 then carries the message, the
		/// other columns are hidden and row selection is turned off. With rows, column 0 is hidden,
		/// but CheckReq still reads that cell's text as the requirement ID.
		/// </summary>
		private void BindGridFReqs(string strSort)
		{
			int ucID = 0;
			if(Session["SelectedUCID"] != null) ucID = Convert.ToInt32(Session["SelectedUCID"]);
			DBSelect dbSelect= new DBSelect();
			DataSet dsAllFReqsWithinUC = dbSelect.GetAllRequirementsDS(ucID);
			
			if(dsAllFReqsWithinUC.Tables[0].Rows.Count == 0)
			{
				// The loop body runs exactly once, adding one blank row.
				for (int i=0; i<1; i++)
				{
					DataRow dr = dsAllFReqsWithinUC.Tables[0].NewRow();
					dsAllFReqsWithinUC.Tables[0].Rows.Add(dr);
				}
				
				FRDataGrid.Columns[0].Visible = false;
				FRDataGrid.Columns[2].Visible = false;
				FRDataGrid.Columns[3].Visible = false;
				FRDataGrid.Columns[5].Visible = false;
				FRDataGrid.Columns[6].Visible = false;
				FRDataGrid.RowSelectionEnabled = false;				
				FRDataGrid.Columns[1].HeaderText = "Currently no requirements. To add new requirements go back to Use Case Authoring Window.";

				FRDataGrid.DataSource = dsAllFReqsWithinUC;
				FRDataGrid.DataBind();
			}
			else
			{
				FRDataGrid.AutoGenerateColumns = false;
				FRDataGrid.DataSource=dsAllFReqsWithinUC;
				FRDataGrid.DataBind();
                FRDataGrid.Columns[0].Visible = false;
			}
			
		}

		/// <summary>
		/// Same steps as BindGridFReqs for non-functional requirements, with the same column layout
		/// and the same empty-grid handling.
		/// </summary>
		private void BindGridNFReqs(string strSort)
		{
			int ucID = 0;
			if(Session["SelectedUCID"] != null) ucID = Convert.ToInt32(Session["SelectedUCID"]);
			DBSelect dbSelect= new DBSelect();
			DataSet dsAllNFReqsWithinUC = dbSelect.GetAllNFRequirementsDS(ucID);
			
			if(dsAllNFReqsWithinUC.Tables[0].Rows.Count == 0)
			{
				for (int i=0; i<1; i++)
				{
					DataRow dr = dsAllNFReqsWithinUC.Tables[0].NewRow();
					dsAllNFReqsWithinUC.Tables[0].Rows.Add(dr);
				}
				
				NFRDataGrid.Columns[0].Visible = false;
				NFRDataGrid.Columns[2].Visible = false;
				NFRDataGrid.Columns[3].Visible = false;
				NFRDataGrid.Columns[5].Visible = false;
				NFRDataGrid.Columns[6].Visible = false;
				NFRDataGrid.RowSelectionEnabled = false;				
				NFRDataGrid.Columns[1].HeaderText = "Currently no requirements. To add new requirements go back to Use Case Authoring Window.";

				NFRDataGrid.DataSource = dsAllNFReqsWithinUC;
				NFRDataGrid.DataBind();
			}
			else
			{
				NFRDataGrid.AutoGenerateColumns = false;
				NFRDataGrid.DataSource=dsAllNFReqsWithinUC;
				NFRDataGrid.DataBind();
				NFRDataGrid.Columns[0].Visible = false;
			}
			
		}

		private void	CheckSelectedReqs(int serviceRequestID, skmDataGrid.PrettyDataGrid dataGrid)
		{
			DBSelect dbSelect = new DBSelect();
			// Reads every requirement ID linked to the request and passes each one to CheckReq for
			// this grid.
			OdbcDataReader dataReader = dbSelect.GetAllRequirementWithinServiceRequest(serviceRequestID);
			while(dataReader.Read())
			{
				CheckReq(Convert.ToInt32(dataReader["RequirementID"]), dataGrid);
			}
			dataReader.Close();
		}

		/// <summary>
		/// The checkbox ID depends on the grid passed in: selectFReq for FRDataGrid, and
		/// selectNFReq for any other grid. A row matches when the text of cell 0 equals the ID as a
		/// string, e.g. ID 12 matches "12"; the checkbox sits in cell 5.
		/// </summary>
		private void CheckReq(int reqID, skmDataGrid.PrettyDataGrid dataGrid)
		{
			string nameChb;
			if (dataGrid == this.FRDataGrid) nameChb = "selectFReq";
			else nameChb = "selectNFReq";

			foreach (DataGridItem dgItem in dataGrid.Items)
			{
				if (dgItem.Cells[0].Text == reqID.ToString())
				{
					((CheckBox)(dgItem.Cells[5].FindControl(nameChb))).Checked  = true;
				}
			}
		}

		/// <summary>
		/// Copies each ticked field's label text into the component and writes "empty" for each
		/// unticked one. CheckUseCaseFieldsFromQuery reads "empty" back as unselected, so both
		/// methods must use the same marker.
		/// </summary>
		private ClassComponents.UseCaseComp StoreSelectedUCAttributes()
		{
			ClassComponents.UseCaseComp useCaseComp = new ClassComponents.UseCaseComp();

			int ucID = GetUseCaseID();
			useCaseComp.UseCaseID = ucID;			
			if(cbUCName.Checked) useCaseComp.UseCaseName = UCName.Text;
			else if (!cbUCName.Checked) useCaseComp.UseCaseName = "empty";

			if(cbActors.Checked)	useCaseComp.Actors = TBoxActors.Text;
			else if (!cbActors.Checked) useCaseComp.Actors = "empty";

			if(cbPrecis.Checked) useCaseComp.Precis = Precis.Text;
			else if (!cbPrecis.Checked) useCaseComp.Precis = "empty";

			if(cbProblemStmt.Checked) useCaseComp.ProblemStmt = ProblemStmt.Text;
			else if (!cbProblemStmt.Checked) useCaseComp.ProblemStmt = "empty";
			
			if(cbAssumptions.Checked) useCaseComp.Assumptions = Assumptions.Text;
			else if (!cbAssumptions.Checked) useCaseComp.Assumptions = "empty";

			if(cbPreconditions.Checked) useCaseComp.Preconditions = Preconditions.Text;
			else if (!cbPreconditions.Checked) useCaseComp.Preconditions = "empty";

			if(cbSuccEnd.Checked) useCaseComp.SuccessEnd = SuccEnd.Text;
			else if (!cbSuccEnd.Checked) useCaseComp.SuccessEnd = "empty";

			if(cbUnSuccEnd.Checked) useCaseComp.FailedEnd = UnSuccEnd.Text;
			else if (!cbUnSuccEnd.Checked) useCaseComp.FailedEnd = "empty";
			
			if(cbTriggerEvent.Checked) useCaseComp.Trigger = TriggerEvent.Text;
			else if (!cbTriggerEvent.Checked) useCaseComp.Trigger = "empty";
							
			return useCaseComp;
		}


		/// <summary>
		/// Builds the component from the checkbox states at call time, i.e. the posted-back states,
		/// and writes it to fileRef together with the description lists, either of which may be
		/// null.
		/// </summary>
		private void SaveUseCaseCompToXml(int serviceRequestID, ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr, string fileRef)
		{
			ClassComponents.UseCaseComp useCaseComp = StoreSelectedUCAttributes();
			WriteServiceRequest writeSR = new WriteServiceRequest(fileRef, useCaseComp, "UseCaseComp");
			writeSR.WriteUseCaseCompToXml(serviceRequestID, selectedFReqsDescr, selectedNFReqsDescr);
		}
		

		/// <summary>
		/// Header, footer and pager items are skipped. For each other row whose selectFReq box is
		/// ticked, the ID comes from DataKeys at that row's index and the description from cell 2.
		/// If no row is ticked, both lists become null.
		/// </summary>
		private void StoreSelectedFunctReqs()
		{
			int counter = 0;

			foreach (DataGridItem dgItem in FRDataGrid.Items)		
			{
				
				if ((dgItem.ItemType != ListItemType.Header) &
						(dgItem.ItemType != ListItemType.Footer) &
						(dgItem.ItemType != ListItemType.Pager)
						)
				{
					bool tempC = ((CheckBox)dgItem.Cells[5].FindControl("selectFReq")).Checked;
					if (tempC)
					{
						int reqID = Convert.ToInt32(FRDataGrid.DataKeys[dgItem.ItemIndex]);
						string reqDescr = dgItem.Cells[2].Text.ToString();
						selectedFReqs.Add(reqID);
						selectedFReqsDescr.Add(reqID);
						selectedFReqsDescr.Add(reqDescr);
						counter++;
					}
				}
				
			}
			FRDataGrid.EditItemIndex = -1;
			if(counter.Equals(0))
			{
				selectedFReqs = null;
				selectedFReqsDescr = null;
			}
		}

		/// <summary>
		/// Works like StoreSelectedFunctReqs, but stores three entries per ticked row: the ID, the
		/// text of Label1 in cell 1 and the text of cell 2.
		/// </summary>
		private void StoreSelectedNonFunctReqs()
		{
			int counter = 0;

			foreach (DataGridItem dgItem in NFRDataGrid.Items)		
			{
				
				if ((dgItem.ItemType != ListItemType.Header) &
					(dgItem.ItemType != ListItemType.Footer) &
					(dgItem.ItemType != ListItemType.Pager)
					)
				{
					bool tempC = ((CheckBox)dgItem.Cells[5].FindControl("selectNFReq")).Checked;
					if (tempC)
					{
						int reqID = Convert.ToInt32(NFRDataGrid.DataKeys[dgItem.ItemIndex]);
						Label tmp = (Label)dgItem.Cells[1].FindControl("Label1");
                        string reqDescr1 = tmp.Text.ToString();
						string reqDescr2 = dgItem.Cells[2].Text.ToString();
						selectedNFReqs.Add(reqID);
						selectedNFReqsDescr.Add(reqID);
						selectedNFReqsDescr.Add(reqDescr1);
						selectedNFReqsDescr.Add(reqDescr2);
						counter++;
					}
				}
				
			}
			NFRDataGrid.EditItemIndex = -1;
			if(counter.Equals(0))
			{
				selectedNFReqs = null;
				selectedNFReqsDescr = null;
			}
		}
		
		/// <summary>
		/// Merges the IDs into a SortedList keyed 0 to n-1, functional first: F=[4,9] and NF=[12]
		/// give {0:"4", 1:"9", 2:"12"}. Returns null when both lists are null. Callers index the
		/// result with int keys 0 to Count-1, which works only because the keys are consecutive
		/// from 0.
		/// </summary>
		private SortedList StoreAllSelectedReqs()
		{
			SortedList selectedReqs = new SortedList();

			if(selectedFReqs != null || selectedNFReqs != null)
			{
				if(selectedFReqs != null)
				{
					for(int i=0; i<selectedFReqs.Count; i++)
					{
						selectedReqs.Add(i, selectedFReqs[i].ToString());
					}
				
					if(selectedNFReqs != null)
					{
						for(int i=selectedFReqs.Count; i<selectedFReqs.Count+selectedNFReqs.Count; i++)
						{
							selectedReqs.Add(i, selectedNFReqs[i - selectedFReqs.Count].ToString());
						}
					}
				}
				else
				{
					if(selectedNFReqs != null)
					{
						for(int i=0; i<selectedNFReqs.Count; i++)
						{
							selectedReqs.Add(i, selectedNFReqs[i].ToString());
						}
					}
				}
			}
			else selectedReqs = null;

			return selectedReqs;
		}

		/// <summary>
		/// The new ID is the current maximum plus 1, e.g. a maximum of 41 gives request 42 and file
		/// ServiceRequest_42.xml. An empty string from an insert means success. The results of the
		/// requirement inserts are concatenated, so any non-empty result fails the save. The
		/// session ID is set before the XML is written because SaveUseCaseCompToXml is passed that
		/// session value.
		/// </summary>
		private bool CreateNewServiceRequest(int ucID, SortedList selectedReqs, ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
		{
			DBInsert dbInsert = new DBInsert();
			DBSelect dbSelect = new DBSelect();
			
			string conversationLog = "kos";
			int lastServiceRequestID = dbSelect.GetMaxServiceRequestID();
			string xmlFileName = "ServiceRequest_" + (lastServiceRequestID + 1).ToString() + ".xml";

			ClassComponents.Query query = new ClassComponents.Query();
			string resultInsertServiceRequest = dbInsert.InsertServiceRequestUC(lastServiceRequestID + 1, conversationLog, xmlFileName, ucID);

			bool retValue;
			string resultInsertServiceRequestReq = "";
			if(resultInsertServiceRequest == "")
			{
				if(selectedReqs != null)
				{
					for(int i=0; i<selectedReqs.Count; i++)
					{
						resultInsertServiceRequestReq += dbInsert.InsertServiceRequestWithReq(lastServiceRequestID + 1, Convert.ToInt32(selectedReqs[i]));
					}
				}
			
				if(resultInsertServiceRequestReq  == "")
				{
					retValue = true;
					Session["CurrentServiceRequestID"] = lastServiceRequestID + 1;	
					SaveUseCaseCompToXml(Convert.ToInt32(Session["CurrentServiceRequestID"]), selectedFReqsDescr, selectedNFReqsDescr, xmlFileName);
				}
				else retValue = false;
			}
			else retValue = false;
			
			return retValue;
		}

		/// <summary>
		/// Deletes all existing requirement links of the request first, then inserts the current
		/// selection, so unticked requirements drop out. Then it rewrites the XML file with the
		/// same name. Returns false if the delete reports failure, in which case nothing is
		/// inserted, or if any insert returns text.
		/// </summary>
		private bool UpdateServiceRequest(int serviceRequestID, int ucID, SortedList selectedReqs, ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
		{
			DBInsert dbInsert = new DBInsert();
			DBDelete dbDelete = new DBDelete();
            
			bool resultDeleteReqs = dbDelete.DeleteReqWithinServiceRequest(serviceRequestID);
			bool retValue;
			string resultInsertServiceRequestReq = "";

			if(resultDeleteReqs)
			{
				if(selectedReqs != null)
				{
					for(int i=0; i<selectedReqs.Count; i++)
					{
						resultInsertServiceRequestReq += dbInsert.InsertServiceRequestWithReq(serviceRequestID, Convert.ToInt32(selectedReqs[i]));
					}
				}

				if(resultInsertServiceRequestReq  == "")
				{
					retValue = true;

					string xmlFileName = "ServiceRequest_" + serviceRequestID.ToString() + ".xml";
					SaveUseCaseCompToXml(serviceRequestID, selectedFReqsDescr, selectedNFReqsDescr, xmlFileName);
				}
				else retValue = false;
			}
			else retValue = false;
			

			return retValue;
		}

		/// <summary>
		/// Removes each of these session keys when it is present; called only after a successful
		/// save.
		/// </summary>
		private void DeleteSessions()
		{
			if (Session["CurrentQueryID"] != null) Session.Remove("CurrentQueryID");
			if (Session["selectedRegistries"] != null) Session.Remove("selectedRegistries");
			if (Session["selectedDateRange"] != null) Session.Remove("selectedDateRange");
			if (Session["selectedOwner"] != null) Session.Remove("selectedOwner");
			if (Session["selectedTermExpansion"] != null) Session.Remove("selectedTermExpansion");
			if (Session["selectedPartOfSpeech"] != null) Session.Remove("selectedPartOfSpeech");
			if (Session["selectedMaxResults"] != null) Session.Remove("selectedMaxResults");
			if (Session["selectedProvider"] != null) Session.Remove("selectedProvider");
			if (Session["RequestHistoryDataGrid.SelectedIndex"] != null) Session.Remove("RequestHistoryDataGrid.SelectedIndex");
		}

		/// <summary>
		/// Gathers ticked rows from both grids, merges their IDs, and requires at least one
		/// use-case element, so requirements alone are refused. It then creates a request when none
		/// is open and updates it otherwise. Both success paths set CreatePreRequestButton and
		/// ServiceRequestType. The update path also sets TriggerForPreEddie, which Page_Load needs
		/// in order to restore requirement ticks.
		/// </summary>
		protected void Save2_Click(object sender, System.EventArgs e)
		{
			if(this.Page.IsValid)
			{
				try
				{
					StoreSelectedFunctReqs();
					StoreSelectedNonFunctReqs();
				
					SortedList selectedReqs = StoreAllSelectedReqs();
					
					if ( !cbUCName.Checked && !cbActors.Checked && !cbPrecis.Checked && 
								!cbProblemStmt.Checked && !cbAssumptions.Checked && !cbPreconditions.Checked && 
								!cbSuccEnd.Checked && !cbUnSuccEnd.Checked && !cbTriggerEvent.Checked ) 
						SavedFailed.Text = "Please select at least one use case element!";
					else
					{
						SavedOK.Text = "";
						SavedFailed.Text = "";

						bool resultSelectAdd;
					
						// CreateNewServiceRequest stores the new ID in session, so a second click
						// on the same page takes the update path.
						if (Session["CurrentServiceRequestID"] == null)
						{
							resultSelectAdd = CreateNewServiceRequest(Convert.ToInt32(Session["SelectedUCID"]), selectedReqs, selectedFReqsDescr, selectedNFReqsDescr);
							if (resultSelectAdd) 
							{
								SavedOK.Text = "Your selection has been added successfully.";					
								Session["CreatePreRequestButton"] = "true";
								Session["ServiceRequestType"] = "UseCaseComp";
								DeleteSessions();
							}
							else SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";
						}
						else
						{
							resultSelectAdd = UpdateServiceRequest(Convert.ToInt32(Session["CurrentServiceRequestID"]), Convert.ToInt32(Session["SelectedUCID"]), selectedReqs, selectedFReqsDescr, selectedNFReqsDescr);
							if (resultSelectAdd) 
							{
								SavedOK.Text = "Your selection has been added successfully.";					
								Session["CreatePreRequestButton"] = "true";
								Session["ServiceRequestType"] = "UseCaseComp";
								Session["TriggerForPreEddie"] = "UseCase";
								DeleteSessions();
							}
							else SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";
						}
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.TraceError(ex.ToString());
					SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";
				}
			}
		}
	}
}

namespace TelveVex  {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using skmDataGrid;
    using XMLProc;
    using ClassComponents;
	using System.Collections;
	using System.Web.UI.WebControls;
    using System.Xml;
	using System.Linq;
	using DBInsert_;
    using DBSelect_;

	public class SelectIStar : System.Web.UI.Page
	{
        /// <summary>
        /// These lists are rebuilt on every request and only fill during Save2_Click. The Descr
        /// lists hold flattened runs: ID, Description for functional entries, and ID, Type,
        /// Description for non-functional entries.
        /// </summary>
        protected ArrayList selectedSysFReqs = new ArrayList();
        protected ArrayList selectedSysFReqsDescr = new ArrayList();
        protected ArrayList selectedSysNFReqs = new ArrayList();
        protected ArrayList selectedSysNFReqsDescr = new ArrayList();
        protected string IStarFileName = null;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label SysName;
		protected System.Web.UI.WebControls.CheckBox cbSysName;
		protected skmDataGrid.PrettyDataGrid SysRDataGrid;
		protected System.Web.UI.WebControls.Button Save2;
		protected System.Web.UI.WebControls.Label SavedOK;
		protected System.Web.UI.WebControls.Label SavedFailed;
		
		//Methods

		/// <summary>
		/// Called on page load
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{	
			if (!this.Page.IsPostBack)
			{
                // The file name comes from the query string, so it must resolve inside the iStar
                // folder before being used in any path.
                if(Request.QueryString["iStarFileName"] != null && IsInIStarFolder(Request.QueryString["iStarFileName"].ToString())){
                    //datafrom the iStar XML
                    IStarFileName = Request.QueryString["iStarFileName"].ToString();

				    int systemID = this.GetSystemID();
				    this.GetSystemInfo();
				
				    //initialise the check boxes
				    this.CheckBoxStatusEnabled();
				    // This reads IStarFileName, so it must come after IStarFileName is set above.
				    this.CheckBoxStatusChecked();
				
				    //bind the grids
				    this.BindGridSysReqs("RequirementID");
                }
				
				//check the check boxes if appropriate
				if (Session["CurrentServiceRequestID"] != null)
				{
					// The request ID is read as a 32-bit integer.
					this.CheckSelectedReqs(Convert.ToInt32(Session["CurrentServiceRequestID"]), this.SysRDataGrid);
				}
			}
		}
		/// <summary>
		/// Checks that the given iStar file name resolves to a file within the iStar XML folder.
		/// </summary>
		private static bool IsInIStarFolder(string fileName)
		{
			string baseDir = System.IO.Path.GetFullPath(SettingsTool.GetSetting("XmlFilePath") + "ServiceRequest\\IStar\\");
			string fullPath = System.IO.Path.GetFullPath(baseDir + fileName);
			// The length check rejects a name that resolves to the folder itself.
			return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) && fullPath.Length > baseDir.Length;
		}

		/// <summary>
		/// Gets the current ID for the system, for now it's always 1.
		/// </summary>
		/// <returns>System ID</returns>
		private int GetSystemID()
		{
			int systemID = 1;
			return systemID;

		}

		/// <summary>
		/// Gets info from session
		/// </summary>
		private void GetSystemInfo()
		{
			// This throws if SystemName is not in the session.
			this.SysName.Text = Session["SystemName"].ToString();
		}
		/// <summary>
		/// Checks to see if system info is in the XML/DB
		/// </summary>
		private void CheckBoxStatusEnabled()
		{
			//check if the sys exsists
			this.SysName.Text = Session["SystemName"].ToString();
			this.cbSysName.Enabled = true;
		}

		/// <summary>
		/// Checks the checkboxes from the query xml
		/// </summary>
		private void CheckBoxStatusChecked()
		{
			if (Session["CurrentQueryID"] != null)
			{
				//query exists so check the check boxes

				this.CheckSystemFieldsFromQuery();
			}
		}

		/// <summary>
		/// Checks the system fields from query
		/// </summary>
		private void CheckSystemFieldsFromQuery()
		{
            this.cbSysName.Checked = false;

			//read xml form file
            XMLProc.ReadServiceRequest readSvcReq = new XMLProc.ReadServiceRequest("IStar\\" + IStarFileName, "ServiceRequest");

			SystemComp system = readSvcReq.GetSystemCompFromXML();
		
			// This relies on the reader returning a non-null SystemName.
			if (!system.SystemName.Equals(String.Empty))
			{
				this.cbSysName.Checked = true;
			}
			
		}

		/// <summary>
		/// Just binds the system requirements to the grid
		/// </summary>
		private void BindGridSysReqs(string strSort)
		{
			int systemID = this.GetSystemID();
            DataSet dsSysRDataGrid = buildDataSetFromXml();

			if (dsSysRDataGrid != null)
			{
				// An empty table gets a single placeholder row whose header carries the message,
				// so the grid still renders.
				if (dsSysRDataGrid.Tables[0].Rows.Count == 0)
				{
					//Add a blank row 
					for (int i = 0; i < 1; i++)
					{
						DataRow dr = dsSysRDataGrid.Tables[0].NewRow();
						dsSysRDataGrid.Tables[0].Rows.Add(dr);
					}
					//Make the line empty except for first column
					this.SysRDataGrid.Columns[0].Visible = false;
					// Column indexes here assume the grid markup defines at least six columns, in
					// this order.
					this.SysRDataGrid.Columns[2].Visible = false;
					this.SysRDataGrid.Columns[3].Visible = false;
					this.SysRDataGrid.Columns[4].Visible = false;
					this.SysRDataGrid.Columns[5].Visible = false;
					
					//No checkbox
					this.SysRDataGrid.RowSelectionEnabled = false;
					
					//First column with empty text and header
					this.SysRDataGrid.Columns[1].HeaderText = "Currently no requirements. To obtain requirements go back to select another IStar model.";
					
					//Only Header text and no border
					this.SysRDataGrid.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
					
					this.SysRDataGrid.DataSource = dsSysRDataGrid;
					this.SysRDataGrid.DataBind();

				}
				else
				{
					//Make columns not auto-generate
					this.SysRDataGrid.AutoGenerateColumns = false;
					//Bind the data to the grid
					this.SysRDataGrid.DataSource = dsSysRDataGrid;
					this.SysRDataGrid.DataBind();
				}
			}
		}

        private DataSet buildDataSetFromXml()
        {
            DataSet reqDataSet = new DataSet();

            if (IStarFileName != null)
            {

                XmlDocument xmlDoc = new XmlDocument();
                // With a null resolver, external DTDs and entities are never fetched while
                // loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(SettingsTool.GetSetting("XmlFilePath") + "ServiceRequest\\IStar\\" + IStarFileName);

                // The layout is fixed by position: the first child of the root is the context, and
                // its children at positions 2 and 3 are the functional and non-functional
                // requirement lists. A file without them throws.
                XmlNode contextNode = xmlDoc.DocumentElement.FirstChild;
                XmlNodeList contextChildNodes = contextNode.ChildNodes;

                XmlNode functionalReqNode = contextChildNodes.Item(2);
                XmlNodeList functionalReqNodeList = functionalReqNode.ChildNodes;
                int flen = functionalReqNodeList.Count;

                DataTable reqSchemaTable = new DataTable("IStarSchema");
                reqSchemaTable.Columns.Add("ID");
                reqSchemaTable.Columns.Add("RequirementID");
                reqSchemaTable.Columns.Add("ReqType");
                reqSchemaTable.Columns.Add("Description");

                for (int i = 0; i < flen; i++)
                {

                    // The cast throws if a child is not an element, for example a comment node.
                    System.Xml.XmlElement currentReq = (System.Xml.XmlElement)functionalReqNodeList.Item(i);

                    DataRow childRow = reqSchemaTable.NewRow();
                    childRow["ID"] = currentReq.GetAttribute("FcID");
                    // The FR/NFR prefix keeps the two kinds apart in RequirementID, because their
                    // raw IDs can repeat.
                    childRow["RequirementID"] = "FR"+currentReq.GetAttribute("FcID");
                    childRow["ReqType"] = currentReq.GetAttribute("ReqType");
                    XmlNode descriptionNode = currentReq.FirstChild;
                    // The first child of each requirement is taken as its description.
                    childRow["Description"] = descriptionNode.InnerText;
                    reqSchemaTable.Rows.Add(childRow);

                    reqSchemaTable.AcceptChanges();
                }

                XmlNode nonFunctionalReqNode = contextChildNodes.Item(3);
                XmlNodeList nonFunctionalReqNodeList = nonFunctionalReqNode.ChildNodes;
                int nflen = nonFunctionalReqNodeList.Count;

                for (int i = 0; i < nflen; i++)
                {

                    System.Xml.XmlElement currentReq = (System.Xml.XmlElement)nonFunctionalReqNodeList.Item(i);

                    DataRow childRow = reqSchemaTable.NewRow();
                    childRow["ID"] = currentReq.GetAttribute("NFcID");
                    childRow["RequirementID"] = "NFR"+currentReq.GetAttribute("NFcID");
                    childRow["ReqType"] = currentReq.GetAttribute("ReqType");
                    XmlNode descriptionNode = currentReq.FirstChild;
                    childRow["Description"] = descriptionNode.InnerText;
                    reqSchemaTable.Rows.Add(childRow);

                    reqSchemaTable.AcceptChanges();
                }

                // Add the table to the dataset
                reqDataSet.Tables.Add(reqSchemaTable);
                reqDataSet.AcceptChanges();


            }

            return reqDataSet;
        }

		/// <summary>
		/// Checks the stores abstract requirements
		/// </summary>
		private void CheckSelectedReqs(int serviceRequestID, PrettyDataGrid dataGrid)
		{
			// File names follow ServiceRequest_<id>.xml, matching the file written when the
			// request was created.
			string fileName = "ServiceRequest_" + serviceRequestID + ".xml";
			HttpContext currentContext = HttpContext.Current;

			//get the requirements from the XML file
			ReadServiceRequest reader = new ReadServiceRequest(fileName, "ServiceRequest");
			DataSet reqs = reader.GetDataSetReqCompsFromXml("System");
			System.Data.DataTableReader aDataTableReader = reqs.CreateDataReader(); 
		
			while (aDataTableReader.Read()) 
			{
				//Uses the instance of the DataTableReader  
				//(aDataTableReader) to access the column  
				//named "RequirementID".
				CheckReq(Convert.ToString((aDataTableReader["RequirementID"])),dataGrid);

			}  
			// Closes the reader 
			aDataTableReader.Close();  
		}
		/// <summary>
		/// Checks the checkboxes
		/// </summary>
		private void CheckReq(string reqID, PrettyDataGrid dataGrid)
		{

			string tableCell = "selectSysReq";

			//look for the requirement in the grid and check if it's there
			foreach (DataGridItem i in dataGrid.Items)
			{
				// This matches against cell 1, the RequirementID column. It checks every matching
				// row, not just the first.
				if (i.Cells[1].Text == reqID)
				{
					//found a match so check it
					((System.Web.UI.WebControls.CheckBox)i.Cells[5].FindControl(tableCell)).Checked = true;
				}
			}
		}

		/// <summary>
		/// Stores the selected system info
		/// </summary>
		private SystemComp StoreSelectedSysAttributes()
		{
            SystemComp system = new SystemComp();
			int systemID = this.GetSystemID();
			system.SystemID = systemID;
		
			// An unchecked box stores the literal "empty", which is not String.Empty, so
			// CheckSystemFieldsFromQuery will still tick the box on a later read.
			if (cbSysName.Checked)
				system.SystemName = SysName.Text;
			else if (cbSysName.Checked == false)
				system.SystemName = "empty";

			return system;
		}

		/// <summary>
		/// Store Sys Comp data to xml file
		/// </summary>
		private void SaveSystemCompToXml(int serviceRequestID, ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr, string fileRef)
		{
            SystemComp system = this.StoreSelectedSysAttributes();

			//write the XML file
			WriteServiceRequest writer=new WriteServiceRequest(fileRef, system, "SystemComp");
			writer.WriteSystemCompToXml(serviceRequestID, selectedFReqsDescr, selectedNFReqsDescr);
		}
		/// <summary>
		/// Stores the selected requirements from the form
		/// </summary>
		private void StoreSelectedSysReqs()
		{
			foreach (DataGridItem i in this.SysRDataGrid.Items)
			{
				//store abstract requirements
				if (!(i.ItemType == ListItemType.Header)
					& !(i.ItemType == ListItemType.Footer)
					& !(i.ItemType == ListItemType.Pager))
				{
					//get the checked value
					
					Boolean checkSelected = ((System.Web.UI.WebControls.CheckBox)i.Cells[5].FindControl("selectSysReq")).Checked;

					if (checkSelected)
					{
						//if it's true store the row values in a variable to be saved to XML later
						string reqID = i.Cells[0].Text; 					
						// Cell text is HTML-rendered, so values may contain encoded characters.
						string Type = i.Cells[2].Text.ToString();
						string Description = i.Cells[3].Text.ToString();

                        // Goal, Task and Resource rows count as functional; every other type,
                        // including blank, counts as non-functional.
                        if (Type.Equals("Goal") || Type.Equals("Task") || Type.Equals("Resource"))
						{
							this.selectedSysFReqs.Add(reqID);
							this.selectedSysFReqsDescr.Add(reqID);
							this.selectedSysFReqsDescr.Add(Description);
						}
						else 
						{
							this.selectedSysNFReqs.Add(reqID);
							this.selectedSysNFReqsDescr.Add(reqID);
							this.selectedSysNFReqsDescr.Add(Type);
							this.selectedSysNFReqsDescr.Add(Description);
						}
					}												
				}
				
			}
			//close the grid
			this.SysRDataGrid.EditItemIndex = -1;
			
			//store requirements in a sorted list
			SortedList orderSelectedReqs = new SortedList();
			
			//store functional requirements in the list
			for(int i=0; i<this.selectedSysFReqs.Count; i++)
			{
				orderSelectedReqs.Add(i,this.selectedSysFReqs[i].ToString());
			}			
			
			//store non functional requirements in the list
			for(int i=this.selectedSysFReqs.Count; i<this.selectedSysFReqs.Count+this.selectedSysNFReqs.Count; i++)
			{
				// Non-functional keys continue after the functional ones. For example, 2
				// functional and 3 non-functional entries give keys 0-1 and 2-4.
				orderSelectedReqs.Add(i,this.selectedSysNFReqs[i-this.selectedSysFReqs.Count].ToString());
			}

		}

		/// <summary>
		/// Stores the selected reqs in a sorted list
		/// </summary>
		/// <returns></returns>
		private SortedList StoreAllSelectedReqs()
		{
			//store requirements in a sorted list
			SortedList orderSelectedReqs = new SortedList();
			
			//store functional requirements in the list
			for(int i=0; i<selectedSysFReqs.Count; i++)
			{
				orderSelectedReqs.Add(i,selectedSysFReqs[i].ToString());
			}			
			
			//store non functional requirements in the list
			for(int i=selectedSysFReqs.Count; i<selectedSysFReqs.Count+selectedSysNFReqs.Count; i++)
			{
				orderSelectedReqs.Add(i,selectedSysNFReqs[i-selectedSysFReqs.Count].ToString());
			}

			return orderSelectedReqs;
		}

		/// <summary>
		/// function to create a new service request if they are not updating an exsisting request
		/// </summary>
        private bool CreateNewServiceRequest(int sysID, SortedList selectedReqs, ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
		{
			//class for services
			DBSelect cusServ=new DBSelect();
			DBInsert cusInsertServ=new DBInsert();
			
			//string to save the email
			string email = "jdoe";
			
			//get the max service req id
			int maxServiceRequestID = cusServ.GetMaxServiceRequestID();
			
			//create the file name
			string fileName = "ServiceRequest_" + (maxServiceRequestID+1) + ".xml";

			//create the XML doc
			Query newQuery=new Query();
					
			//save itemns in the query to the db
			string checkQuerySaved = cusInsertServ.InsertServiceRequestSys(maxServiceRequestID+1, email, fileName, sysID);

			bool flagSaved;
			// An empty string from InsertServiceRequestSys means success; any other text means the
			// insert failed.
			if (checkQuerySaved == "")
			{
				flagSaved = true;

				//get current servieq request id to save to the session
				Session["CurrentServiceRequestID"] = maxServiceRequestID+1;

				//save the requiements to the XML doc
				SaveSystemCompToXml(Convert.ToInt32(Session["CurrentServiceRequestID"]), selectedFReqsDescr, selectedNFReqsDescr, fileName);

			}
			else
				flagSaved = false;

            return flagSaved;
		}
		
		/// <summary>
		/// function to update a exsisting service request
		/// </summary>
		private bool UpdateServiceRequest(int serviceRequestID, int sysID, SortedList selectedReqs, ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
		{
			//class for services
			DBInsert serverX = new DBInsert();
			// The result is always true, so any failure here surfaces only as an exception caught
			// in Save2_Click.
			bool flagSaved = true;
			string fileName = "ServiceRequest_" + serviceRequestID + ".xml";
			
			//save the requiements to the XML doc
			SaveSystemCompToXml(serviceRequestID, selectedFReqsDescr, selectedNFReqsDescr, fileName);
			
			return flagSaved;
		}

		/// <summary>
		/// Event handler on save
		/// </summary>
		protected void Save2_Click(object sender, System.EventArgs e)
		{
            if (this.Page.IsValid)
            {

                try
                {
                    //clear saved lables
                    this.SavedOK.Text = "";
                    this.SavedFailed.Text = "";

                    //same the selected reqs
                    this.StoreSelectedSysReqs();

                    //get all the selected reqs into a sotred list
                    SortedList selectedReqs = this.StoreAllSelectedReqs();


                    //get system and other info
                    int sysID = this.GetSystemID();
                    bool flagSaved;

                    // With no current request in the session, a new one is created; otherwise the
                    // existing file is overwritten.
                    if (Session["CurrentServiceRequestID"] == null)
                    {
                        //create a new service request
                        flagSaved = this.CreateNewServiceRequest(sysID, selectedReqs, selectedSysFReqsDescr, selectedSysNFReqsDescr);
                        if (flagSaved)
                        {
                            this.SavedOK.Text = "Your selection has been added successfully.";

                            //allow creation of prequery
                            Session["CreatePreRequestButton"] = "true";
							Session["ServiceRequestType"] = "IStar";
                        }
                        else
                        {
                            this.SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";
                        }
                    }
                    else
                    {
                        //update the sevice request
                        flagSaved = this.UpdateServiceRequest(Convert.ToInt32(Session["CurrentServiceRequestID"]), sysID, selectedReqs, selectedSysFReqsDescr, selectedSysNFReqsDescr);
                        if (flagSaved)
                        {
                            this.SavedOK.Text = "Your selection has been added successfully.";

                            //allow creation of prequery
                            Session["CreatePreRequestButton"] = "true";
							Session["ServiceRequestType"] = "IStar";
                            // Only the update path sets this trigger to "IStar", and
                            // ContentPreRequest sends that value to its default page.
                            Session["TriggerForPreEddie"] = "IStar";
                        }
                        else
                        {
                            this.SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including a database or XML error, is traced and reported
                    // through the failure label.
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    this.SavedFailed.Text = "Your selection has not been added - please contact systems administrator.";
                }
            }
		}
	}
}

/*
 * Lists the services matched for one query ID or a range of query IDs taken from session
 * "CurrentRangeOfQueryIDs". Each query's matched services are read from its
 * Basic_MatchedServices_{id}.xml under the configured XmlFilePath. Load counts distinct service
 * IDs across the queries, merges the files into one grid keyed by ServiceId, and ticks every row.
 * Saving writes one RefinedServices_{id}.xml per query, leaving out unticked services. Row
 * commands store the service and query in session and then move to a detail page or open a filter
 * popup.
 */
namespace TelveVex
{
    using System;
    using System.IO;
    using System.Data;
    using System.Xml;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using skmDataGrid;


    using ClassComponents;

    

    
	/// <summary>
	/// Summary description for DiscoveredMultipleServices.
	/// </summary>
    public class DiscoveredMultipleServices : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.ImageButton Query;
        protected System.Web.UI.WebControls.ImageButton Logout;
        protected System.Web.UI.WebControls.Label QueryID;
        protected System.Web.UI.WebControls.Label NumOfServices;
        protected System.Web.UI.WebControls.Button NFRButton;
        protected skmDataGrid.PrettyDataGrid ServiceDataGrid;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Button Save2;

        protected ArrayList disSelectedServices = new ArrayList();
        
	

		protected void Page_Load(object sender, System.EventArgs e)
		{
			
			try
			{
				if(!Page.IsPostBack)
				{

					if(Session["CurrentRangeOfQueryIDs"] != null )
					{
						string queryIDRange = Session["CurrentRangeOfQueryIDs"].ToString();
						QueryID.Text = queryIDRange;

						ArrayList allQueryIDs = GetQueryIDs(queryIDRange);
						ArrayList aServicesListTest = new ArrayList();
						// A service found by several queries is counted once. For example, if
						// query 3 matches "10","11" and query 4 matches "11","12", the count is 3.
						foreach(int id in allQueryIDs)
						{
							ArrayList aServicesList = GetAllServices(id);
							foreach(string s in aServicesList)
							{
								if(!aServicesListTest.Contains(s))
								{
									aServicesListTest.Add(s);
								}
							}
						}

						if(aServicesListTest.Count != 0)
						{
							BindGridServices(allQueryIDs);
							CheckAllServices();

						}
						else
						{
							Label2.Text = "There are no services found! Please go back by click 'Query' button.";
						}
                        
						// Appends to the label text instead of replacing it.
						NumOfServices.Text += "There are " + aServicesListTest.Count.ToString() + " services";
					}
				}
			}
			catch(Exception ex)
			{
				string strMsg = string.Empty;
				// A missing matched-services file, which GetAllServices raises as
				// FileNotFoundException, becomes a request to pick another service request. Any
				// other error shows its own message, and both go to a popup through session.
				if(ex.ToString().Contains("System.IO.FileNotFoundException: Could not find file"))
					strMsg = "The current Service Request failed to discover services successfully. Please select or generate a new Service Request.";
				else
					strMsg = ex.Message;

				Session["FailedQueryMessage"] = strMsg;
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedViewServices.aspx','big','width=670,height=450,resizable=yes,position=middle','true');</script>");
			}

		}
        



        #region NEW 01/02/09 methods
		
        /// <summary>
        /// Ticks the selectService checkbox on every row currently in the grid, so each listed
        /// service starts out selected. Rows without that checkbox are passed over.
        /// </summary>
        private void CheckAllServices()
		{
			DataGridItemCollection dgic = ServiceDataGrid.Items;
			for(int i=0; i < dgic.Count; i++)
			{
				CheckBox cBox = (CheckBox)dgic[i].FindControl("selectService");
				if(cBox != null)
				{
					if(!cBox.Checked)
					{
						cBox.Checked = true;
					}
				}
			}

		}
		
     
		/// <summary>
		/// Accepts either a single number or two numbers joined by "to" and returns every ID from
		/// the first to the second, inclusive. For example, "3 to 5" splits into "3 " and " 5", and
		/// Convert.ToInt32 accepts the surrounding spaces, giving 3, 4, 5. If the first number is
		/// larger, the list is empty. Non-numeric text throws FormatException.
		/// </summary>
		private ArrayList GetQueryIDs(string queryIDRange)
		{
			ArrayList alQueryIDs = new ArrayList();

			if(queryIDRange.Contains("to"))
			{
				string[] delim = { "to" };
				string[] words = queryIDRange.Split(delim,StringSplitOptions.RemoveEmptyEntries);
				
				int startingQueryID = Convert.ToInt32(words[0]);
				int endQueryID = Convert.ToInt32(words[1]);
			
				for(int id=startingQueryID;id<=endQueryID;id++)
				{
					alQueryIDs.Add(id);
				}
			}
			else
			{
				alQueryIDs.Add(Convert.ToInt32(queryIDRange));
			}

			return alQueryIDs;
		}

		private int GetQueryID()
		{
			int queryID = Convert.ToInt32(Session["CurrentQueryID"]);
			return queryID;
		}



		private void BindGridServices(int qid)
		{
			DataSet ds = new DataSet();
			ds.ReadXml(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\" +
				@"Basic_MatchedServices_" + qid + ".xml");

			ServiceDataGrid.DataSource = ds;
            ServiceDataGrid.DataBind();	
			ServiceDataGrid.Columns[0].Visible = false;
		
			
    
	
           
		}


        /// <summary>
        /// Walks IDs from the list's first element to its last, so the list is expected in
        /// ascending order, as GetQueryIDs builds it. The first query's table gets a QueryID column
        /// holding its ID. Each later file adds only services whose ServiceId is not yet present,
        /// tagged with that later query's ID. For example, if query 3 has 10, 11 and query 4 has
        /// 11, 12, the rows are 10(3), 11(3), 12(4).
        /// </summary>
        private void BindGridServices(ArrayList queryIDs)
		{
			DataSet ds = new DataSet();
			int smallest = Convert.ToInt32(queryIDs[0]);
			int largest = Convert.ToInt32(queryIDs[queryIDs.Count - 1]);

			for(int id=smallest;id<=largest;id++)
			{
				if(id == smallest)
				{
					ds.ReadXml(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\" +
						@"Basic_MatchedServices_" + id + ".xml");
					if(ds.Tables.Count > 0)
					{
						DataTable dt = ds.Tables[0];

						//Add extra column
						dt.Columns.Add("QueryID");
						foreach (DataRow dr in dt.Rows)
						{
							dr["QueryID"] = id;
						}
						dt.AcceptChanges();
					}
				}
				else
				{
					DataSet tmpDS = new DataSet();
					tmpDS.ReadXml(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\" +
						@"Basic_MatchedServices_" + id + ".xml");

					if(tmpDS.Tables.Count > 0)
					{
						DataTable tmpDt = tmpDS.Tables[0];
						tmpDt.Columns.Add("QueryID");
						tmpDt.AcceptChanges();

						DataColumn[] key = new DataColumn[1];

						if(ds.Tables.Count > 0)
						{
							DataTable dt = ds.Tables[0];
							// Setting ServiceId as the primary key lets Rows.Contains look up by
							// service ID. The key requires the ServiceId values already in the
							// table to be unique, or it throws.
							key[0] = dt.Columns["ServiceId"];

							dt.PrimaryKey = key;
							dt.AcceptChanges();
			
							foreach (DataRow dr in tmpDt.Rows)
							{
								if(!dt.Rows.Contains(dr["ServiceId"]))
								{
									DataRow newRow = dt.NewRow();
									// QueryID is set on the source row before its ItemArray is
									// copied, so the new row carries it. The copy goes by
									// position, which requires each file to yield the same columns
									// in the same order.
									dr["QueryID"] = id;
									newRow.ItemArray = dr.ItemArray;
									dt.Rows.Add(newRow);
								}
							}
							dt.AcceptChanges();
						}
						else
						{
							// When the earlier files gave no table, this query's rows, tagged with
							// its ID, become the start of the merged table.
							foreach (DataRow dr in tmpDt.Rows)
							{
								dr["QueryID"] = id;
							}
							tmpDt.AcceptChanges();
							// Copy brings the schema and rows, so this query's rows start the
							// merged table.
							ds.Tables.Add(tmpDt.Copy());
						}
					
					}
				}
				
			}
			
			ServiceDataGrid.DataSource = ds;
			ServiceDataGrid.DataBind();	
			ServiceDataGrid.Columns[0].Visible = false;

		}

		/// <summary>
		/// Cell 0 holds the service ID, cell 1 the name and cell 4 the query ID. "Select" stores
		/// them and goes to the service matching view, with "src" naming the page it came from.
		/// "viewfilter" stores the same values and opens the filter popup. Other command names do
		/// nothing.
		/// </summary>
		protected void ServiceDataGrid_ServiceMatchingCommand(object source, DataGridCommandEventArgs e) 
		{ 

			
			try
			{
                string currentQueryID = "";
				string argument = e.CommandName;
				switch (argument)
				{
					case "Select":
						string serviceID = e.Item.Cells[0].Text.ToString();
						string serviceName = e.Item.Cells[1].Text.ToString();
						currentQueryID = e.Item.Cells[4].Text.ToString();
						Session["CurrentServiceName"] = serviceName;
						Session["CurrentServiceID"] = serviceID;
						Session["CurrentQueryID"] = currentQueryID;
						Session["src"] = "ServiceMatching_Basics.aspx";
						Response.Redirect("ViewServiceMatching.aspx");

						break;

                    case "viewfilter":
						serviceID = e.Item.Cells[0].Text.ToString();
						Session["CurrentServiceID"] = serviceID;
						serviceName = e.Item.Cells[1].Text.ToString();
						Session["CurrentServiceName"] = serviceName;
						currentQueryID = e.Item.Cells[4].Text.ToString();
						Session["CurrentQueryID"] = currentQueryID;
                        Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('filter.aspx','big','width=670,height=385,resizable=yes','true');</script>");

						break;
				}
			}
			catch(Exception exc)
			{
				System.Diagnostics.Trace.TraceError(exc.ToString());
				Response.Write("An error occurred.");
			}
		}
        
        private ArrayList StoreSelectedServices()
		{		
			ArrayList alSelectedServices = new ArrayList();
			foreach (DataGridItem dgi in ServiceDataGrid.Items)
			{
				if (!(dgi.ItemType == ListItemType.Header) & !(dgi.ItemType == ListItemType.Footer) & !(dgi.ItemType == ListItemType.Pager))
				{
					bool selected;
					selected = ((CheckBox)dgi.Cells[5].FindControl("selectService")).Checked;
					if (selected==true) 
					{
                        int ID = Convert.ToInt32(ServiceDataGrid.DataKeys[dgi.ItemIndex]);
						Session["serviceID"] = ID;
						alSelectedServices.Add(ID);
					}
				}
			}
			return alSelectedServices;
		}

        /// <summary>
        /// Gathers the unticked rows of the grid's current items into one flat list of pairs: a
        /// query ID string followed by an ArrayList of that query's unticked service IDs. For
        /// example, unticked rows (3,"10"), (4,"12"), (3,"11") give "3", ["10","11"], "4", ["12"].
        /// Save2_Click reads the list two entries at a time.
        /// </summary>
        private ArrayList StoreDisSelectedServices()
		{		
			ArrayList alDisSelectedServices = new ArrayList();
            HttpContext CurrentContext = System.Web.HttpContext.Current;
			foreach (DataGridItem dgi in ServiceDataGrid.Items)
			{
				if (!(dgi.ItemType == ListItemType.Header) & !(dgi.ItemType == ListItemType.Footer) & !(dgi.ItemType == ListItemType.Pager))
				{
					bool selected;
					selected = ((CheckBox)dgi.Cells[5].FindControl("selectService")).Checked;
					if (selected==false) 
					{
						string strQueryID = dgi.Cells[4].Text.ToString();
						string serviceID = ServiceDataGrid.DataKeys[dgi.ItemIndex].ToString();
						if(!alDisSelectedServices.Contains(strQueryID))
						{
							alDisSelectedServices.Add(strQueryID);

							ArrayList alServices = new ArrayList();
							alServices.Add(serviceID);
							alDisSelectedServices.Add(alServices);
						}
						else
						{
							int index = alDisSelectedServices.IndexOf(strQueryID);

							ArrayList alServices = (ArrayList)alDisSelectedServices[index + 1];
							alServices.Add(serviceID);

							alDisSelectedServices.RemoveAt(index + 1);
							alDisSelectedServices.Insert(index + 1, alServices);

						}
					}
				}
			}
			return alDisSelectedServices;
		}

		/// <summary>
		/// Loads the query's matched-services file without an XML resolver and returns each
		/// ServiceId text in document order, keeping duplicates. A missing file throws
		/// FileNotFoundException.
		/// </summary>
		private ArrayList GetAllServices(int qid)
		{

			ArrayList alServices = new ArrayList();
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\" +
                @"Basic_MatchedServices_" + qid + ".xml");
			XmlNodeList xNodes = doc.SelectNodes("/MatchedServices/MatchedService/ServiceId");

			foreach(XmlNode xNode in xNodes)
			{
				if(xNode != null)
				{
					string serviceID = xNode.InnerText;
                    alServices.Add(serviceID);

				}
			}

			return alServices;
		}

		/// <summary>
		/// Returns the IDs of the session range that are not in the given list. Both hold ints, so
		/// Contains compares values; for range "3 to 5" with 4 given, the result is 3 and 5.
		/// </summary>
		private ArrayList RemainingQueryIDsNotDisSelected(ArrayList disSelectedQueryIDs)
		{
            ArrayList allQueryIDs = GetQueryIDs(Session["CurrentRangeOfQueryIDs"].ToString());
            
            ArrayList lastTimeQueryIDsRemaining = new ArrayList();
			foreach(int QID in allQueryIDs)
			{
				if(!disSelectedQueryIDs.Contains(QID))
				{
					lastTimeQueryIDsRemaining.Add(QID);
				}
			}

			return lastTimeQueryIDsRemaining;
		}

		private void SortCommand(object source, DataGridSortCommandEventArgs e)
		{
		}
   
        #endregion

        protected void NFRButton_Click(object sender, System.EventArgs e)
		{
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('NFR.aspx','big','width=670,height=385,resizable=yes','true');</script>");
		}

        /// <summary>
        /// Writes one refined file per query. Queries with unticked services lose those entries,
        /// and the rest are copied whole. The page redirects afterwards unless saving failed.
        /// </summary>
        protected void Save2_Click(object sender, System.EventArgs e)
		{
            if (this.Page.IsValid)
			{
				try
				{
                    if (Session["CurrentRangeOfQueryIDs"] != null)
					{
                        ArrayList disSelectedServices = StoreDisSelectedServices();

                        ArrayList lastTimeServices = new ArrayList();
						for(int i=0; i < disSelectedServices.Count;i++)
						{
							// The pair's first entry is the query ID; i is advanced past its
							// service list right after it is read.
							int strQueryID = Convert.ToInt32(disSelectedServices[i]);
                            lastTimeServices.Add(strQueryID);

							ArrayList unSelectedServices = (ArrayList) disSelectedServices[i + 1];
							i++;

							
							XmlDocument doc = new XmlDocument();
							XmlTextReader xr = new XmlTextReader(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\" +
								@"Basic_MatchedServices_" + strQueryID + ".xml");
							xr.XmlResolver = null;
							doc.Load(xr);
							// For each unticked ID, removes from the root every child whose first
							// child's text equals it. This relies on ServiceId being the first
							// element of each MatchedService.
							XmlNodeList xNodes = doc.SelectNodes("/MatchedServices");

							foreach(XmlNode xNode in xNodes)
							{
								if(xNode != null)
								{
									for(int count=0; count < unSelectedServices.Count; count++)
									{
										foreach(XmlNode node in xNode)
										{
											if(node != null)
											{
												if(node.FirstChild.InnerText == unSelectedServices[count].ToString())
												{
													xNode.RemoveChild(node);
												}
											}
										}
									}
                                    // The pruned document goes to the Refined folder under the
                                    // same query ID, replacing any earlier file of that name.
                                    XmlTextWriter xw = new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Refined\\" +
										@"RefinedServices_" + strQueryID + ".xml" ,null);
									xw.Formatting = Formatting.Indented;
									xw.Indentation = 4;
									doc.Save(xw);
									xw.Flush();
									xw.Close();
								}
							}
							xr.Close();
						}
						
						// Queries with no unticked service are copied to their refined file
						// unchanged.
						ArrayList RemainingQueryIDs =  RemainingQueryIDsNotDisSelected(lastTimeServices);

						if(RemainingQueryIDs.Count > 0)
						{
							foreach(int strQueryID in RemainingQueryIDs)
							{
								XmlDocument doc = new XmlDocument();
								XmlTextReader xr = new XmlTextReader(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\" +
										@"Basic_MatchedServices_" + strQueryID + ".xml");
								xr.XmlResolver = null;
								doc.Load(xr);

								XmlTextWriter xw = new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Refined\\" +
										@"RefinedServices_" + strQueryID + ".xml" ,null);
								xw.Formatting = Formatting.Indented;
								xw.Indentation = 4;
								doc.Save(xw);
								xw.Flush();
								xw.Close();
								xr.Close();
							}
						}

					}
				}
				catch(Exception exc)
				{
					System.Diagnostics.Trace.TraceError(exc.ToString());
					Response.Write("An error occurred.");
					// Returning here skips the redirect, so the error text stays on the page.
					return;
				}
			}
			
			Response.Redirect("RefinedMultipleServices.aspx");
        }

        protected void Query_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clears "src" before returning to the request start form, so it no longer names this
			// flow.
			if(Session["src"] != null)
				Session.Remove("src");
			Response.Redirect("RequestStartForm.aspx");
		
		}

        /// <summary>
        /// Ends the session, drops the forms authentication ticket and the role cookie, then
        /// returns to the login page.
        /// </summary>
        protected void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session.Abandon();
            System.Web.Security.FormsAuthentication.SignOut();
            System.Web.Security.Roles.DeleteCookie();
            Response.Redirect("../login.aspx");
		}

        protected void ServiceDataGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            if(Session["CurrentRangeOfQueryIDs"] != null )
			{
				string queryIDRange = Session["CurrentRangeOfQueryIDs"].ToString();

                ArrayList allQueryIDs = GetQueryIDs(queryIDRange);
				// Rebinding rebuilds the rows, so every checkbox on the new page starts ticked
				// again.
				ServiceDataGrid.CurrentPageIndex = e.NewPageIndex;
					
					BindGridServices(allQueryIDs);
					CheckAllServices();
         }

        }



	}
}

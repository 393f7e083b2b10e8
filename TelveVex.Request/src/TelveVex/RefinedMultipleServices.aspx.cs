/*
 * Lists the refined matched services for a range of query ids, merging one XML file per query into
 * one grid, and lets the user untick services to remove them from those files. GetQueryIDs expands
 * the session range string, for example "1 to 3". Page_Load counts the distinct service ids across
 * all the files, binds the merged grid and ticks every checkbox. On save, StoreDisSelectedServices
 * gathers the unticked rows grouped by query id, and Save2_Click deletes those services from each
 * query's file, rewrites the other files unchanged and reloads the page. Selecting a row stores
 * its ids in session and redirects to the matching view.
 */
namespace TelveVex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.OleDb;
	using System.Collections;
	using System.Xml;
	using System.Web.Security;
	using ClassComponents;
	using XMLProc;
	using DBInsert_;
	using DBDelete_;
	using DBUpdate_;
	using DBSelect_;
	using WordsMatching;
	using skmDataGrid;
	
	/// <summary>
	///Summary description for RefinedMultipleServices.
	/// </summary>
	public class RefinedMultipleServices : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton Query;
		protected System.Web.UI.WebControls.ImageButton Logout;
		protected System.Web.UI.WebControls.Label QueryID;
		protected System.Web.UI.WebControls.Label NumOfServices;
		protected System.Web.UI.WebControls.Button BackToOriPattern;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Save2;
		protected skmDataGrid.PrettyDataGrid ServiceDataGrid;
		/// <summary>
		/// Holds the service ids being removed for one query at a time while Save2_Click loops.
		/// </summary>
		protected System.Collections.ArrayList disSelectedServices = new System.Collections.ArrayList();
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if(!this.Page.IsPostBack)
				{
					if(Session["CurrentRangeOfQueryIDs"] != null)
					{
						string strQueryIdRange = Session["CurrentRangeOfQueryIDs"].ToString();
						QueryID.Text = strQueryIdRange;

						ArrayList arrQIDs = GetQueryIDs(strQueryIdRange);
						ArrayList arrTemp = new ArrayList();
						// Each element is an int, since GetQueryIDs adds ints.
						foreach(int QID in arrQIDs)
						{
							ArrayList arravailableServices = GetAllServices(QID);
							foreach(string service in arravailableServices)
							{
								// This removes duplicates across queries: query 1 with A,B and
								// query 2 with B,C gives a count of 3.
								if(!arrTemp.Contains(service))
								{
									arrTemp.Add(service);
								}
							}
						}

						if(arrTemp.Count != 0)
						{
							BindGridServices(arrQIDs);
							CheckAllServices();
						}
						else
						{
							Label2.Text = "There are no services found! Please go back by click 'Query' button.";
						}

						// The text is appended to whatever the label already holds.
						NumOfServices.Text += "There are " + arrTemp.Count.ToString() + " services";
					}
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred while loading the services.");
			}
		}


        #region get the query id range

		/// <summary>
		/// "1 to 3" splits into "1 " and " 3"; Convert.ToInt32 accepts the surrounding spaces, so
		/// the result is 1, 2, 3. When the start is above the end, the list comes back empty. Text
		/// without "to" is parsed as a single id.
		/// </summary>
		private ArrayList GetQueryIDs(string queryIDRange)
		{
			ArrayList arrQID = new ArrayList();

			if(queryIDRange.Contains("to"))//ex: 1 to 3;
			{
				string[] arrSplit = {"to"};
				string[] rangeQID = queryIDRange.Split(arrSplit, StringSplitOptions.RemoveEmptyEntries);//1,3
				int startQID = Convert.ToInt32(rangeQID[0]);
				int endQID = Convert.ToInt32(rangeQID[1]);
				
				for(int i=startQID; i<=endQID; i++)
				{
					arrQID.Add(i);
				}
			}
			else
			{
				arrQID.Add(Convert.ToInt32(queryIDRange));
			}

			return arrQID;		
		}
		#endregion

		#region get the queryid
		private int GetQueryID()
		{
			int qid = Convert.ToInt32(Session["CurrentQueryID"]);

			return qid;
		}
		#endregion
		
		#region get the refined services

		private void BindGridServices(int qid)
		{
			DataSet ds = new DataSet();

			ds.ReadXml(SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + qid + ".xml");

			ServiceDataGrid.DataSource = ds;
			ServiceDataGrid.DataBind();
		}

		/// <summary>
		/// Only the first and last ids are used as inclusive bounds, and every file in between is
		/// read. The first file seeds the table, and later files add only rows whose ServiceId is
		/// not yet present, so a repeated service keeps the query id of the first file that listed
		/// it. For example, query 1 with A and query 2 with A,C gives A(1) and C(2).
		/// </summary>
		private void BindGridServices(ArrayList queryIDs)
		{
			DataSet ds = new DataSet();

			int startQID = Convert.ToInt32(queryIDs[0]);
			int endQID = Convert.ToInt32(queryIDs[queryIDs.Count-1]);

			for(int i=startQID; i<=endQID; i++)
			{
				if(i == startQID)
				{
					// The path is the XmlFilePath setting followed by
					// MatchedServices\Refined\RefinedServices_{id}.xml, so the setting must end
					// with a path separator.
					ds.ReadXml(SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + i + ".xml");

					//query id is added into ds
					if(ds.Tables.Count>0)
					{
						DataTable dtTemp = ds.Tables[0];
						dtTemp.Columns.Add("QueryID");
						foreach(DataRow dr in dtTemp.Rows)
						{
							dr["QueryID"] = i;
						}
                        
						// Accepting changes marks the stamped rows as unchanged.
						dtTemp.AcceptChanges();
					}
				}
				else
				{
					DataSet dsTemp = new DataSet();
					dsTemp.ReadXml(SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + i + ".xml");

					if(dsTemp.Tables.Count>0)
					{
						//query id column is added into dsTemp
						DataTable dtTempFile = dsTemp.Tables[0];
						// The new QueryID column is appended last, so the column order matches the
						// merged table.
						dtTempFile.Columns.Add("QueryID");
						dtTempFile.AcceptChanges();
						
						//primarykey is set on serviceId column for ds's first table
						DataColumn[] arrDC = new DataColumn[1];
						if(ds.Tables.Count>0)
						{
							DataTable dtCurrent = ds.Tables[0];
							arrDC[0] = dtCurrent.Columns["ServiceId"];
							// Rows.Contains needs a primary key, so the key is set before the
							// lookup below.
							dtCurrent.PrimaryKey = arrDC;//serviceid

							//serviceid is used to check with each other for ensuring the identical service cannot be added into dt
							dtCurrent.AcceptChanges();
						
							foreach(DataRow dr in dtTempFile.Rows)
							{
								if(!dtCurrent.Rows.Contains(dr["ServiceId"]))//rows that has similar pk(column serviceid) can be entered once
								{
									DataRow dr2 = dtCurrent.NewRow();
									// The source row is stamped first so that copying its
									// ItemArray carries the query id. The copy relies on both
									// tables having their columns in the same order.
									dr["QueryID"] = i;
									dr2.ItemArray = dr.ItemArray;
									dtCurrent.Rows.Add(dr2);
								}
							}
							dtCurrent.AcceptChanges();
						}
						else
						{
							foreach(DataRow dr in dtTempFile.Rows)
							{
								dr["QueryID"] = i;
							}
							dtTempFile.AcceptChanges();
							// Copy takes the schema and the rows, so when the first file gave no
							// table, this file's rows seed the result.
							ds.Tables.Add(dtTempFile.Copy());
						}
					}
				}
			}

			ServiceDataGrid.DataSource = ds;
			// Binding a DataSet without a DataMember uses its first table.
			ServiceDataGrid.DataBind();

			//hide the first column by setting the column's visible property as false
			ServiceDataGrid.Columns[0].Visible = false;
		}

		#endregion

		#region get all services

		/// <summary>
		/// Ticks the "selectService" checkbox in each row on the current page and skips rows
		/// without one. It is called after every bind.
		/// </summary>
		private void CheckAllServices()
		{
			DataGridItemCollection serviceItems = ServiceDataGrid.Items;

			for(int i=0; i<serviceItems.Count; i++)
			{
				CheckBox chkService = (CheckBox)serviceItems[i].FindControl("selectService");

				if(chkService != null)
				{
					if(!chkService.Checked)
					{
						chkService.Checked = true;
					}
				}
			}

		}

		/// <summary>
		/// Reads only ServiceId values; a missing file throws, which Page_Load catches and traces.
		/// </summary>
		private ArrayList GetAllServices(int qid)
		{
			ArrayList arrServices = new ArrayList();

			XmlDocument xmlDoc = new XmlDocument();
							
			xmlDoc.Load(SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + qid + ".xml");

			// Only ServiceId elements directly under MatchedService under the root are matched.
			XmlNodeList y = xmlDoc.SelectNodes("/MatchedServices/MatchedService/ServiceId");

			foreach(XmlNode xNode in y)
			{
				if(xNode != null)
				{
					string strServiceId = xNode.InnerText;
					arrServices.Add(strServiceId);
				}
			}
			
			return arrServices;
		}
		#endregion

		/// <summary>
		/// Only the "Select" command is handled, and other command names do nothing. Cells 0, 1 and
		/// 4 hold the service id, the service name and the QueryID added during merging.
		/// </summary>
		protected void ServiceDataGrid_ServiceMatchingCommand(object source, DataGridCommandEventArgs e)
		{
			try
			{
				string strCommandtType = e.CommandName;

				switch(strCommandtType)
				{
					case "Select"://service matching

						//connects with the selected service's service matching

						//page title seen in the report and the directory for xml file location of matched service's service matching

						string svid = e.Item.Cells[0].Text.ToString();
						string sName = e.Item.Cells[1].Text.ToString();
						string queryid = e.Item.Cells[4].Text.ToString();

						Session["CurrentServiceID"] = svid;
						Session["CurrentQueryID"] = queryid;
						Session["CurrentServiceName"] = sName;
						Session["src"] = "ServiceMatching_Basics.aspx";

						Response.Redirect("ViewServiceMatching.aspx");
						break;
				}
			}
			catch(Exception E)
			{
				Session["ErrorMsg"] = E.Message;

				// The error text goes into session, and a popup opens ErrorPage.aspx.
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}
		}
		
        #region other functions

		/// <summary>
		/// Returns the ids in the session range that are not in the given list: the range "1 to 4"
		/// with [2] gives [1, 3, 4].
		/// </summary>
		private ArrayList RemainingQueryIDsNotDisSelected(ArrayList disSelectedQueryIDs)
		{
			ArrayList queryIDs = GetQueryIDs(Session["CurrentRangeOfQueryIDs"].ToString());
			ArrayList oriQueryIDs = new ArrayList();

			foreach(int qid in queryIDs)
			{
				if(!disSelectedQueryIDs.Contains(qid))
				{
					oriQueryIDs.Add(qid);
				}
			}

			return oriQueryIDs;
		}

		/// <summary>
		/// This method is used to store disselected services based on disselected queryids
		/// </summary>
		private ArrayList StoreDisSelectedServices()
		{
			// The result is a flat list of pairs, each a query id string followed by an ArrayList
			// of its unticked service ids, for example ["1", [A, B], "3", [C]].
			ArrayList disSelectedServiceInfo = new ArrayList();

			HttpContext hc = System.Web.HttpContext.Current;

			foreach (DataGridItem i in ServiceDataGrid.Items)
			{
				if (!(i.ItemType == ListItemType.Header) & !(i.ItemType == ListItemType.Footer) & !(i.ItemType == ListItemType.Pager))
				{
					// Cell 5 holds the checkbox, whose state comes from the postback.
					bool serviceSelected = ((CheckBox)i.Cells[5].FindControl("selectService")).Checked;

					if(serviceSelected == false)
					{
						// The query id is kept as cell text, and the service id comes from the
						// grid's data key.
						string qid = i.Cells[4].Text.ToString();
						string serviceId = ServiceDataGrid.DataKeys[i.ItemIndex].ToString();

						// Contains compares string values, so the ArrayList elements in the flat
						// list never match a query id.
						if(!disSelectedServiceInfo.Contains(qid))
						{
							disSelectedServiceInfo.Add(qid);

							ArrayList arrServiceId = new ArrayList();
							arrServiceId.Add(serviceId);

							disSelectedServiceInfo.Add(arrServiceId);
						}
						else    //qid's index is got, and arraylist which stores all the disselected serviceids is replaced by another arraylist which contains more serviceids should be removed
						{
							// The list after the query id is extended in place, and the remove and
							// insert put that same list back at the same position.
							int indexPrevious = disSelectedServiceInfo.IndexOf(qid);
                            ArrayList arrServiceId = (ArrayList)disSelectedServiceInfo[indexPrevious+1];
							arrServiceId.Add(serviceId);

							disSelectedServiceInfo.RemoveAt(indexPrevious+1);
							disSelectedServiceInfo.Insert(indexPrevious+1, arrServiceId);
						}
					}
				}
			}

			return disSelectedServiceInfo;
		}
        #endregion

		protected void BackToOriPattern_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("DiscoveredMultipleServices.aspx");
		}

		/// <summary>
		/// Rebinds the merged grid for the new page and ticks it again, and does nothing when the
		/// session range is gone.
		/// </summary>
		private void ServiceDataGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			if(Session["CurrentRangeOfQueryIDs"] != null)
			{
				string strQueryIdRange = Session["CurrentRangeOfQueryIDs"].ToString();

				ArrayList arrQIDs = GetQueryIDs(strQueryIdRange);

				ServiceDataGrid.CurrentPageIndex = e.NewPageIndex;
				BindGridServices(arrQIDs);
				
				CheckAllServices();
			}
		}

		/// <summary>
		/// Ends the session, removes the forms-authentication and role cookies, and goes to the
		/// login page one folder up.
		/// </summary>
		protected void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session.Abandon();
			FormsAuthentication.SignOut();
			Roles.DeleteCookie();
			Response.Redirect("../login.aspx");
		}

		protected void Save2_Click(object sender, System.EventArgs e)
		{
			// When validation fails, the save is skipped but the page still reloads.
			if(this.Page.IsValid)
			{
				try
				{
					if(Session["CurrentRangeOfQueryIDs"] != null)
					{
						ArrayList disSelectedServicesInfo = StoreDisSelectedServices();//firstly execute since client side change check status

						ArrayList qids = new ArrayList();//first operation - stores all the disselected queryids
						XmlDocument xdoc;

						// The loop advances two places per pair, one through the i++ inside and
						// one through the loop step, so i always lands on a query id.
						for(int i=0; i<disSelectedServicesInfo.Count; i++)
						{
							int disSelectedQID = Convert.ToInt32(disSelectedServicesInfo[i]);
							disSelectedServices = (ArrayList)disSelectedServicesInfo[i+1];
							qids.Add(disSelectedQID);

							i++;//next is the index of arraylist of disselected serviceids

							//remove the disselected service based on each qid
							xdoc = new XmlDocument();
							
							XmlTextReader reader = new XmlTextReader(SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + disSelectedQID + ".xml");
							
							xdoc.Load(reader);

							// This selects the root element, and its children are the
							// MatchedService entries.
							XmlNodeList y = xdoc.SelectNodes("/MatchedServices");

							foreach(XmlNode xNode in y)
							{
								if(xNode != null)
								{
									// A child is removed when its first child's text equals an
									// unticked service id, so ServiceId must be the first element
									// of each entry.
									for(int j=0; j<disSelectedServices.Count; j++)
									{
										foreach(XmlNode xNode2 in xNode)
										{
											if(xNode2 != null)
											{
												if(xNode2.FirstChild.InnerText == disSelectedServices[j].ToString())
												{
													xNode.RemoveChild(xNode2);
												}
											}
										}
									}

									// The reader holds the file open, so it is closed before the
									// writer reopens the same path.
									reader.Close();
                                    
									// A null encoding makes the writer use UTF-8, and the output
									// is indented by four spaces.
									XmlTextWriter xmlWrite = new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + disSelectedQID + ".xml", null);
									xmlWrite.Formatting = Formatting.Indented;
									xmlWrite.Indentation = 4;
									xdoc.Save(xmlWrite);
									xmlWrite.Flush();
									xmlWrite.Close();
								}
							}
						}

						// left in the original xml file keeps unchanged
						ArrayList arrOriginalQueryIDs = RemainingQueryIDsNotDisSelected(qids);

						// Files of queries with nothing unticked are loaded and written back with
						// the same formatting.
						if(arrOriginalQueryIDs.Count>0)
						{
							foreach (int oriQueryID in arrOriginalQueryIDs)
							{
								xdoc = new XmlDocument();

								XmlTextReader reader = new XmlTextReader(SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + oriQueryID + ".xml");

								xdoc.Load(reader);
								reader.Close();

								XmlTextWriter xmlWrite = new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + oriQueryID + ".xml", null);

								xmlWrite.Formatting = Formatting.Indented;

								xmlWrite.Indentation = 4;

								xdoc.Save(xmlWrite);

								xmlWrite.Flush();

								xmlWrite.Close();

								reader.Close();
							}
						}
					}
				}
				catch(Exception E)
				{
					System.Diagnostics.Trace.TraceError(E.ToString());
					Response.Write("An error occurred.");
					return;
				}
			}                

			// Reloads the page after a save; a failed save returns above, so its error text stays.
			Response.Redirect("RefinedMultipleServices.aspx");
		}

		protected void Query_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clears the "src" session marker that the Select command sets before returning to the
			// start form.
			if(Session["src"] != null)  //from query expansion page
			{
				Session.Remove("src");
			}
			Response.Redirect("RequestStartForm.aspx");
		}

		/// <summary>
		/// Does the same as Logout_Click: ends the session, clears both cookies and redirects to
		/// login.
		/// </summary>
		protected void Logout_Click1(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session.Abandon();
			FormsAuthentication.SignOut();
			Roles.DeleteCookie();
			Response.Redirect("../login.aspx");
		}
	}
}

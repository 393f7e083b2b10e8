/*
 * Checks the services matched for the current query against the non-functional requirements chosen
 * for the current service request, then shows the result. Page_Load reads ReqID,
 * CurrentServiceRequestID and CurrentQueryID from session. It shows the requirement label, calls
 * filterService and then BindGrid. filterService reads service ids and names from
 * MatchedServices\Basic\Basic_MatchedServices_{query}.xml and QoS values through ReadQoSFacet. It
 * compares those values with each requirement's fit criteria and stores a Satisfied or Unsatisfied
 * row through DBInsert and, for minimum-based checks, DBUpdate. The shared xmlDoc, req and mfc
 * fields are overwritten by each lookup, so each holds only the latest value.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ClassComponents;
using XMLProc;
using XMLProc.WebServices.QoSMetric;
using XMLProc.WebServices.QoSUnit;
using System.Xml;
using DBSelect_;

namespace TelveVex
{
	/// <summary>
	/// Summary description for filterReq.
	/// </summary>
	public class filterReq : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;		
		protected System.Web.UI.WebControls.Label ReqID;
		protected skmDataGrid.PrettyDataGrid DataGrid1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Save2;

		/// <summary>
		/// Shared by GetAllServices and GetServiceName, and reloaded from the file on every call to
		/// either one.
		/// </summary>
		XmlDocument xmlDoc = new XmlDocument();
		mFitCriteria mfc = new mFitCriteria();
		Requirement req = new Requirement();
		DBSelect dbs = new DBSelect();
		DBInsert_.DBInsert dbi = new DBInsert_.DBInsert();
		DBUpdate_.DBUpdate dbu = new DBUpdate_.DBUpdate();
		/// <summary>
		/// Runs only on the first request. A missing session value leaves its id at 0 rather than
		/// stopping the page.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (!Page.IsPostBack)
				{					
					int ReqID1 = 0;
					// Session ids are read as 32-bit integers.
					if(Session["ReqID"] != null)
						ReqID1 = Convert.ToInt32(Session["ReqID"]);										

					String rid = "";
					req = dbs.GetRequirement(ReqID1);
					String Rtype = req.RType;
					int Rtypeid = req.TypeID;
					// The label joins the type text and the number, for example "R" and 12 give
					// "R12".
					rid = Rtype + Rtypeid;																				
					ReqID.Text = rid;
										
					int srID = 0;
					int QueryID = 0;

					if(Session["CurrentServiceRequestID"] != null)
						srID = Convert.ToInt32(Session["CurrentServiceRequestID"]);

					if(Session["CurrentQueryID"] != null)
						QueryID = Convert.ToInt32(Session["CurrentQueryID"]);				

					// filterService stores its result rows before BindGrid runs its query, so the
					// grid query runs after those rows are written.
					filterService(QueryID, srID);

					BindGrid(ReqID1, srID);					
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred while loading the requirements.");
			}			
		}

		/// <summary>
		/// Binds the services linked to the requirement for the given service request. An error is
		/// logged and a generic message is written instead of the grid.
		/// </summary>
		private void BindGrid(int reqID, int serReqID)
		{
			try
			{
				DataSet ds = dbs.GetServicesWithSelectedNFR(reqID, serReqID);

				if(ds.Tables[0].Rows.Count == 0)
				{
					//There is no rows(records) returned from imported dataset/database,
					//we add a least one row
					//For an empty DataGrid, when you specify EnableViewState = False,
					//you must explicitly pass a DataSource with 1 dummy row and call DataBind().
					for(int j=0; j<1; j++)
					{
						DataRow NewRow = ds.Tables[0].NewRow();
						ds.Tables[0].Rows.Add(NewRow);
					}
		
					// With one blank row, every column except 1 is hidden, so only the header text
					// with the message shows.
					DataGrid1.Columns[0].Visible = false;
					DataGrid1.Columns[2].Visible = false;
					DataGrid1.Columns[3].Visible = false;
					DataGrid1.Columns[4].Visible = false;
					DataGrid1.PagerStyle.Visible = false;
					DataGrid1.RowSelectionEnabled=false;
					DataGrid1.HeaderStyle.HorizontalAlign=HorizontalAlign.Center;
					DataGrid1.Columns[1].HeaderText = "Currently no services linked to the non-functional requirements.";
					DataGrid1.DataSource = ds;
					DataGrid1.DataBind();
				}
				else
				{
					DataGrid1.DataSource = ds;
					DataGrid1.DataBind();
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred.");
			}
		}

		/// <summary>
		/// Returns the ServiceId texts in file order, as strings. filterService converts each one
		/// to a 64-bit number.
		/// </summary>
		private ArrayList GetAllServices(int qid)
		{
			ArrayList MatchedServiceArray = new ArrayList();
									
			xmlDoc.Load(SettingsTool.GetSetting("XmlFilePath")+"MatchedServices\\Basic\\Basic_MatchedServices_" +qid+ ".xml"); 			
			foreach(XmlNode node in xmlDoc.SelectNodes("/MatchedServices/MatchedService/ServiceId"))  
			{
				if (node != null)
				{
					string temp = node.InnerText;
					MatchedServiceArray.Add(temp);
				}				
			}

			return MatchedServiceArray;
		}

		/// <summary>
		/// Reloads the file for each call and returns the text of the element right after the
		/// matching ServiceId. When ids repeat, the last match wins, and it returns "" when nothing
		/// matches. A ServiceId that is not a number makes Convert.ToInt64 throw.
		/// </summary>
		private string GetServiceName(int qid, Int64 sID)
		{
			string sName;
			xmlDoc.Load(SettingsTool.GetSetting("XmlFilePath")+"MatchedServices\\Basic\\Basic_MatchedServices_" +qid+ ".xml"); 			
			sName = "";
			foreach(XmlNode node in xmlDoc.SelectNodes("/MatchedServices/MatchedService/ServiceId"))  
			{
				if (node != null)
				{					
					Int64 idTemp = Convert.ToInt64(node.InnerText.ToString());
					if(idTemp == sID)
					{
						sName = node.NextSibling.InnerText.ToString();
					}															
				}				
			}
			return sName;
		}

		/// <summary>
		/// Loop order: service, then QoS characteristic of that service, then selected requirement,
		/// then requirement characteristic. Any exception stops every remaining service, but rows
		/// already stored stay. A service with no QoS characteristics skips the j loop entirely, so
		/// it gets no rows at all.
		/// </summary>
		private void filterService(int currentQueryID, int serReqID)
		{
			try
			{										
				ArrayList allSelectedNFR = new ArrayList();
				ArrayList charArray = new ArrayList();
                ArrayList srvArray = new ArrayList();
				ArrayList reqCharName = new ArrayList();
                ArrayList allDimensColumn = new ArrayList();               
                ReadQoSFacet xmlprocReadQoS = new ReadQoSFacet();
                allSelectedNFR = dbs.GetAllSelectedNFRequirements(serReqID);
                srvArray = GetAllServices(currentQueryID);
                for (int i = 0; i < srvArray.Count; i++)
                {
                    Int64 serviceID = Convert.ToInt64(srvArray[i]);
					string serviceName = GetServiceName(currentQueryID, serviceID);
					charArray = xmlprocReadQoS.GetQoSCharacteristicNameFromXml(currentQueryID, serviceID);
                    for (int j = 0; j < charArray.Count; j++)                    
                    {
						string charname = charArray[j].ToString();                        

                        for (int k = 0; k < allSelectedNFR.Count; k++)
                        {
							int selectedreqID = Convert.ToInt32(allSelectedNFR[k]);
							String rid="";
							// The requirement and its label are looked up again for every pair of
							// service and characteristic, so the same requirement is fetched many
							// times.
							req = dbs.GetRequirement(selectedreqID);
							String Rtype = req.RType;
							int Rtypeid = req.TypeID;
							rid = Rtype + Rtypeid;					

							reqCharName = dbs.GetReqCharName(selectedreqID);
							for (int l = 0; l < reqCharName.Count; l++)
							{
								string reqcharTemp = reqCharName[l].ToString();
								// A requirement characteristic whose name exactly equals this QoS
								// characteristic is compared dimension by dimension.
								if (reqcharTemp == charname)
								{	
									allDimensColumn = xmlprocReadQoS.GetQoSMetricName(currentQueryID, serviceID, charname);
									ArrayList reqDimensColumn = dbs.GetReqDimension(selectedreqID, reqcharTemp);
									for (int m = 0; m < allDimensColumn.Count; m++)
									{
										string qosdimonTemp = allDimensColumn[m].ToString();
										for (int n = 0; n < reqDimensColumn.Count; n++)
										{
											string reqdimonTemp = reqDimensColumn[n].ToString();
											// This is a substring test, so a QoS metric name such
											// as "MeanTimeToCompleteMs" matches the requirement
											// dimension "MeanTimeToComplete".
											if(qosdimonTemp.Contains(reqdimonTemp))
											{						
												mfc = dbs.GetMFCWithSelectedReq(selectedreqID, reqcharTemp, reqdimonTemp);
												double reqMinTemp=0;
												double reqMaxTemp=0;
												// An empty MinValue or MaxValue leaves its bound at
												// 0, and the branches below that need a positive
												// bound then never fire.
												if(mfc.MaxValue != "")
												{															
													reqMaxTemp = Convert.ToDouble(mfc.MaxValue);
												}								
												if(mfc.MinValue != "")
												{
													reqMinTemp = Convert.ToDouble(mfc.MinValue);
												}									
												string requnit = mfc.Unit;
												string qosUnit =xmlprocReadQoS.GetQoSUnit(currentQueryID, serviceID, charname, qosdimonTemp);
												float qosTempMin =0;
												float qosTempMax =0;
												// When the units already match, the QoS values are
												// taken as they are. Otherwise both are converted
												// from the QoS unit into the requirement's unit, so
												// every comparison below uses one unit.
												if(qosUnit == requnit)
												{
													qosTempMax = (float)xmlprocReadQoS.GetQoSMaxValue(currentQueryID, serviceID, charname, qosdimonTemp);
													qosTempMin = (float)xmlprocReadQoS.GetQoSMinValue(currentQueryID, serviceID, charname, qosdimonTemp);
												}
												else if(qosUnit != requnit)
												{
													float qosOldMax =(float)xmlprocReadQoS.GetQoSMaxValue(currentQueryID, serviceID, charname, qosdimonTemp);
													float qosOldMin =(float)xmlprocReadQoS.GetQoSMinValue(currentQueryID, serviceID, charname, qosdimonTemp);										
													UnitConverterService unitconvertor = new UnitConverterService();
													qosTempMax = unitconvertor.convert(qosUnit, qosOldMax, requnit);
													qosTempMin = unitconvertor.convert(qosUnit, qosOldMin, requnit);
												}

												// The branches are tried in order. Example: for
												// AvailabilityAsPercentageUptime with a required
												// minimum of 99 and a QoS minimum of 98.5, this
												// first branch stores "99 u" against "98.5 u" as
												// Unsatisfied.
												if(qosTempMin > 0 && qosTempMin < reqMinTemp && reqdimonTemp == "AvailabilityAsPercentageUptime")
												{
													string userMin = reqMinTemp.ToString()+" "+requnit;
													string qosMinT = qosTempMin.ToString()+" "+requnit;
													string show ="Unsatisfied";																														
													string insert = dbi.InsertIntoServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqdimonTemp, userMin, qosMinT, serReqID, show);
													string update = dbu.UpdateServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqdimonTemp, userMin, qosMinT, serReqID, show);
												}
												else if(reqMinTemp > 0 && qosTempMin >= reqMinTemp && reqdimonTemp == "AvailabilityAsPercentageUptime")
												{		
													string userMin = reqMinTemp.ToString()+" "+requnit;
													string qosMinT = qosTempMin.ToString()+" "+requnit;
													string show ="Satisfied";																													
													string insert = dbi.InsertIntoServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqdimonTemp, userMin, qosMinT, serReqID, show);
													string update = dbu.UpdateServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqdimonTemp, userMin, qosMinT, serReqID, show);
												}
												else if(qosTempMin > 0 && qosTempMin < reqMinTemp && reqdimonTemp == "MeanTimeToComplete")
												{
													string userMin = reqMinTemp.ToString()+" "+requnit;
													string qosMinT = qosTempMin.ToString()+" "+requnit;
													string show ="Satisfied";																														
													string insert = dbi.InsertIntoServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqdimonTemp, userMin, qosMinT, serReqID, show);
													string update = dbu.UpdateServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqdimonTemp, userMin, qosMinT, serReqID, show);
												}
												else if(reqMinTemp>0 && qosTempMin >= reqMinTemp && reqdimonTemp == "MeanTimeToComplete" )
												{
													string userMin = reqMinTemp.ToString()+" "+requnit;
													string qosMinT = qosTempMin.ToString()+" "+requnit;
													string show ="Unsatisfied";
													string insert = dbi.InsertIntoServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqdimonTemp, userMin, qosMinT, serReqID, show);
													string update = dbu.UpdateServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqdimonTemp, userMin, qosMinT, serReqID, show);
												}
												else if(qosTempMax > 0 && qosTempMax <= reqMaxTemp)
												{
													string userMax = reqMaxTemp.ToString()+" "+requnit;
													string qosMaxT = qosTempMax.ToString()+" "+requnit;																							
													string insert = dbi.InsertIntoServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqdimonTemp, userMax, qosMaxT, serReqID, "Satisfied");
												}
												else if(reqMaxTemp>0 && (qosTempMax > reqMaxTemp))
												{
													string userMax = reqMaxTemp.ToString()+" "+requnit;
													string qosMaxT = qosTempMax.ToString()+" "+requnit; 
													string insert = dbi.InsertIntoServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqdimonTemp, userMax, qosMaxT, serReqID, "Unsatisfied");
												}
											}                                           
										}
                                    }
                                }
                                else if (j == 0 && !charArray.Contains(reqcharTemp))
								{									
									// For a characteristic that no QoS characteristic of the service
									// matches, each requirement dimension is converted once per
									// service from the whole QoS spec. Only a
									// positive converted value is compared.
									ArrayList reqDimensColumn = dbs.GetReqDimension(selectedreqID, reqcharTemp);
									// Each requirement dimension of the unmatched characteristic
									// is checked on its own.
									for (int n = 0; n < reqDimensColumn.Count; n++)
									{									
										mfc = dbs.GetMFCWithSelectedReq(selectedreqID, reqcharTemp, reqDimensColumn[n].ToString());
										// The whole QoS spec is read again for each dimension. A
										// null spec skips that dimension without storing anything.
										QoSSpec qossp = xmlprocReadQoS.GetQosSpecFromXml(currentQueryID, serviceID);
										if(qossp !=null)
										{
											MetricConverterService converter = new MetricConverterService();
											float convertedTime;
											// The converter is given the dimension name and the
											// requirement's unit, and returns the value in that
											// unit.
											float convertedValue = converter.convert(qossp, reqDimensColumn[n].ToString(), mfc.Unit, out convertedTime);
											if(convertedValue>0)
											{
												double reqMinTemp=0;
												double reqMaxTemp=0;
												if(mfc.MaxValue != "")	reqMaxTemp = Convert.ToDouble(mfc.MaxValue);								
												if(mfc.MinValue != "") reqMinTemp = Convert.ToDouble(mfc.MinValue);	
												// Uses the same maximum test as the
												// matched-characteristic path, but the stored
												// strings carry the fit-criteria unit, because the
												// value was converted into it.
												if(convertedValue>0 && convertedValue <= reqMaxTemp)
												{
													string userMax = reqMaxTemp.ToString()+" "+mfc.Unit;
													string qosMaxT = convertedValue.ToString()+" "+mfc.Unit;
													string insert = dbi.InsertIntoServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqDimensColumn[n].ToString(), userMax, qosMaxT, serReqID, "Satisfied");
												}
												else if(reqMaxTemp>0 && convertedValue > reqMaxTemp)
												{
													string userMax = reqMaxTemp.ToString()+" "+mfc.Unit;
													string qosMaxT = convertedValue.ToString()+" "+mfc.Unit; 
													string insert = dbi.InsertIntoServiceReqLink(serviceID, serviceName, selectedreqID, rid, reqcharTemp, reqDimensColumn[n].ToString(), userMax, qosMaxT, serReqID, "Unsatisfied");
												}
											}											
										}
									}
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred.");
			}
		}

		/// <summary>
		/// Only moves to NFR.aspx. The link rows were already stored during the first page load.
		/// </summary>
		protected void Save2_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("NFR.aspx");
		}

	}
}

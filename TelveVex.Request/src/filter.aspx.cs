/*
 * Compares the QoS data of every service matched by a query against the non-functional
 * requirements the requester picked, records a Satisfied or Unsatisfied link for each fit, and
 * then shows one service's requirements in a grid. On first load Page_Load reads the IDs from
 * session and runs filterService before BindGrid. filterService walks matched services, their QoS
 * characteristics and metrics from the query's XML, and matches them to each requirement's
 * characteristics, dimensions and fit criteria from the database. Units are converted to the
 * requirement's unit before values are compared. GetAllServices and GetServiceName both reload the
 * shared xmlDoc field from the same matched-services file.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Xml;
using System.Data.SqlClient;
using skmDataGrid;

	/// <summary>
	/// Summary description for filter.
	/// </summary>
	public class filter : System.Web.UI.Page
	{

		#region Controls

		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label ServiceID;
		protected System.Web.UI.WebControls.Label ServiceName;
		protected skmDataGrid.PrettyDataGrid DataGrid1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Save2;
		/// <summary>
		/// Shared by GetAllServices and GetServiceName; each Load replaces whatever the previous
		/// call left in it.
		/// </summary>
		private XmlDocument xmlDoc = new XmlDocument();

		#endregion

		#region Page_Load
		/// <summary>
		/// All work happens on the first request only; postbacks skip it. A missing session value
		/// falls back to 0 or an empty name, and those values are still passed on as IDs.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if(!this.Page.IsPostBack)
				{
					long serID = 0;
                    String serName = string.Empty;

					if(Session["CurrentServiceID"]!= null) serID = Convert.ToInt64(Session["CurrentServiceID"]);
                    if (Session["CurrentServiceName"] != null) serName = Session["CurrentServiceName"].ToString();

					ServiceID.Text = serID.ToString();
					ServiceName.Text = serName; 

					int serReqID = 0;
					int currentQueryID = 0;

					// Convert.ToInt32 throws OverflowException above int.MaxValue, and the catch below
					// only traces the exception.
					if(Session["CurrentServiceRequestID"]!= null) serReqID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
					if(Session["CurrentQueryID"]!= null) currentQueryID = Convert.ToInt32(Session["CurrentQueryID"]);

					// filterService catches its own exceptions, so BindGrid still runs when the
					// comparison fails partway.
					filterService(currentQueryID, serReqID);

					BindGrid(serID, serReqID);
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred while loading the requirements.");
			}
		}

		#endregion
		
		private void BindGrid(long serID, int serReqID)
		{
			try
			{
				DBSelect_.DBSelect req = new DBSelect_.DBSelect();

				DataSet ds2 = req.GetNFReqsWithSelectedService(serID, serReqID);
				// With no rows, one blank row is added so the grid has something to bind, and
				// column 1's header carries the notice instead of data.
				if(ds2.Tables[0].Rows.Count == 0)
				{
					// Runs exactly once.
					for(int i = 0; i < 1; i++)
					{
						DataRow dr = ds2.Tables[0].NewRow();
						ds2.Tables[0].Rows.Add(dr);
					}
					// Only column 1 stays visible, and paging and selection are turned off, so the
					// blank row shows as an empty message line.
					DataGrid1.Columns[0].Visible = false;
					DataGrid1.Columns[2].Visible = false;
					DataGrid1.Columns[3].Visible = false;
					DataGrid1.Columns[4].Visible = false;
					DataGrid1.PagerStyle.Visible = false;
					DataGrid1.RowSelectionEnabled = false;
					DataGrid1.HeaderStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
					DataGrid1.Columns[1].HeaderText = "Currently no non-functional requirements linked to this service.";
					DataGrid1.DataSource = ds2;
					DataGrid1.DataBind();
				}
				else
				{
					DataGrid1.DataSource = ds2;
					DataGrid1.DataBind();
				}
			}
			catch(Exception ee)
			{
				System.Diagnostics.Trace.TraceError(ee.ToString());
				Response.Write("An error occurred.");
			}
		}

		private ArrayList GetAllServices(int qid)
		{
			ArrayList list = new ArrayList();

			// With no resolver, DTDs and external entities referenced by the file are not fetched
			// during Load.
			xmlDoc.XmlResolver = null;
			// For qid 12 the path ends in MatchedServices\Basic\Basic_MatchedServices_12.xml under
			// the XmlFilePath setting; a missing file throws to the caller's catch.
			xmlDoc.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\Basic_MatchedServices_" + qid + ".xml");
			foreach(XmlNode tmp1 in xmlDoc.SelectNodes("/MatchedServices/MatchedService/ServiceId")) 
			{
				if(tmp1 != null)
				{
					string servicelName = "";
					servicelName = tmp1.InnerText;
					list.Add(servicelName);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the text of the node right after the matching ServiceId element, so the name
		/// element must directly follow the id. There is no break, so the last match wins, and an
		/// empty string comes back when no id matches.
		/// </summary>
		private string GetServiceName(int qid, long sID)
		{
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\Basic_MatchedServices_" + qid + ".xml");
			string ServiceName = ""; 
			foreach(XmlNode tmp1 in xmlDoc.SelectNodes("/MatchedServices/MatchedService/ServiceId")) 
			{
				if(tmp1 != null)
				{
					long id = 0;
					// Non-numeric id text throws here and aborts the whole filterService run.
					id = Convert.ToInt64(tmp1.InnerText.ToString());
					if(id == sID)
					{
						ServiceName = tmp1.NextSibling.InnerText.ToString();
					}
				}
			}
			return ServiceName;
		}

		/// <summary>
		/// Compares by ToString with ordinal string equality; null entries are skipped.
		/// </summary>
		private bool HasCharacteristic(ArrayList chars, string name)
		{
			foreach(object c in chars)
			{
				if(c != null && c.ToString() == name) return true;
			}
			return false;
		}

		/// <summary>
		/// The nesting is service, then service characteristic, then selected requirement, then
		/// requirement characteristic. Database lookups and XML reads are repeated inside the inner
		/// loops for each combination.
		/// </summary>
		private void filterService(int currentQueryID, int serReqID)
		{
			try
			{
				DBSelect_.DBSelect req = new DBSelect_.DBSelect();
				DBInsert_.DBInsert resultInsert = new DBInsert_.DBInsert();
				DBUpdate_.DBUpdate resultUpdate = new DBUpdate_.DBUpdate();

				ArrayList selectedReqID = new ArrayList();
				ArrayList selectedReqCharName = new ArrayList();
				ArrayList selectedMetricName = new ArrayList();

				ArrayList srnamelist = new ArrayList();

				ArrayList charList = new ArrayList();
				ArrayList metricList = new ArrayList();
				ArrayList dimensionList = new ArrayList();

				ClassComponents.mFitCriteria mfc = new ClassComponents.mFitCriteria();
				ClassComponents.Requirement rq = new ClassComponents.Requirement();
				XMLProc.ReadQoSFacet qosReader = new XMLProc.ReadQoSFacet();

				selectedReqID = req.GetAllSelectedNFRequirements(serReqID); //the ids of the non functional requirements added by the requester to a service request

				srnamelist = GetAllServices(currentQueryID); //ids of all matched services

				for(int s = 0; s < srnamelist.Count; s++)
				{
					long serviceID = Convert.ToInt64(srnamelist[s]);
					string serviceName = "";
					serviceName = GetServiceName(currentQueryID, serviceID);
					charList = qosReader.GetQoSCharacteristicNameFromXml(currentQueryID, serviceID); //all characteristics of the selected service

					for(int a = 0; a < charList.Count; a++)
					{
						string svcChar = charList[a].ToString(); //the current qos characteristics name of the selected service

						for(int k = 0; k < selectedReqID.Count; k++)
						{
							int nfReqID = Convert.ToInt32(selectedReqID[k]);

							ClassComponents.Requirement nfRq = req.GetRequirement(nfReqID);
							string rType = nfRq.RType; //name of the non functional requirement added by the requester
							int typeID = nfRq.TypeID;
							// Label stored with each link, e.g. an RType of "Perf" and TypeID 3
							// give "Perf3".
							string requirement = rType + typeID.ToString();

							selectedReqCharName = req.GetReqCharName(nfReqID); //names of all characteristics of the non functional requirements added by the requester

							for(int chr = 0; chr < selectedReqCharName.Count; chr++)
							{
								string reqChar = selectedReqCharName[chr].ToString(); //the current characteristic of the non functional requirements added by the requester

								if(reqChar == svcChar)
								{
									// Both lists are fetched again for every requirement
									// characteristic that matches by name.
									metricList = qosReader.GetQoSMetricName(currentQueryID, serviceID, svcChar); 
									dimensionList = req.GetReqDimension(nfReqID, reqChar); 

									for(int m = 0; m < metricList.Count; m++)
									{
										string svcMetric = metricList[m].ToString();
										for(int d = 0; d < dimensionList.Count; d++)
										{
											string reqDim = dimensionList[d].ToString();
											// Substring test: a dimension named "Uptime" matches
											// every metric whose name contains "Uptime".
											if(svcMetric.Contains(reqDim))
											{
												mfc = req.GetMFCWithSelectedReq(nfReqID, reqChar, reqDim); // get the mfc that belongs to the non functional requirement added by the requester

												double minValue = 0.0;
												double maxValue = 0.0;

												// An empty bound becomes 0, which turns off the
												// branches below that need that bound to be
												// positive.
												if(mfc.MaxValue != "") maxValue = System.Convert.ToDouble(mfc.MaxValue);
												if(mfc.MinValue != "") minValue = System.Convert.ToDouble(mfc.MinValue);

												string reqUnit = mfc.Unit;
												string svcUnit = qosReader.GetQoSUnit(currentQueryID, serviceID, svcChar, svcMetric);

												float svcMaxValue = 0;
												float svcMinValue = 0;

												if(svcUnit == reqUnit)
												{
													svcMaxValue= (float)qosReader.GetQoSMaxValue(currentQueryID, serviceID, svcChar, svcMetric);
													svcMinValue = (float)qosReader.GetQoSMinValue(currentQueryID, serviceID, svcChar, svcMetric);
												}
												else if(svcUnit != reqUnit)
												{
													float tmpSvcMaxValue = (float)qosReader.GetQoSMaxValue(currentQueryID, serviceID, svcChar, svcMetric);
													float tmpSvcMinValue = (float)qosReader.GetQoSMinValue(currentQueryID, serviceID, svcChar, svcMetric);

													// Converts the service's values into the
													// requirement's unit so both sides compare in the
													// same unit.
													XMLProc.WebServices.QoSUnit.UnitConverterService unitC = new XMLProc.WebServices.QoSUnit.UnitConverterService(); 

													svcMaxValue = unitC.convert(svcUnit, tmpSvcMaxValue, reqUnit);
													svcMinValue = unitC.convert(svcUnit, tmpSvcMinValue, reqUnit);
												}

												//******************************** Availability

												if((svcMinValue > 0) && (svcMinValue < minValue) && (reqDim == "AvailabilityAsPercentageUptime"))
												{
													// The first condition in this chain that holds wins.
													// For availability a higher service minimum is
													// better: with minValue 99 and svcMinValue 98.5 this
													// branch records Unsatisfied. The strings are "99
													// unit" and "98.5 unit", so reqMaxValue carries the
													// service's value, not a requirement bound.
													string reqMinValue = minValue.ToString() + " " + reqUnit;
													string reqMaxValue = svcMinValue.ToString() + " " + reqUnit;
													string satisfied = "Unsatisfied";
													// The same link is passed to both the insert and the
													// update, with identical values.
													string itoresultInsert = resultInsert.InsertIntoServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, reqDim, reqMinValue, reqMaxValue, serReqID, satisfied);
													string utoresultInsert = resultUpdate.UpdateServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, reqDim, reqMinValue, reqMaxValue, serReqID, satisfied);

												}
												else if((minValue > 0) && (svcMinValue >= minValue) && (reqDim == "AvailabilityAsPercentageUptime"))
												{
													// A service minimum at or above the required minimum
													// counts as Satisfied, e.g. 99.9 against 99.
													string reqMinValue = minValue.ToString() + " " + reqUnit;
													string reqMaxValue = svcMinValue.ToString() + " " + reqUnit;
													string satisfied = "Satisfied";
													string itoresultInsert = resultInsert.InsertIntoServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, reqDim, reqMinValue, reqMaxValue, serReqID, satisfied);
													string utoresultInsert = resultUpdate.UpdateServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, reqDim, reqMinValue, reqMaxValue, serReqID, satisfied);

												}

													//******************************End Availability

													//******************************** MeantTime2Complete

												else if((svcMinValue > 0) && (svcMinValue < minValue) && (reqDim == "MeanTimeToComplete"))
												{
													// For mean time to complete, lower is better, so the
													// comparison is read the other way: svcMinValue 2
													// under minValue 5 records Satisfied.
													string reqMinValue = minValue.ToString() + " " + reqUnit;
													string reqMaxValue = svcMinValue.ToString() + " " + reqUnit;
													string satisfied = "Satisfied";
													string itoresultInsert = resultInsert.InsertIntoServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, reqDim, reqMinValue, reqMaxValue, serReqID, satisfied);
													string utoresultInsert = resultUpdate.UpdateServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, reqDim, reqMinValue, reqMaxValue, serReqID, satisfied);

												}
												else if((minValue > 0) && (svcMinValue >= minValue) && (reqDim == "MeanTimeToComplete"))
												{
													// A service time at or above the required minimum
													// records Unsatisfied here.
													string reqMinValue = minValue.ToString() + " " + reqUnit;
													string reqMaxValue = svcMinValue.ToString() + " " + reqUnit;
													string satisfied = "Unsatisfied";
													string itoresultInsert = resultInsert.InsertIntoServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, reqDim, reqMinValue, reqMaxValue, serReqID, satisfied);
													string utoresultInsert = resultUpdate.UpdateServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, reqDim, reqMinValue, reqMaxValue, serReqID, satisfied);

												}

													//***************************** End MeantTime2Complete

												else if((svcMaxValue > 0) && (svcMaxValue <= maxValue))
												{
													// Reached by every other dimension, and by the two
													// named dimensions when none of their branches
													// applied. It compares the service maximum with the
													// required maximum: maxValue 200 and svcMaxValue 150
													// give Satisfied. This branch only inserts and never
													// updates.
													string reqMinValue = maxValue.ToString() + " " + reqUnit;
													string reqMaxValue = svcMaxValue.ToString() + " " + reqUnit;
													string itoresultInsert = resultInsert.InsertIntoServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, reqDim, reqMinValue, reqMaxValue, serReqID, "Satisfied");
												}
												else if((maxValue > 0) && (svcMaxValue > maxValue))
												{
													// A service maximum above a positive required
													// maximum is Unsatisfied. When neither bound is
													// positive, nothing is recorded for this metric.
													string reqMinValue = maxValue.ToString() + " " + reqUnit;
													string reqMaxValue = svcMaxValue.ToString() + " " + reqUnit;
													string itoresultInsert = resultInsert.InsertIntoServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, reqDim, reqMinValue, reqMaxValue, serReqID, "Unsatisfied");
												}
											}
										}
									}
								}
								else if(a == 0 && !HasCharacteristic(charList, reqChar))
									//*****************************in case the dimension has only one list/array
								{
									// When no service characteristic has this name, each dimension of the
									// requirement is converted once from the service's whole QoS spec
									// instead.
									dimensionList = req.GetReqDimension(nfReqID, reqChar); 

									// The a == 0 guard makes this fallback run once per
									// requirement characteristic per service, not once per service
									// characteristic. HasCharacteristic keeps it off when any of
									// the service's characteristics matches by name.
									for(int d = 0; d < dimensionList.Count; d++)
									{
										mfc = req.GetMFCWithSelectedReq(nfReqID, reqChar, dimensionList[d].ToString()); // get the mfc that belongs to the non functional requirement added by the requester
										// The spec is read again for each dimension; a null spec
										// skips that dimension without recording anything.
										XMLProc.WebServices.QoSMetric.QoSSpec svcQoSSpec = qosReader.GetQosSpecFromXml(currentQueryID, serviceID); 
										if(svcQoSSpec != null)
										{
											XMLProc.WebServices.QoSMetric.MetricConverterService metricC = new XMLProc.WebServices.QoSMetric.MetricConverterService();
											float maxV =0;
											// The result is the service's value in the fit
											// criterion's unit; a result of 0 or less records
											// nothing.
											float svcMaxVa = metricC.convert(svcQoSSpec, dimensionList[d].ToString(), mfc.Unit, out maxV);


											if(svcMaxVa > 0)
											{
												double minValue = 0.0;
												double maxValue = 0.0;

												if(mfc.MaxValue != "") maxValue = System.Convert.ToDouble(mfc.MaxValue);
												if(mfc.MinValue != "") minValue = System.Convert.ToDouble(mfc.MinValue);
												// Same max-bound rule as the main path: for example,
												// maxValue 10 and svcMaxVa 8 give Satisfied. Only an
												// insert is made.
												if((svcMaxVa > 0) && (svcMaxVa <= maxValue))
												{
													string reqMinValue = maxValue.ToString() + " " + mfc.Unit;
													string reqMaxValue = svcMaxVa.ToString() + " " + mfc.Unit;
													string itoresultInsert = resultInsert.InsertIntoServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, dimensionList[d].ToString(), reqMinValue, reqMaxValue, serReqID, "Satisfied");
												}
												else if((maxValue > 0) && (svcMaxVa > maxValue))
												{
													string reqMinValue = maxValue.ToString() + " " + mfc.Unit;
													string reqMaxValue = svcMaxVa.ToString() + " " + mfc.Unit;
													string itoresultInsert = resultInsert.InsertIntoServiceReqLink(serviceID, serviceName, nfReqID, requirement, reqChar, dimensionList[d].ToString(), reqMinValue, reqMaxValue, serReqID, "Unsatisfied");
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
		/// Writes a script that closes the browser window; the handler stores nothing itself.
		/// </summary>
		protected void Save2_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}
	}

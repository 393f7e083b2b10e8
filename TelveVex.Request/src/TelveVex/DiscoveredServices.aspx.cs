/*
 * Lists the services matched to the current query, reading them from a per-query XML file whose
 * path is built from the XmlFilePath setting and the query id held in session. On first load it
 * counts the service ids and, if there are any, binds the grid and ticks every row; any failure
 * becomes a session message shown in a popup. Grid commands put the chosen service in session and
 * move to a detail page or open a filter popup. Save2 drops the unticked services and writes a
 * refined copy of the file. Export fills a per-session copy of a spreadsheet template with service
 * request, matched service, use case, requirement, action and actor data, then sends it as a
 * download.
 */
namespace TelveVex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml;
	using System.Collections;

	using skmDataGrid;
	using System.Security;
	using ClassComponents;

	/**
	 * Summary description for DiscoveredServices.
	 */
	public class DiscoveredServices : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton Query;
		protected System.Web.UI.WebControls.Label test;
		protected System.Web.UI.WebControls.ImageButton Export;
		protected System.Web.UI.WebControls.ImageButton Logout;
		protected System.Web.UI.WebControls.Label QueryID;
		protected System.Web.UI.WebControls.Label NumOfServices;
		protected System.Web.UI.WebControls.Button NFRButton;
		protected System.Web.UI.WebControls.Button Req;
		protected skmDataGrid.PrettyDataGrid ServiceDataGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Save2;


		private XmlDocument xmlDoc = new XmlDocument();
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{

				// Runs only on the first request; if it ran on postbacks, CheckAllServices would
				// tick every row again and undo the user's choices before Save2_Click reads them.
				if(!Page.IsPostBack)
				{
					int qid=0;
					
					qid=GetQueryID();

					// The label keeps the id across postbacks;
					// ServiceDataGrid_ServiceMatchingCommand reads it back from here, not from
					// session.
					QueryID.Text=qid.ToString();

					// Loads the same file that BindGridServices reads, so a missing file fails
					// here first and lands in the catch below with the friendly message.
					ArrayList serviceIden=GetAllServices(qid);

					// Uses += so the count is added after any text the label already has.
					NumOfServices.Text+="There are "+serviceIden.Count.ToString()+" services";

					// With zero services the grid is never bound and stays empty; only Label2
					// explains why.
					if(serviceIden.Count!=0)
					{
						BindGridServices(qid);
						// Must follow DataBind, because the row checkboxes exist only after the
						// items are created.
						CheckAllServices();

					}
					else
					{
						Label2.Text="There are no services found! Please go back by click 'Query' button.";
						
					}
						
				} 
			
			}
			catch (Exception exceptServices)
			{
				string failedQueryMessage=string.Empty;
				// Tests the full exception text, type name included, so any missing file is
				// reported as a failed discovery; every other error shows its own Message.
				if(exceptServices.ToString().Contains("System.IO.FileNotFoundException: Could not find file"))
					failedQueryMessage="The current Service Request failed to discover services successfully. " 
						+"Please select or generate a new Service Request.";
				else
					failedQueryMessage=exceptServices.Message;


				// The popup page opened by the next line is given the text through this session
				// key.
				Session["FailedQueryMessage"]=failedQueryMessage;

				// Emits a script block that opens FailedViewServices.aspx in a separate window;
				// the page itself still renders.
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedViewServices.aspx','big','width=670,height=450,resizable=yes,position=middle','true');</script>");
			}


		}

		/**
		 * CheckAllServices is to checked all services to make sure
		 */
		private void CheckAllServices()
		{
			// Items holds only the rows of the page being shown, so only those get ticked;
			// ServiceDataGrid_PageIndexChanged calls this again after each rebind for that reason.
			// Rows without a "selectService" control are skipped.
			DataGridItemCollection dgic=ServiceDataGrid.Items;
			for(int i=0;i<dgic.Count;i++)
			{
				CheckBox cb=(CheckBox)dgic[i].FindControl("selectService");
				if(cb!=null)
				{
					if(cb.Checked==false)
					{
						cb.Checked=true;
					}
				}
			}
		}

		private int GetQueryID()
		{
			// A missing session value converts to 0.
			int qid=Convert.ToInt32(Session["CurrentQueryID"]);
			return qid;
		}

		/// <summary>
		/// Like GetQueryID, a missing session value gives 0, so Export would then look for
		/// ServiceRequest_0.xml.
		/// </summary>
		private int GetSRID()
		{
			int srid=Convert.ToInt32(Session["CurrentServiceRequestID"]);
			return srid;
		}
		/**
		 * Bind the DataGrid
		 */
		private void BindGridServices(int qid)
		{
			DataSet ds = new DataSet();
			
			// The setting is joined to the subfolder with no separator, so it must end with one;
			// e.g. qid 12 reads MatchedServices\Basic\Basic_MatchedServices_12.xml under that
			// folder. With no DataMember set, the grid shows the first table that ReadXml infers.
			ds.ReadXml(SettingsTool.GetSetting("XmlFilePath")+"MatchedServices\\Basic\\Basic_MatchedServices_"+qid+".xml"); 
			ServiceDataGrid.DataSource=ds;
			ServiceDataGrid.DataBind();
			
			// Hidden after binding, but ServiceDataGrid_ServiceMatchingCommand still reads the
			// service id from Cells[0].
			ServiceDataGrid.Columns[0].Visible=false;
		}




		/// <summary>
		/// Returns the text of every ServiceId directly under a MatchedService under the
		/// MatchedServices root, as strings in document order. External resources are not resolved
		/// because XmlResolver is null.
		/// </summary>
		public ArrayList GetAllServices(int qid)
		{
			ArrayList serviceIden=new ArrayList();

			XmlDocument doc = new XmlDocument();  
			doc.XmlResolver = null;
			doc.Load(SettingsTool.GetSetting("XmlFilePath")+"MatchedServices\\Basic\\Basic_MatchedServices_"+qid+".xml"); 
			
			foreach(XmlNode node in doc.SelectNodes("/MatchedServices/MatchedService/ServiceId"))
			{
				
				if(node!=null)
				{
					string sid=node.InnerText;
					serviceIden.Add(sid);
				}
			}
			
			return serviceIden;
									
		}




		protected void ServiceDataGrid_ServiceMatchingCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		
			try
			{
				// Converts the id that Page_Load put into the label; if the label text is not a
				// number, the catch below handles it.
				int qid=Convert.ToInt32(QueryID.Text);
				switch(e.CommandName)
				{
					case "Select":
						{
							// Cells[0] is the hidden id column and Cells[1] the name.
							string serviceIden=e.Item.Cells[0].Text.ToString();
							string serviceName=e.Item.Cells[1].Text.ToString();

							Session["CurrentServiceName"]=serviceName;
							Session["CurrentServiceID"]=serviceIden;
							Session["CurrentQueryID"]=qid;
							
							// Marks the page that led to the detail view; Query_Click removes this
							// key again.
							Session["src"]="ServiceMatching_Basics.aspx";
							Response.Redirect("ViewServiceMatching.aspx");

							break;
						}


					case "viewfilter":
						{
							string serviceIden=e.Item.Cells[0].Text.ToString();
							Session["CurrentServiceID"]=serviceIden;
							string serviceName=e.Item.Cells[1].Text.ToString();

							Session["CurrentServiceName"]=serviceName;
							Session["CurrentQueryID"]=qid;
						
							// Unlike Select, the page stays where it is and filter.aspx opens in a
							// popup with the service and query in session.
							Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('filter.aspx','big','width=670,height=385,resizable=yes','true');</script>");
						
							break;
						}

				}
			}

			catch(Exception ex)
			{
				// The full exception goes to the trace, while the user sees only a generic line.
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred.");
			}
		}


		private ArrayList StoreSelectedServices()
		{
			ArrayList SelectedServices=new ArrayList();
			bool check=false;
			int serviceID;
			foreach( DataGridItem dgi in ServiceDataGrid.Items)
			{
				
				if(!(dgi.ItemType == ListItemType.Header | dgi.ItemType == ListItemType.Footer | dgi.ItemType == ListItemType.Pager))
				{
					check = ((CheckBox)(dgi.Cells[4].FindControl("selectService"))).Checked;
					if(check)
					{
						serviceID=Convert.ToInt32(ServiceDataGrid.DataKeys[dgi.ItemIndex]);
						Session["serviceID"]=serviceID;
						SelectedServices.Add(serviceID);
						
					}
				}
			}
			return SelectedServices;
		}


		/// <summary>
		/// Returns, as strings, the DataKeys of rows on the shown page whose checkbox in cell 4 is
		/// unticked. ItemIndex is the position within the page, which is the same range DataKeys
		/// covers, so the key matches the row.
		/// </summary>
		private ArrayList StoreDisSelectedServices()
		{

			ArrayList DisSelectedServices=new ArrayList();
			bool check=false;
			string serviceID;
			foreach( DataGridItem dgi in ServiceDataGrid.Items)
			{
				
				if(!(dgi.ItemType == ListItemType.Header | dgi.ItemType == ListItemType.Footer | dgi.ItemType == ListItemType.Pager))
				{
					check = ((CheckBox)(dgi.Cells[4].FindControl("selectService"))).Checked;
					if(!check)
					{
						serviceID=ServiceDataGrid.DataKeys[dgi.ItemIndex].ToString();
						DisSelectedServices.Add(serviceID);
						
					}
				
				}
			}
			return DisSelectedServices;
		}

		/***************************************************************************************/
		/*********Export the Service Request to the Offline Service Browser Spreadsheet*********/
		protected void Export_Click(object sender, System.EventArgs e)
		{
			
			// Only "UseCaseComp" requests can be exported; other types get a popup. A missing
			// ServiceRequestType makes ToString throw, and nothing here catches it.
			if(Session["ServiceRequestType"].ToString() == "UseCaseComp")
			{
				// One instance serves every database lookup below: requirements, requirement
				// types, use case, actions and actors.
				DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();

				/*Initialise the filenames that are to be used*/
				string sourceFilename = (SettingsTool.GetSetting("AppPath") + "TelveVex\\files\\OfflineServiceBrowser\\ServiceBrowser.xls").ToString();
				string outputFilename = (SettingsTool.GetSetting("AppPath") + "TelveVex\\files\\OfflineServiceBrowser\\OfflineSB_" + Session.SessionID + ".xls").ToString();

				System.IO.FileInfo sourceFile = new System.IO.FileInfo(sourceFilename);

				// Each export overwrites this session's copy with the ServiceBrowser.xls template, so
				// inserted rows never pile up across exports, nor mix with another user's.
				sourceFile.CopyTo(outputFilename, true);

				/*Initialise the file directories to be used later*/
				string matchedServicesFilenamePath = (SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed").ToString();
				string queryFilenamePath = (SettingsTool.GetSetting("XmlFilePath") + "Query").ToString();
				string ServiceRequestFilenamePath = (SettingsTool.GetSetting("XmlFilePath") + "ServiceRequest").ToString();

				/*Other variables that need to be used e.g. selecting the current query and service request*/
				int qid = GetQueryID();
				int srid = GetSRID();
				int useCaseID = 0;

				// With qid 12 and srid 5 these become Detailed\MatchedServices_12.xml,
				// Query\Query_12.xml and ServiceRequest\ServiceRequest_5.xml.
				string matchedServicesFilename = (matchedServicesFilenamePath + "\\MatchedServices_" + qid.ToString() + ".xml").ToString();
				string QueryFilename = (queryFilenamePath + "\\Query_" + qid.ToString() + ".xml").ToString();
				string ServiceRequestFilename = (ServiceRequestFilenamePath + "\\ServiceRequest_" + srid.ToString() + ".xml").ToString();

				/*initialise the xmlTextReaders*/
				XmlTextReader xmlReader = new XmlTextReader(matchedServicesFilename);
				XmlTextReader xmlReaderQ = new XmlTextReader(QueryFilename);
				XmlTextReader xmlReaderSR = new XmlTextReader(ServiceRequestFilename);
				xmlReader.XmlResolver = null;
				xmlReaderQ.XmlResolver = null;
				xmlReaderSR.XmlResolver = null;
				
				
				/*initialise the ArrayLists for the use case data and the service data*/
				ArrayList FunctReq = new ArrayList();
				ArrayList FunctDesc = new ArrayList();

				ArrayList NonFunctReq = new ArrayList();
				ArrayList NonFunctType = new ArrayList();
				ArrayList NonFunctDesc = new ArrayList();
				
				ArrayList Precis = new ArrayList();
				ArrayList ProblemStmt = new ArrayList();
				ArrayList Assumptions = new ArrayList();

				string UseCaseName = "";
				string Actors = "";
				string Precond = "";
				string succEnd = "";
				string failEnd = "";
				string trigEvent = "";
				string other = "";
				
				// Single forward pass over the service request file. Each text field is read with
				// ReadElementContentAsString, which throws if the element holds child elements, so
				// those fields must be plain text. FunctReq and NonFunctReq give only their
				// attributes.
				while(xmlReaderSR.Read())
				{
					switch(xmlReaderSR.NodeType)
					{
						case(XmlNodeType.Element):
							if(xmlReaderSR.Name == "UseCaseName")
							{
								UseCaseName = xmlReaderSR.ReadElementContentAsString();
							}
							if(xmlReaderSR.Name == "Actors")
							{
								Actors = xmlReaderSR.ReadElementContentAsString();
							}

							if(xmlReaderSR.Name == "Precis")
							{
								// Long text is cut into 255-character chunks, later written to
								// numbered columns such as Precis1 to Precis4.
								Precis = BreakText(xmlReaderSR.ReadElementContentAsString(), Precis);
							}
							if(xmlReaderSR.Name == "ProblemStmt")
							{
								ProblemStmt = BreakText(xmlReaderSR.ReadElementContentAsString(), ProblemStmt);
							}
							if(xmlReaderSR.Name == "Assumptions")
							{
								Assumptions = BreakText(xmlReaderSR.ReadElementContentAsString(), Assumptions);
							}

							if(xmlReaderSR.Name == "Preconditions")
							{
								Precond = xmlReaderSR.ReadElementContentAsString();
							}
							if(xmlReaderSR.Name == "SuccessEnd")
							{
								succEnd = xmlReaderSR.ReadElementContentAsString();
							}
							if(xmlReaderSR.Name == "UnSuccessEnd")
							{
								failEnd = xmlReaderSR.ReadElementContentAsString();
							}
							if(xmlReaderSR.Name == "TriggerEvent")
							{
								trigEvent = xmlReaderSR.ReadElementContentAsString();
							}
							if(xmlReaderSR.Name == "Other")
							{
								other = xmlReaderSR.ReadElementContentAsString();
							}


							if(xmlReaderSR.Name == "FunctReq")
							{
								FunctReq.Add(xmlReaderSR.GetAttribute("FcID"));
							}

							if(xmlReaderSR.Name == "FunctDescription")
							{
								FunctDesc.Add(xmlReaderSR.ReadElementContentAsString());
							}

							if(xmlReaderSR.Name == "NonFunctReq")
							{
								NonFunctReq.Add(xmlReaderSR.GetAttribute("NFcID"));
								NonFunctType.Add(xmlReaderSR.GetAttribute("ReqType"));
							}

							if(xmlReaderSR.Name == "NonFunctDescription")
							{
								NonFunctDesc.Add(xmlReaderSR.ReadElementContentAsString());
							}
							break;
					}
				}

				ArrayList ServiceID = new ArrayList();
				ArrayList ServiceName = new ArrayList();
				ArrayList ServiceMV = new ArrayList();

				
				/*Load the service Matching XML file as an XMLDocument*/
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(matchedServicesFilename);

				/*get all the matched service elements from the matchedServices.xml document*/
				XmlNodeList serviceNodeList = doc.GetElementsByTagName("MatchedService");
				int countServiceNodes = serviceNodeList.Count;

				/*get all the child elements of the matched service elements - each child element of the service has been designated its own
				array list*/
				XmlNodeList shortDescNodes = doc.GetElementsByTagName("ShortServiceDescription");
				XmlNodeList goalNodes = doc.GetElementsByTagName("ServiceGoal");
				XmlNodeList longDescNodes = doc.GetElementsByTagName("LongServiceDescription");
				XmlNodeList opsNodes = doc.GetElementsByTagName("ServiceOperations");
				XmlNodeList rationaleNodes = doc.GetElementsByTagName("ServiceRationale");
				XmlNodeList businessNodes = doc.GetElementsByTagName("Business");
				XmlNodeList technicalNodes = doc.GetElementsByTagName("Technical");
				XmlNodeList preconditionNodes = doc.GetElementsByTagName("PreConditions");
				XmlNodeList postconditionNodes = doc.GetElementsByTagName("PostConditions");
				XmlNodeList miscNodes = doc.GetElementsByTagName("Miscellanous");

				/*as serviceConsumerName is used to hold more than one element, a string array needs to be produced for each service*/
				string[] serviceConsumerName = new string[countServiceNodes];
				int num_serv = 0;

				while(xmlReader.Read())
				{
					switch(xmlReader.NodeType)
					{
						case(XmlNodeType.Element):
							if(xmlReader.Name == "MatchedService")
							{
								ServiceID.Add(xmlReader.GetAttribute("ServiceId").ToString());
								ServiceName.Add(xmlReader.GetAttribute("ServiceName").ToString());
								
								/*Check whether there is an overall Matching value - it has been introduced with the
								 * simple matching component. If it is not present then set the match value to 0*/
								if(xmlReader.AttributeCount == 3)
								{
									ServiceMV.Add(xmlReader.GetAttribute("OverallMatchValue").ToString());
								}
								else
								{
									ServiceMV.Add("0");
								}
								
								num_serv++;
							}
							if(xmlReader.Name == "Consumer")
							{
								if(serviceConsumerName[num_serv-1] == null)
								{
									serviceConsumerName[num_serv-1] = xmlReader.ReadElementContentAsString();
								}
								else
								{
									serviceConsumerName[num_serv-1] = serviceConsumerName[num_serv-1] + "#" + xmlReader.ReadElementContentAsString();
								}
							}

							break;
					}
				}

				/*the workbook written is the copy made above, under the AppPath setting*/
				string connAccessString = @"provider=Microsoft.Jet.OLEDB.4.0;data source=" + outputFilename + @";Extended Properties=""Excel 8.0;HDR=YES;""";
			
				/*initialise OleDb connection*/
				System.Data.Common.DbProviderFactory factory
					= System.Data.Common.DbProviderFactories.GetFactory("System.Data.OleDb");
					using (System.Data.Common.DbConnection conn
							   = factory.CreateConnection())

				{
					// HDR=YES in the connection string makes the first row of each sheet the
					// column names, so the names in the statements below must match the template's
					// header cells.
					conn.ConnectionString = connAccessString;
					conn.Open();

					/*create Command Class Execution object*/
					using (System.Data.Common.DbCommand command = conn.CreateCommand())
					{
						// SRID is put into the SQL text as an integer and the other values fill
						// the ? marks in order. This row has to exist before the InsertIntoExcel
						// calls below, because they update it by SRID.
						ExecuteWithValues(command, "INSERT INTO [ServiceRequest$] (SRID, UseCaseName, Actors, Preconditions, SuccessEnd, UnSuccessEnd, TriggerEvent, Other) "
							+ "VALUES(" + srid + ", ?, ?, ?, ?, ?, ?, ?)",
							UseCaseName, Actors, Precond, succEnd, failEnd, trigEvent, other);

						// The limit caps the numbered columns. A 900-character precis gives chunks
						// of 255, 255, 255 and 135, filling Precis1 to Precis4; at 1100 characters
						// the fifth chunk is dropped.
						InsertIntoExcel("Precis", Precis, 4, command, srid.ToString(), "ServiceRequest", "SRID");
						InsertIntoExcel("ProblemStmt", ProblemStmt, 4, command, srid.ToString(), "ServiceRequest", "SRID");
						InsertIntoExcel("Assumptions", Assumptions, 4, command, srid.ToString(), "ServiceRequest", "SRID");

						string ReqID = "";
						// Each id comes from the FcID attribute and is looked up in the database;
						// TypeID 3 gives "FR3".
						for(int g = 0; g < FunctReq.Count; g++)
						{
							ClassComponents.Requirement funReq = new ClassComponents.Requirement();
							funReq = dbSelect.GetRequirement(Convert.ToInt32(FunctReq[g].ToString()));
							ReqID = "FR" + funReq.TypeID.ToString();

							ExecuteWithValues(command, "INSERT INTO [QueryFR$] (FRID, Description) VALUES (?, ?)",
								ReqID, FunctDesc[g].ToString());
						}

						string ReqType = "";
						for(int h = 0; h < NonFunctReq.Count; h++)
						{
							ClassComponents.Requirement nonReq = new ClassComponents.Requirement();
							nonReq = dbSelect.GetRequirement(Convert.ToInt32(NonFunctReq[h].ToString()));
							// The id is the type code followed by TypeID, and the readable type
							// name comes from a second lookup.
							ReqID = nonReq.RType.ToString() + nonReq.TypeID.ToString();

							ReqType = dbSelect.GetOneRequirementType(nonReq.RType.ToString());

							ExecuteWithValues(command, "INSERT INTO [QueryNFR$] (NFRID, Type, Description) VALUES (?, ?, ?)",
								ReqID, ReqType, NonFunctDesc[h].ToString());
							
						}

						// ServiceID, ServiceName and ServiceMV were filled in the same order from
						// the same file, so index j lines up with the node lists.
						for(int j = 0; j < countServiceNodes; j++)
						{
							string SrvID = ServiceID[j].ToString();
							string SrvName = ServiceName[j].ToString();
							string SrvMV = ServiceMV[j].ToString();
							string Busine = businessNodes[j].InnerText;
							string Techno = technicalNodes[j].InnerText;
							string Precon = preconditionNodes[j].InnerText;
							string Postco = postconditionNodes[j].InnerText;
							string Misc = miscNodes[j].InnerText;

							ExecuteWithValues(command, "INSERT INTO [MatchedServices$] (ServiceID, ServiceName, OverallMatchValue, BusinessAssumptions, " 
								+ "TechnicalAssumptions, Preconditions, Postconditions, Miscellaneous) "
								+ "VALUES(?, ?, ?, ?, ?, ?, ?, ?)",
								SrvID, SrvName, SrvMV, Busine, Techno, Precon, Postco, Misc);

							ArrayList TextStuff = new ArrayList();
							TextStuff = BreakText(goalNodes[j].InnerText, TextStuff);

							// Per-service text uses limits of 2 chunks for goal, short description
							// and rationale, and 4 for the long description, so at most 510 or
							// 1020 characters are kept.
							InsertIntoExcel("ServiceGoal", TextStuff, 2, command, SrvID, "MatchedServices", "ServiceID");

							ArrayList TextStuff2 = new ArrayList();
							TextStuff2 = BreakText(GetTextFromXmlOnly(shortDescNodes[j]), TextStuff2);

							InsertIntoExcel("ShortServiceDescription", TextStuff2, 2, command, SrvID, "MatchedServices", "ServiceID");

							ArrayList TextStuff3 = new ArrayList();
							TextStuff3 = BreakText(GetTextFromXmlOnly(longDescNodes[j]), TextStuff3);

							InsertIntoExcel("LongServiceDescription", TextStuff3, 4, command, SrvID, "MatchedServices", "ServiceID");

							ArrayList TextStuff4 = new ArrayList();
							TextStuff4 = BreakText(GetTextFromXmlOnly(rationaleNodes[j]), TextStuff4);

							InsertIntoExcel("ServiceRationale", TextStuff4, 2, command, SrvID, "MatchedServices", "ServiceID");

							// A service with no Consumer elements left its slot null and gets no
							// consumer rows.
							if(serviceConsumerName[j] != null)
							{
								string[] consumerParse = serviceConsumerName[j].Split('#');
							
								foreach(string consumerName in consumerParse)
								{
									ExecuteWithValues(command, "INSERT INTO [ServiceConsumers$] (ServiceID, ConsumerName) VALUES(?, ?)",
										SrvID, consumerName);
								}
							}

							// Every child of ServiceOperations becomes one row. XmlDocument drops
							// plain whitespace by default, so indentation does not create empty
							// rows.
							XmlNodeList opNodeList = opsNodes[j].ChildNodes;

							foreach(XmlNode opNode in opNodeList)
							{
								string theOp = opNode.InnerText;

								ExecuteWithValues(command, "INSERT INTO [ServiceOperations$] (ServiceID, Operation) VALUES(?, ?)",
									SrvID, theOp);
							}
						}

						/*go through the query xml file to the <UseCase> element*/

						bool foundUC = false;
						// Stops at the first UseCase element. If none is found, useCaseID stays 0
						// and the use case for id 0 is requested.
						while(xmlReaderQ.Read() && !foundUC)
						{
							switch(xmlReaderQ.NodeType)
							{
								case(XmlNodeType.Element):
									if(xmlReaderQ.Name == "UseCase")
									{
										useCaseID = Convert.ToInt32(xmlReaderQ.GetAttribute("useCaseID"));
										foundUC = true;
									}
									break;
							}
						}

						/*make a call to the database to get the use case details*/
						ClassComponents.UseCase uc = new ClassComponents.UseCase();
						uc = dbSelect.GetUseCase(useCaseID);
							
						/*write the use case details to the file (e.g. use case name, domain name, etc.)*/
						ExecuteWithValues(command, "INSERT INTO [UseCase$] ("
							+ "UseCaseID, DomainName, UseCaseName, Author, Source, AddedValue, Justification, Preconditions, "
							+ "Assumptions, SuccessEnd, FailedEnd, Trigger, DateCreated) "
							+ "VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
							uc.UseCaseID.ToString(), uc.DomainName, 
							uc.UseCaseName, uc.Author, uc.Source,
							uc.AddedValue, uc.Justification,
							uc.Preconditions, uc.Assumptions, uc.SuccessEnd,
							uc.FailedEnd, uc.Trigger, uc.DateCreated.ToString());

						// The two lists are reused for the use case's own text, which goes into
						// the UseCase sheet keyed by name; ProblemStmt here keeps only 2 chunks,
						// not 4.
						ProblemStmt.Clear();
						Precis.Clear();
						ProblemStmt = BreakText(uc.ProblemStmt, ProblemStmt);
						InsertIntoExcel("ProblemStmt", ProblemStmt, 2, command, uc.UseCaseName.ToString(), "UseCase", "UseCaseName");

						Precis = BreakText(uc.Precis, Precis);
						InsertIntoExcel("Precis", Precis, 4, command, uc.UseCaseName.ToString(), "UseCase", "UseCaseName");

						DataTable dt = new DataTable();

						// Numbering counts only non-empty actions: rows "a", "" and "b" are
						// written as "1. a" and "2. b".
						int NatLangActionCount = 1;
						DataSet ds = new DataSet();
						DataSet ds2 = new DataSet();

						/*call the DBSelect function to get the set of actions*/
						ds = dbSelect.GetAllActionDS(useCaseID);
						dt = ds.Tables[0];

						ArrayList theTrimmedActions = new ArrayList();

						foreach(DataRow dr in dt.Rows)
						{
								if(dr["NatLang"].ToString() != "")
								{
									ExecuteWithValues(command, "INSERT INTO [Actions$] (NatLang) VALUES (?)",
										NatLangActionCount.ToString() + ". " + dr["NatLang"].ToString());
									NatLangActionCount++;

									theTrimmedActions.Add(dr["NatLang"].ToString());
								}
						}

						/*get a data set that contain all the requirements for the use case element*/
						ds2 = dbSelect.GetAllRequirementsDS_All(useCaseID);

						ReqType = "";
						
						dt = ds2.Tables[0];

						// Rows typed "FR" go to the FunctReq sheet as "Functional". Every other
						// type goes to NonFunctReq with its name looked up, and its id is the type
						// code plus TypeID.
						foreach(DataRow dr in dt.Rows)
						{
							ReqID = "";
							string sheetCell = "";
							
							/*has to be different as they are held in different tables*/
							if(dr["RType"].ToString() == "FR")
							{
								sheetCell = "FunctReq";
								ReqType = "Functional";
								ReqID = "FR" + dr["TypeID"].ToString();
							}
							else
							{
								sheetCell = "NonFunctReq";
								ReqType = dbSelect.GetOneRequirementType(dr["RType"].ToString());
								ReqID = dr["RType"].ToString() + dr["TypeID"].ToString();
							}

							ExecuteWithValues(command, "INSERT INTO [" + sheetCell.ToString() 
								+ "$] (ID, Description, Rationale, Source, Type) VALUES (?, ?, ?, ?, ?)",
								ReqID, dr["Description"].ToString(),
								dr["Rational"].ToString(), dr["Source"].ToString(),
								ReqType);

						}


						DataSet ds3 = new DataSet();

						//need this as have to replicate actor functionality within the
						//actors in a use case
						ds3 = dbSelect.GetAllActorsWithinUC(useCaseID);
						dt = ds3.Tables[0];

						
						// Actors with an empty name are not written.
						foreach(DataRow dr in dt.Rows)
						{
							if(dr["ActorName"].ToString() != "")
							{
								ExecuteWithValues(command, "INSERT INTO [Actors$] (ActorName) VALUES (?)",
									dr["ActorName"].ToString());
							}
						}

						conn.Close();
					}

				}

				doc = null;
				xmlReaderSR = null;
				xmlReaderQ = null;
				xmlReader = null;


				// The browser always gets this fixed name, whatever the session file on disk is
				// called.
				string FileName = "OfflineSB.xls";

				// Octet-stream plus an attachment disposition makes the browser save the file
				// instead of showing it. Response.End then stops the page so nothing follows the
				// file.
				Response.ContentType = "APPLICATION/OCTET-STREAM";
				System.String Header = "attachment; filename=" + "\"" + FileName + "\"";
				Response.AppendHeader("Content-Disposition", Header);
				System.String FilePath = outputFilename.ToString();
				Response.WriteFile(FilePath);
				Response.End();

			}
			else
			{
				string sbError = "";
				sbError = "The Service Browser is currently only available for the Use Case Service Request.";
				
				// SBunavailable.aspx, opened by the script below, gets the message through this
				// session key.
				Session["SBerror"]=sbError;
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SBunavailable.aspx','big','width=670,height=450,resizable=yes,position=middle','true');</script>");
			}

		}

		
		/*Get the text from the xml node only as the xml file may or may not contain
		the scoring element and this code adjusts to that*/
		private string GetTextFromXmlOnly(XmlNode node)
		{
			// Returns "" when the node has no text, without touching its children. Otherwise it
			// returns only the first child's text: children text "abc" and a scoring element "0.8"
			// give InnerText "abc0.8", but this returns "abc".
			string text = "";
			if(node.InnerText != "")
			{
				XmlNodeList looper = node.ChildNodes;
				text = looper[0].InnerText;
			}
			return text;
		}

		/*function to insert into Excel file*/
		private void InsertIntoExcel(string Attribute, ArrayList Data, int Limit, System.Data.Common.DbCommand command, string SRID, string sheet, string index)
		{
			// The n-th chunk goes to column Attribute+n. Three precis chunks run "UPDATE
			// [ServiceRequest$] Set Precis1 = ? WHERE SRID = ?", then Precis2 and Precis3. Chunks
			// past Limit are skipped, and if no row matches, nothing changes.
			int innerCounter = 1;

			foreach(string innerdata in Data)
			{
				if(innerCounter <= Limit)
				{
					int ii = ExecuteWithValues(command, "UPDATE [" + sheet.ToString() + "$] Set "
						+ Attribute.ToString() + innerCounter.ToString()
						+ " = ? WHERE "
						+ index.ToString() + " = ?",
						innerdata, SRID.ToString());

					innerCounter++;
				}
			}
		}


		/// <summary>
		/// Appends the first 255 characters and recurses on the rest until at most 255 remain, then
		/// appends that remainder. 600 characters give 255, 255 and 90; exactly 510 give 255 and
		/// 255; "" gives one empty entry. It adds to the list passed in, so callers pass a new or
		/// cleared list.
		/// </summary>
		private ArrayList BreakText(string text, ArrayList arraylist)
		{
			if(text.Length > 255)
			{
				arraylist.Add(text.Substring(0,255));
				text = text.Remove(0,255);
				BreakText(text, arraylist);
			}
			else
			{
				if(text.Length <= 255)
				{
					arraylist.Add(text);
					return arraylist;
				}
				else
					return arraylist;
										
			}

			return arraylist;
		}

		private string trimString(string text)
		{
			if(text.Length>255)
			{
				text=text.Substring(0,255);
			}
			return text;
		}


		/// <summary>
		/// Cuts text to its first 255 characters. BreakText already keeps chunks within that
		/// length, so only whole values longer than 255 lose text here.
		/// </summary>
		private static string SQLStringVar(string s)
		{
			string newS = s;
			
			if(newS.Length > 255)
			{
				newS = newS.Substring(0,255);
			}

			return newS;
		}

		/*runs the statement with each value bound, in order, to a ? placeholder*/
		private static int ExecuteWithValues(System.Data.Common.DbCommand command, string commandText, params string[] values)
		{
			// The same command object is reused for every statement in Export, so the previous
			// statement's parameters must be cleared first.
			command.Parameters.Clear();
			command.CommandText = commandText;
			foreach(string value in values)
			{
				System.Data.Common.DbParameter parameter = command.CreateParameter();
				parameter.DbType = DbType.String;
				// Each value is cut to 255 characters and bound as a string, one parameter per ?
				// in order. The row count from ExecuteNonQuery is returned.
				parameter.Value = SQLStringVar(value);
				command.Parameters.Add(parameter);
			}
			return command.ExecuteNonQuery();
		}
		/***************************************************************************************/
		/***************************************************************************************/
		
		private void SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
		}


		protected void ServiceDataGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Without a query id in session, the page index is not changed and the grid is not
			// rebound.
			if(Session["CurrentQueryID"]!=null)
			{
				int qid=0;
				qid=GetQueryID();
				
				// The grid is rebound from the file for the new page and ticked again, so choices
				// on other pages are not kept.
				ServiceDataGrid.CurrentPageIndex=e.NewPageIndex;
				
				BindGridServices(qid);
				CheckAllServices();

						
			}


		}





		protected void NFRButton_Click(object sender, System.EventArgs e)
		{
			// Opens NFR.aspx in a popup over the current page.
			Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('NFR.aspx','big','width=670,height=385,resizable=yes','true');</script>");
		}

		protected void Req_Click(object sender, System.EventArgs e)
		{
			// Opens ReqAnalysis.aspx in a larger, scrollable popup.
			Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ReqAnalysis.aspx','big','width=670,height=500,left=80,top=80,resizable=yes, scrollbars=1','true');</script>");
		}

		protected void ServiceDataGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Redirect at the end runs in every case, including when validation fails or an exception
		/// was caught.
		/// </summary>
		protected void Save2_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{

				try
				{
					if(Session["CurrentQueryID"]!=null)
					{

						int qid=GetQueryID();

					
						/*Open the xml file where we are tring to delete the nodes that we are not interested in*/
						XmlDocument xmlDoc=new XmlDocument();

						// Reads the unrefined file for the query; the refined result goes to a
						// separate file, leaving this one unchanged.
						XmlTextReader xmlTD=new XmlTextReader(SettingsTool.GetSetting("XmlFilePath")+"MatchedServices\\Basic\\Basic_MatchedServices_"+qid+".xml");
						xmlTD.XmlResolver = null;
						xmlDoc.Load(xmlTD); 

						/*For all the services that we don't want, delete them by getting their node*/
						ArrayList disSelectedServices=new ArrayList();
						// The keys are compared with the text of each MatchedService's first
						// child, so the grid's data key must equal that text.
						disSelectedServices=StoreDisSelectedServices();

					
						// Selects the root element; the inner loop walks its children, which are
						// the MatchedService nodes.
						XmlNodeList root = xmlDoc.SelectNodes("/MatchedServices");
			

						foreach(XmlNode topNode in root)
						{
							if(topNode!=null)
							{
							
								for(int i=0;i<disSelectedServices.Count;i++)
								{
									foreach(XmlNode serviceNode in topNode)
									{

										if(serviceNode!=null)
										{
											//have to use firstchild because we have two children for service node
											if(serviceNode.FirstChild.InnerText==disSelectedServices[i].ToString())
											{
								
												topNode.RemoveChild(serviceNode);
											}
										}
									}
								}
								// Writes MatchedServices\Refined\RefinedServices_<qid>.xml,
								// replacing any earlier file; a null encoding means UTF-8 with no
								// encoding attribute in the declaration.
								XmlTextWriter writer=new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath")+"MatchedServices\\Refined\\RefinedServices_"+qid+".xml", null);
								writer.Formatting = Formatting.Indented;
								writer.Indentation = 4;
						
								xmlDoc.Save(writer);
								writer.Flush();
								writer.Close();
							
							}
						}

						xmlTD.Close();
					}
				}

				catch(Exception exc)
				{
					System.Diagnostics.Trace.TraceError(exc.ToString());
					Response.Write("An error occurred.");
				}
			}
						
			Response.Redirect("RefinedServices.aspx");
		}




		protected void Query_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clears the detail-view origin mark set by the Select command before returning to the
			// start form.
			if(Session["src"]!=null)
				Session.Remove("src");

			Response.Redirect("RequestStartForm.aspx");
		}

		protected void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Ends the session, clears the forms sign-in ticket and the role cookie, then goes to
			// the login page one folder up.
			Session.Abandon();
			System.Web.Security.FormsAuthentication.SignOut();
			System.Web.Security.Roles.DeleteCookie();
			Response.Redirect("../login.aspx");
		}
	}
}

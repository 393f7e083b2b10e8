/*
 * Page listing the services from a stored query result that match one requirement. On the first
 * request it reads the requirement ID from Session "ReqID" and the query ID from "CurrentQueryID".
 * It loads the detailed XML result and keeps the IDs of MatchedService nodes that reference the
 * requirement. It then loads the basic XML result and copies ServiceId, name, short description
 * and match value of the kept services into a table bound to DataGrid1. Both loads reuse the
 * xmlDoc field, so filtering must finish before the basic file is loaded over the detailed one.
 */
namespace TelveVex
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Collections;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml;

	/// <summary>
	///		Summary description for filterServices.
	/// </summary>
	public class filterServices : System.Web.UI.Page
	{

		#region " Global Variables and Objects "
		/// <summary>
		/// Shared by GetXmlDoc and GetBasicXmlDoc. Each loads into this object and returns it,
		/// replacing the previous content.
		/// </summary>
		System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label ReqID;
		protected System.Web.UI.WebControls.Label NumServices;
		protected System.Web.UI.WebControls.Label label1;
		protected skmDataGrid.PrettyDataGrid DataGrid1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Save2;
		ClassComponents.Requirement req = new ClassComponents.Requirement();
		DBSelect_.DBSelect dbs = new DBSelect_.DBSelect();
		DBInsert_.DBInsert dbi = new DBInsert_.DBInsert();
		DBUpdate_.DBUpdate dbu = new DBUpdate_.DBUpdate();
		/// <summary>
		/// Set in Page_Load before PutArrayInDT is called, which branches on it.
		/// </summary>
		int finalServiceCount = 0;
		#endregion
		
		#region " Page_Load "
		protected void Page_Load(object sender, System.EventArgs e)
		{
			
			try
			{
				if(!this.Page.IsPostBack)
				{
					int reqID=0, qID=0;
					// Without a session value the ID stays 0 and requirement 0 is looked up.
					if(Session["ReqID"] != null)
						reqID = Convert.ToInt32(Session["ReqID"]);
					req = dbs.GetRequirement(reqID);
					// Label shows type and number joined, for example RType "FR" and TypeID 12
					// give "FR12".
					ReqID.Text = req.RType.ToString()+req.TypeID.ToString();

					if(Session["CurrentQueryID"] != null)
						qID = Convert.ToInt32(Session["CurrentQueryID"]);
					xmlDoc = GetXmlDoc(qID);
					XmlNodeList servicesFromResult = GetServicesFromResult(xmlDoc);

				
					string service;
					ArrayList services = new ArrayList();
				
					services = FilterServices(servicesFromResult, reqID);

					XmlDocument xmlDocBasic = new XmlDocument();			 
					xmlDocBasic = GetBasicXmlDoc(qID);
					XmlNodeList servicesFromBasicResult = GetServicesFromResult(xmlDocBasic);
				
					service = services.Count.ToString();
					// Sized for every basic service, but only the first jj rows are filled.
					// Example: 10 basic services, 3 kept, so rows 0–2 hold data and rows 3–9 stay
					// null for PutArrayInDT to skip.
					string[,] arrayDT = new string[servicesFromBasicResult.Count,4];
					string fileToOpen ="";
					int jj=0;
					foreach (XmlNode service1 in servicesFromBasicResult)
					{
						string s;
						s = "";
						// In the basic file ServiceId is a child element, trimmed here.
						// FilterServices reads the ServiceId attribute instead, and Contains needs
						// the two strings to match exactly.
						s = service1.SelectSingleNode("ServiceId").InnerText.ToString().Trim();
											
						if (services.Contains(s.ToString()))
						{
							arrayDT[jj,0] = s;
							arrayDT[jj,1] = service1.SelectSingleNode("ServiceName").InnerText.ToString();
							arrayDT[jj,2] = service1.SelectSingleNode("ShortServiceDescription").InnerText.ToString();
							arrayDT[jj,3] = service1.SelectSingleNode("OverallMatchValue").InnerText.ToString();
							jj++;
						}	
					}
				
					finalServiceCount = jj;
					NumServices.Text = finalServiceCount.ToString();

					DataTable dt = PutArrayInDT(arrayDT,4);

					DataGrid1.Columns[0].Visible=false;
					DataGrid1.DataSource = dt;
					DataGrid1.DataBind();
					

				}
			}
			catch(Exception ex)
			{
				// Any failure, such as a missing XML file or node, is traced and a general message
				// is written into the page instead of propagating.
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred while loading the services.");
			}
		}
		#endregion

		#region " GetXmlDoc "
		private XmlDocument GetXmlDoc(int qid)
		{
			//load detailed query result
			xmlDoc.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath")+"MatchedServices\\Detailed\\MatchedServices_"+qid+".xml");
			return xmlDoc;
		}
		#endregion

		#region " GetBasicXmlDoc "
		private XmlDocument GetBasicXmlDoc(int qid)
		{
			//load basic query result
			xmlDoc.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath")+"MatchedServices\\Basic\\Basic_MatchedServices_"+qid+".xml");
			return xmlDoc;
		}
		#endregion
		
		#region " GetServicesFromResult "
		private XmlNodeList GetServicesFromResult(XmlDocument xmlDoc)
		{
			//get all matched services from query result
			XmlNodeList servicesNode = xmlDoc.GetElementsByTagName("MatchedService");
			return servicesNode;
		}
		#endregion

		#region " FilterServices "
		private ArrayList FilterServices(XmlNodeList services, int reqID)
		{
			string facetReqID = "";
			string service;
			
			req = dbs.GetRequirement(reqID);

			string reqType = req.RType;
			ArrayList selectedServices = new ArrayList();
		
			foreach (XmlNode serv in services)
			{
				XmlNodeList reqNodes;
				// "FR" requirements are matched on FunctReq/@FunctReqId; any other type uses
				// NonFunctReq/@NonFunctReqId. The ID is inserted as a number, e.g. reqID 5 gives
				// [@NonFunctReqId=5].
				if (reqType == "FR")
				{
					reqNodes = serv.SelectNodes("Facet/FacetSpecificationData/Description/ShortServiceDescription/FunctReq[@FunctReqId="+reqID+"]");
				}
				else
				{
					reqNodes = serv.SelectNodes("Facet/FacetSpecificationData/Description/ShortServiceDescription/NonFunctReq[@NonFunctReqId="+reqID+"]");			
				}
				if (reqNodes.Count >0)
				{
					service ="";
					// A matched service without a ServiceId attribute makes GetNamedItem return
					// null. The resulting exception reaches Page_Load's catch.
					service = serv.Attributes.GetNamedItem("ServiceId").Value.ToString();
					selectedServices.Add(service);
				}
			}
			return (selectedServices);
		}
		#endregion

		#region " PutArrayInDT "

		private DataTable PutArrayInDT(string[,] arr, int numofdimensions)
		{

			DataTable data = new DataTable();
			if(finalServiceCount != 0)
			{
				data.Columns.Add(new DataColumn("ServiceId", typeof(string)));
				data.Columns.Add(new DataColumn("ServiceName", typeof(string)));
				data.Columns.Add(new DataColumn("ShortServiceDescription", typeof(string)));
				data.Columns.Add(new DataColumn("OverallMatchValue", typeof(string)));

				// Row count is total cells divided by columns: a 10×4 array has Length 40, and 40
				// / 4 gives 10 rows. Null rows are skipped.
				for (int i = 0; i < arr.Length/numofdimensions; i++)
				{
					if(arr[i,0] != null)
					{
						DataRow row = data.NewRow();
						row["ServiceId"]  = arr[i,0].ToString();
						row["ServiceName"] = arr[i,1].ToString();
						row["ShortServiceDescription"] = arr[i,2].ToString();
						row["OverallMatchValue"] = arr[i,3].ToString();
						data.Rows.Add(row);
					}
				}
			}

			else
			{
				// With no matches the table has no columns. The grid is reconfigured to show only
				// the message header and is bound here, then bound again by Page_Load.
				DataGrid1.Columns[0].Visible = false;
				DataGrid1.Columns[2].Visible = false;
				DataGrid1.Columns[3].Visible = false;
				DataGrid1.RowSelectionEnabled = false;
				DataGrid1.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
				DataGrid1.Columns[1].HeaderText = "No services matched to this requirement.";
				DataGrid1.DataSource = data;
				DataGrid1.DataBind();
			}
			
			return data;
		}

		#endregion	
		protected void Save2_Click(object sender, System.EventArgs e)
		{
			// Only redirects; nothing on this page is written to the database.
			Response.Redirect("ReqAnalysis.aspx");
		}
	}
}

/*
 * Page that narrows a service request's requirements to those a matched service covers. On first
 * load, when Session["CurrentServiceID"] is set, it loads the detailed matched-services XML for
 * Session["CurrentQueryID"] and gathers the functional and non-functional requirement ids listed
 * for that service. It then fetches all requirements for Session["CurrentServiceRequestID"]
 * through DBSelect, drops the rows whose id is not in the gathered list and stores the result in
 * Session["ReqDS"]. getReqDataFromDB and formOutputString fill the reqArray and outputString
 * fields.
 */
namespace TelveVex
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Xml;
    using ClassComponents;
    using System.Collections;

    public class ViewRequirementsMatching : System.Web.UI.Page
    {
        private Requirement[] reqArray;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label numservices;
        protected ReqDataGrid AllReqDataGrid1;
        protected System.Web.UI.WebControls.ImageButton submit;
        protected System.Web.UI.WebControls.Label SavedOK;
        protected System.Web.UI.WebControls.Label SavedFailed;
        private XmlDocument xmlDoc = new XmlDocument();
        private String outputString = "";

        /// <summary>
        /// Nothing is loaded unless a current service is set. The request and query ids are read
        /// with Convert.ToInt32.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                if (!Page.IsPostBack)
                {
                    if (Session["CurrentServiceID"] != null)
                    {   
                        // Convert.ToInt32 gives 0 for a missing session value, so an absent
                        // request or query id uses id 0 instead of failing here.
                        int reqID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
                        int qid = 0;
                        qid = Convert.ToInt32(Session["CurrentQueryID"]);
                        xmlDoc = GetXmlDoc(qid);

                        ArrayList matchedReqs = new ArrayList();
                        matchedReqs = getRequirements(xmlDoc);

                        DBSelect_.DBSelect selector = new DBSelect_.DBSelect();
                        DataSet ds = selector.GetSelectedRequirementsForServiceRequestDS(reqID);

                        // This counts the distinct ids found in the XML, not the rows left after
                        // filtering.
                        numservices.Text = matchedReqs.Count.ToString() + " ";

                        ds = removeRequirements(ds, matchedReqs);

                        Session["ReqDS"] = ds;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred while loading the requirements.");
            }
        }

        // Collects the ids of the requirements matched to the current service
 
        private ArrayList getRequirements(XmlDocument xmlDoc)
        {
            ArrayList reqIDs = new ArrayList();

            XmlNode root = xmlDoc.DocumentElement;

            long currentService = Convert.ToInt64(Session["CurrentServiceID"]);
            // The service id is placed in the XPath unquoted, so the attribute is compared as a
            // number: service 42 gives /MatchedServices/MatchedService[@ServiceId=42]. If no
            // service matches, serviceNode is null, the next call throws, and Page_Load's catch
            // handles it.
            XmlNode serviceNode = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService" + "[@ServiceId=" + currentService + "]");

            XmlNodeList nodeList = serviceNode.SelectNodes("Facet/FacetSpecificationData/Description/ShortServiceDescription/FunctReq");

            foreach (XmlNode node in nodeList)
            {
               string reqID = "";
               // Ids are kept as strings because removeRequirements compares them with
               // RequirementID.ToString(); a node lacking the attribute makes GetNamedItem return
               // null, and the line throws.
               reqID = node.Attributes.GetNamedItem("FunctReqId").Value.ToString();

               // Functional and non-functional ids share one list, so an id that appears under
               // both is kept once.
               if (!reqIDs.Contains(reqID))
                {
                    reqIDs.Add(reqID);
                }
            }

            nodeList = serviceNode.SelectNodes("Facet/FacetSpecificationData/Description/ShortServiceDescription/NonFunctReq");

            foreach (XmlNode node in nodeList)
            {
               string reqID = "";
               reqID = node.Attributes.GetNamedItem("NonFunctReqId").Value.ToString();
                
               if (!reqIDs.Contains(reqID))
               {
                    reqIDs.Add(reqID);
                }
            }
            return reqIDs;
        }

        /// <summary>
        /// Fills the reqArray field in list order, with one GetRequirement call per id. reqArray
        /// must already hold at least reqIDs.Count slots, or the assignment throws.
        /// </summary>
        private void getReqDataFromDB(ArrayList reqIDs, Array container)
        {
            DBSelect_.DBSelect selector = new DBSelect_.DBSelect();
            int index = 0;

            foreach (string reqID in reqIDs)
            {
                int id = 0;
                id = Convert.ToInt32(reqID);

                Requirement req = selector.GetRequirement(id);
                reqArray[index] = req;

                index++;
            }
        }

        /// <summary>
        /// loop through and remove requirements that are not in list of those matched
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="reqList"></param>
        private DataSet removeRequirements(DataSet ds, ArrayList reqList)
        {
            DataRowCollection rows = ds.Tables[0].Rows;

            // For rows loaded unchanged, Delete only marks them, so the foreach is not disturbed;
            // AcceptChanges afterwards removes the marked rows.
            foreach (DataRow row in rows)
            {  
                string req = "";
                req = row["RequirementID"].ToString();

                if (!reqList.Contains(req))
                {
                    row.Delete();
                }
            }
            ds.AcceptChanges();

            return ds;
        }

        /// <summary>
        /// builds up an output string containing text describing all matched requirements
        /// </summary>
        /// <param name="array"></param>
        private void formOutputString(Array array)
        {
            // An empty array yields a fixed message. Otherwise each requirement appends RType,
            // TypeID, ": ", Description and <BR> to whatever outputString already holds; for
            // example, type F, id 3 and description Login give F3: Login<BR>.
            if (array.Length == 0)
            {
                outputString = "No requirements matched to this service.";
            }
            else
            {
                foreach (Requirement temp in array)
                {
                    outputString = outputString + temp.RType + temp.TypeID + ": " + temp.Description.ToString() + "<BR>";
                }
            }
        }

        private System.Xml.XmlDocument GetXmlDoc(int qid)
        {
            // Loads into the page's xmlDoc field and returns that same instance; the path is
            // XmlFilePath plus MatchedServices\Detailed\MatchedServices_ and the query id with
            // .xml.
            xmlDoc.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed\\MatchedServices_" + qid + ".xml");

            return xmlDoc;
        }
    }
}

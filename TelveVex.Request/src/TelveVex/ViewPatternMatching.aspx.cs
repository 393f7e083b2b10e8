/*
 * Shows which services and solution actions matched the pattern held in session, then saves a
 * revised service request built from the services the user leaves checked. On the first request,
 * Page_Load reads the query and pattern ids from session, binds both grids from per-query XML
 * files and checks every row. When Save2 is clicked, the lookup helpers reload the detailed
 * matched-patterns XML into the shared xmlDoc field and query it with the checked service ids.
 * Their results are merged with the stored request read through ReadServiceRequest, and
 * WriteRevisedServiceRequest writes the outcome. Session["ServiceRequestType"] decides whether the
 * use-case path or the action path does the writing.
 */
using ClassComponents;
using System;
using System.Collections;
using System.Data.Odbc;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using XMLProc;

namespace TelveVex
{
    /// <summary>
    /// Summary description for ViewPatternMatching.
    /// </summary>
    public class ViewPatternMatching : System.Web.UI.Page
    {
        #region Defined Controls
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label QueryID;
        protected System.Web.UI.WebControls.Label PatternID;
        protected System.Web.UI.WebControls.Label PatternName;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Button BackToOriPattern;
        protected System.Web.UI.WebControls.Label Label2;
        protected skmDataGrid.PrettyDataGrid ActionDataGrid;
        protected System.Web.UI.WebControls.Label ServiceClass;
        protected skmDataGrid.PrettyDataGrid ServiceDataGrid;
        protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
        protected System.Web.UI.WebControls.ImageButton Save2;
        protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
        /// <summary>
        /// Filled by StoreAllSelectedReqs as a flat list of pairs, RequirementID then Description,
        /// one pair per "FR" row. Two such rows give four entries.
        /// </summary>
        protected ArrayList functionalReqTypes = new ArrayList();
        /// <summary>
        /// Filled by StoreAllSelectedReqs as flat triples of RequirementID, RType and Description,
        /// one triple for each row whose RType is not "FR".
        /// </summary>
        protected ArrayList nonFunctionalReqTypes = new ArrayList();
        protected ArrayList selectedActions = new System.Collections.ArrayList();
        protected System.Collections.SortedList selectedActionsTemp = new System.Collections.SortedList();
        /// <summary>
        /// GetXmlDoc loads each file into this same instance and returns it, so every lookup helper
        /// that reassigns it works on the latest file loaded.
        /// </summary>
        private System.Xml.XmlDocument xmlDoc = new XmlDocument();
        #endregion

        #region page_load
        /// <summary>
        /// Binds only on the first request. On a postback the grids are not rebound, so checkboxes
        /// the user cleared keep their state until Save2_Click reads them.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                if (! this.Page.IsPostBack)
                {
                    // Without a query id nothing is bound. With a query id but no pattern id or
                    // name, only the QueryID label is filled.
                    if (Session["CurrentQueryID"] != null)
                    {
                        //get current querid
                        int currentqueryid = 0;
                        // Non-numeric session text makes Convert.ToInt32 throw, and the catch
                        // below handles it.
                        currentqueryid = Convert.ToInt32(Session["CurrentQueryID"]);
                        QueryID.Text = currentqueryid.ToString();
                        if (Session["CurrentPatternID"] !=null && Session["CurrentPatternName"]!=null)
                        {
                            PatternID.Text = Session["CurrentPatternID"].ToString();
                            PatternName.Text = Session["CurrentPatternName"].ToString();

                            string currentpatternID ="";
                            currentpatternID = Session["CurrentPatternID"].ToString();
                            // Each grid is bound before its Check call because CheckAllServices
                            // and CheckAllActions walk the Items that DataBind creates. Called
                            // earlier, they would find no rows.
                            BindGridServices(currentqueryid, currentpatternID);
                            CheckAllServices();
                            BindGridActions(currentqueryid, currentpatternID);
                            CheckAllActions();
                        }
                    }
                }
            }
            catch ( Exception ex)
            {
                // The full exception goes to the trace, and the page shows only a generic message.
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred while loading the pattern.");
            }
        }
        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches the Save2 handler during Init, before postback events are
        /// raised, so the click reaches Save2_Click.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Save2.Click += new System.Web.UI.ImageClickEventHandler(this.Save2_Click);

        }
        #endregion

        #region get functions
        /// <summary>
        /// Convert.ToInt32 returns 0 for a missing session value, so file names then end in
        /// "_0.xml".
        /// </summary>
        private int GetQueryID()
        {
            int qid = Convert.ToInt32(Session["CurrentQueryID"]);
           return qid;
        }

        /// <summary>
        /// Builds the path by plain concatenation, so the XmlFilePath setting must end with a
        /// separator. For qid 7 the path is the setting followed by
        /// MatchedPatterns\Detailed\MatchedPatterns_7.xml. Load throws when the file is missing.
        /// </summary>
        private System.Xml.XmlDocument GetXmlDoc(int qid)
        {
            //Load detailed matched patterns
            xmlDoc.Load(SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Detailed\\MatchedPatterns_" + qid + ".xml");
            return xmlDoc;
        }
        #endregion

        #region Call services
        //1. Used to check all services in the grid (basic view)
        private void CheckAllServices()
        {
            // Sets the "selectService" box in every row that has one, so every matched service
            // starts out selected. Rows without the control are skipped.
            DataGridItemCollection mycol = this.ServiceDataGrid.Items;
        
            for (int i = 0; i < mycol.Count ; i++)
            {

                // check the box
                CheckBox control = (mycol[i].FindControl("selectService")) as CheckBox;
                if (control != null)
                    if (!control.Checked)
                        control.Checked = true;

            }

        }

        /// <summary>
        /// Does the same for the "selectActions" box in each row of the action grid.
        /// </summary>
        private void CheckAllActions()
        {
            DataGridItemCollection mycol = this.ActionDataGrid.Items;

            for (int i = 0; i < mycol.Count; i++)
            {

                // check the box
                CheckBox control = (mycol[i].FindControl("selectActions")) as CheckBox;
                if (control != null)
                    if (!control.Checked)
                        control.Checked = true;

            }

        }


        /// <summary>
        /// Each ShortServiceDescription node under the pattern's ServiceClass becomes one grid row.
        /// A pattern with no match gives an empty node list and an empty grid.
        /// </summary>
        private void BindGridServices(int qid, string patID)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Basic\\Basic_MatchedPatternServices_" + qid + ".xml");

            // patID is put into the XPath unquoted, so it must be numeric text. Otherwise
            // SelectNodes throws, and Page_Load traces the exception.
            XmlNodeList nodeList = doc.SelectNodes("ServiceClasses/ServiceClass[@PatternId=" + patID +"]/MatchedService/ShortServiceDescription");
            ServiceDataGrid.DataSource = nodeList;
            ServiceDataGrid.DataBind();

        }

        /// <summary>
        /// patID goes into this XPath unquoted too, so it carries the same numeric requirement as
        /// in BindGridServices.
        /// </summary>
        private void BindGridActions(int qid, string patID)
        {
            XmlDocument doc = new XmlDocument();
             doc.Load(SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Basic\\Basic_MatchedPatternActions_" + qid + ".xml");

            XmlNodeList nodeList = doc.SelectNodes("SolutionActions/SolutionAction[@PatternId=" + patID + "]/Action/Description");
            ActionDataGrid.DataSource = nodeList;
            ActionDataGrid.DataBind();



        }

        #endregion

        #region 
        /// <summary>
        /// Collects the text of each PatternId in the refined file in document order and keeps
        /// duplicates. Load throws when that file is missing, and the exception aborts the caller.
        /// </summary>
        private ArrayList GetAllPatterns(int qid)
        {
            ArrayList arrPatterns = new ArrayList();

            XmlDocument docX = new XmlDocument();
            //Load refined matched patterns
            docX.Load(SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Refined\\RefinedPatterns_" + qid + ".xml");

            string patterns;
            foreach (XmlNode node in docX.SelectNodes("/MatchedPatterns/MatchedPattern/PatternId"))
            {
                if (node != null)
                {
                    patterns = node.InnerText;
                    arrPatterns.Add(patterns);

                }
            }

            return arrPatterns;

        }

        /// <summary>
        /// Returns the SerID label text of each checked row in grid order. Each lookup helper below
        /// calls this again, so they all see the same selection.
        /// </summary>
        private ArrayList StoreSelectedServices()
        {
            ArrayList services = new ArrayList();


            foreach (DataGridItem dgi in this.ServiceDataGrid.Items)
            {


                #region

                // Skips header, footer and pager rows, which carry no checkbox.
                if (!(dgi.ItemType == ListItemType.Header) & !(dgi.ItemType == ListItemType.Footer) & !(dgi.ItemType == ListItemType.Pager))
                {
                    // The box is searched for in cell 3 only. If it is missing there, the cast
                    // result is null and reading Checked throws.
                    bool boolCheck = ((CheckBox)dgi.Cells[3].FindControl("selectService")).Checked;
                    if (boolCheck == true)
                    {
                        string serviceOperation = "";
                        // The direct cast means a row without a "SerID" Label throws here.
                        serviceOperation = ((Label)dgi.FindControl("SerID")).Text.ToString();
                        services.Add(serviceOperation);
                    }
                }
                #endregion
            }
            return services;
        }


        /// <summary>
        /// Returns an empty string when no pattern id is in session or no service is checked.
        /// </summary>
        private string ServiceGoal(int qid)
        {
            xmlDoc = GetXmlDoc(qid);
            ArrayList patterns = GetAllPatterns(qid);


            ArrayList servicenames = new ArrayList();
            servicenames = StoreSelectedServices();

            string serviceDescription = "";
            if (Session["CurrentPatternID"] != null)
            {
                // Converting to int puts plain numeric text into the XPath.
                int patternID = Convert.ToInt32(Session["CurrentPatternID"]);
                XmlNodeList nodeList = xmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern[@PatternId=" + patternID + "]/Facet/FacetSpecificationData/Description/Service");
                // Works service by service in selection order, and for each one scans every
                // Service node of the pattern. The first child text of each match is appended with
                // no separator. With ids "3" then "5" and first children "Pay bill" and "Send
                // receipt", the result is "Pay billSend receipt".
                for (int i = 0; i < servicenames.Count; i++)
                {
                    foreach (XmlNode subnode in nodeList)
                    {
                        if (subnode != null)
                        {
                            // A Service node without a ServiceId attribute makes this line throw.
                            if (subnode.Attributes["ServiceId"].Value == servicenames[i].ToString())
                                serviceDescription += subnode.FirstChild.InnerText.ToString();

                        }
                    }
                }
            }
            return serviceDescription;
        }

        /// <summary>
        /// For each checked id, the XPath selects that service's ShortServiceDescription nodes
        /// directly and appends each text followed by a space. So a non-empty result ends in a
        /// space, for example "Online payment. " for one match.
        /// </summary>
        private string ShortServiceDescription(int qid)
        {
            xmlDoc = GetXmlDoc(qid);
            ArrayList patterns = GetAllPatterns(qid);

            ArrayList servicenames = new ArrayList();
            servicenames = StoreSelectedServices();

            string STdescription = "";
            if (Session["CurrentPatternID"] != null)
            {
                int patternID = Convert.ToInt32(Session["CurrentPatternID"]);
                for (int i = 0; i < servicenames.Count; i++)
                {
                    string serviceName = servicenames[i].ToString();
                    // serviceName goes into the XPath unquoted, just as patID does in the grid
                    // bindings.
                    XmlNodeList nodeList = xmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern[@PatternId=" + patternID + "]/Facet/FacetSpecificationData/Description/Service[@ServiceId=" + serviceName + "]/ShortServiceDescription");

                    foreach (XmlNode subnode in nodeList)
                    {
                        if (subnode != null)
                        {
                            STdescription = STdescription + subnode.InnerText.ToString() + " ";

                        }
                    }
                }
            }
            return STdescription;
        }

        /// <summary>
        /// Returns one entry per Consumer node of each checked service, each with "." appended, so
        /// "Clerk" becomes "Clerk.". A consumer shared by two services appears twice.
        /// </summary>
        private ArrayList ServiceConsumers(int qid)
        {
            xmlDoc = GetXmlDoc(qid);
            ArrayList patterns = GetAllPatterns(qid);
            ArrayList servicenames = new ArrayList();
            servicenames = StoreSelectedServices();
            ArrayList consumers = new ArrayList();

            if (Session["CurrentPatternID"] != null)
            {
                int patternID = Convert.ToInt32(Session["CurrentPatternID"]);
                for (int i = 0; i < servicenames.Count; i++)
                {
                    string serviceName = servicenames[i].ToString();
                    XmlNodeList nodeList = xmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern[@PatternId=" + patternID + "]/Facet/FacetSpecificationData/Description/Service[@ServiceId=" + serviceName + "]/ServiceConsumers/Consumer");
                    foreach (XmlNode subnode in nodeList)
                    {
                        if (subnode != null)
                        {
                            consumers.Add(subnode.InnerText.ToString() + ".");
                        }
                    }
                }
            }
            return consumers;
        }

        /// <summary>
        /// Gathers the ServiceRationale text of each checked service, each followed by a space, in
        /// selection order.
        /// </summary>
        private string ServiceRationale(int qid)
        {
            xmlDoc = GetXmlDoc(qid);
            ArrayList patterns = GetAllPatterns(qid);
            ArrayList servicenames = new ArrayList();
            servicenames = StoreSelectedServices();

            string serviceRationale = "";
            if (Session["CurrentPatternID"] != null)
            {
                int patternID = Convert.ToInt32(Session["CurrentPatternID"]);
                for (int i = 0; i < servicenames.Count; i++)
                {
                    string serviceName = servicenames[i].ToString();
                    XmlNodeList nodeList = xmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern[@PatternId=" + patternID + "]/Facet/FacetSpecificationData/Description/Service[@ServiceId=" + serviceName + "]/ServiceRationale");
                    foreach (XmlNode subnode in nodeList)
                    {
                        if (subnode != null)
                        {
                            serviceRationale = serviceRationale + subnode.InnerText.ToString() + " ";

                        }
                    }
                }
            }
            return serviceRationale;
        }

        /// <summary>
        /// Returns each Operation under the checked services' LongServiceDescription with "."
        /// appended. GetRevisedActionCompList passes this list to ReadServiceRequest.
        /// </summary>
        private ArrayList ServiceOperations(int qid)
        {
            xmlDoc = GetXmlDoc(qid);

            ArrayList patterns = GetAllPatterns(qid);

            ArrayList servicenames = new ArrayList();
            servicenames = StoreSelectedServices();

            ArrayList operations = new ArrayList();
            if (Session["CurrentPatternID"] != null)
            {
                int patternID = Convert.ToInt32(Session["CurrentPatternID"]);
                for (int i = 0; i < servicenames.Count; i++)
                {
                    string serviceName = servicenames[i].ToString();
                    XmlNodeList nodeList = xmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern[@PatternId=" + patternID + "]/Facet/FacetSpecificationData/Description/Service[@ServiceId=" + serviceName + "]/LongServiceDescription/ServiceOperations/Operation");
                    foreach (XmlNode subnode in nodeList)
                    {
                        if (subnode != null)
                        {
                            operations.Add(subnode.InnerText.ToString() + ".");
                        }
                    }
                }
            }
            return operations;
        }

        /// <summary>
        /// Returns an empty string when the session key is absent. Then neither save path matches,
        /// and nothing is written.
        /// </summary>
        private string DetermineComponentType()
        {
            string componentType = string.Empty;
            if (Session["ServiceRequestType"] != null)
                componentType = Session["ServiceRequestType"].ToString();
            return componentType;
        }

        /// <summary>
        /// Reads the requirement rows before the type check, so the database is queried whatever
        /// the component type is.
        /// </summary>
        private void SaveRevisedServiceRequestToXml(int serviceRequestID, string fileRef)
        {
            RevisedUseCaseComp revisedUseCaseComp = new RevisedUseCaseComp();
            string componentType = DetermineComponentType();
            
            // The requirement lists are fields of the page, and a new page instance serves each
            // request, so they start empty here.
            StoreAllSelectedReqs();
            
            // The radio value "Generating New Service Request" selects the replacing variant. Any
            // other selected value merges the new text into the old. With no item selected,
            // SelectedItem is null and the call throws, and Save2_Click handles the exception.
            if (componentType == "UseCaseComp")
            {
                //In somecase when the user select to replace the old the service request, the program will get just the mathced service descriptions.
                if (RadioButtonList1.SelectedItem.Value == "Generating New Service Request")
                    revisedUseCaseComp = this.StoreRevisedUseCaseAttributes_replacing();
                else
                    revisedUseCaseComp = this.StoreRevisedUseCaseAttributes();

                // The writer receives the merged use case together with the requirement lists
                // gathered above.
                WriteRevisedServiceRequest writeRevisedServiceRequest = new WriteRevisedServiceRequest(fileRef, revisedUseCaseComp, componentType);
                writeRevisedServiceRequest.WriteRevisedUseCaseCompToXml(serviceRequestID, functionalReqTypes, nonFunctionalReqTypes);
            }
        }


        /// <summary>
        /// Merges the stored use case with the text found for the checked services. Each field
        /// keeps the stored text and appends the matched text when both exist. It keeps the stored
        /// text alone when nothing matched, and becomes "empty" when the stored field is empty,
        /// even if a match was found. Each lookup call reloads the XML and rereads the grid.
        /// </summary>
        private RevisedUseCaseComp StoreRevisedUseCaseAttributes()
        {
            int currentQueryID = GetQueryID();
            RevisedUseCaseComp revisedUseCaseComp = new RevisedUseCaseComp();
            int currentSRID = 0;
            if (Session["CurrentServiceRequestID"] != null)
                currentSRID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
            UseCaseComp useCase = new UseCaseComp();
            // Reads the stored request file for the session's request id. A missing id gives 0 and
            // the file name "ServiceRequest_0.xml".
            useCase = GetServiceRequestFromXml("ServiceRequest_" + currentSRID.ToString() + ".xml");


            //2. Consumers and Actors
            ArrayList consumers = new ArrayList();
            consumers = ServiceConsumers(currentQueryID);

            // With stored name "Pay bills" and goal "Pay online", the name becomes "Pay bills. Pay
            // online". With no goal it becomes "Pay bills. ".
            if (!ServiceGoal(currentQueryID).Equals(string.Empty) && !useCase.UseCaseName.Equals(string.Empty))
                revisedUseCaseComp.UseCaseName = useCase.UseCaseName + ". " + ServiceGoal(currentQueryID);
            else if (ServiceGoal(currentQueryID).Equals(string.Empty) && !useCase.UseCaseName.Equals(string.Empty))
                revisedUseCaseComp.UseCaseName = useCase.UseCaseName + ". ";
            else
                revisedUseCaseComp.UseCaseName = "empty";

            if (consumers.Count != 0 && !useCase.Actors.Equals(string.Empty))
            {
                for (int i = 0; i < consumers.Count; i++)
                {
                    // A consumer is skipped when it is one of the stored actors, one "Name." a
                    // line. With Actors "Clerk." and consumers "Clerk." and "Bank.", the result is
                    // "Clerk.Bank.".
                    if (Array.IndexOf(useCase.Actors.Split('\r', '\n'), consumers[i].ToString()) < 0)
                        revisedUseCaseComp.Actors += consumers[i].ToString();
                }
                // The consumers not already listed are appended after the stored actors text.
                revisedUseCaseComp.Actors = useCase.Actors + revisedUseCaseComp.Actors;
            }
            
            else if (consumers.Count == 0 && !useCase.Actors.Equals(string.Empty))
            {
                for (int i = 0; i < consumers.Count; i++)
                {
                    if (consumers[i].ToString() != useCase.Actors)
                        revisedUseCaseComp.Actors += consumers[i].ToString();
                }
                revisedUseCaseComp.Actors = useCase.Actors ;
            }
           
            else
                revisedUseCaseComp.Actors = "empty";

            // No separator is added before the matched text. "Customer pays." plus "Online payment
            // " gives "Customer pays.Online payment ".
            if (!ShortServiceDescription(currentQueryID).Equals(string.Empty) && !useCase.Precis.Equals(string.Empty))
                revisedUseCaseComp.Precis = useCase.Precis + ShortServiceDescription(currentQueryID);
            else if (ShortServiceDescription(currentQueryID).Equals(string.Empty) && !useCase.Precis.Equals(string.Empty))
                revisedUseCaseComp.Precis = useCase.Precis;
            else
                revisedUseCaseComp.Precis = "empty";


            // The rationale text is appended straight after the stored problem statement in the
            // same way.
            if (!ServiceRationale(currentQueryID).Equals(string.Empty) && !useCase.ProblemStmt.Equals(string.Empty))
                revisedUseCaseComp.ProblemStmt = useCase.ProblemStmt + ServiceRationale(currentQueryID);
            else if (ServiceRationale(currentQueryID).Equals(string.Empty) && !useCase.ProblemStmt.Equals(string.Empty))
                revisedUseCaseComp.ProblemStmt = useCase.ProblemStmt;
            else
                revisedUseCaseComp.ProblemStmt = "empty";
            

            //5. Other attributes
            if (!useCase.Preconditions.Equals(string.Empty))
                revisedUseCaseComp.Preconditions = useCase.Preconditions;
            else
                revisedUseCaseComp.Preconditions = "empty";
            if (!useCase.SuccessEnd.Equals(string.Empty))
                revisedUseCaseComp.SuccessEnd = useCase.SuccessEnd;
            else
                revisedUseCaseComp.SuccessEnd = "empty";
            if (!useCase.Assumptions.Equals(string.Empty))
                revisedUseCaseComp.Assumptions = useCase.Assumptions;
            else
                revisedUseCaseComp.Assumptions = "empty";
            if (!useCase.FailedEnd.Equals(string.Empty))
                revisedUseCaseComp.FailedEnd = useCase.FailedEnd;
            else
                revisedUseCaseComp.FailedEnd = "empty";
            if (!useCase.Trigger.Equals(string.Empty))
                revisedUseCaseComp.Trigger = useCase.Trigger;
            else
                revisedUseCaseComp.Trigger = "empty";
            // Other falls back to "none" rather than "empty". GetServiceRequestFromXml turns a
            // stored "none" back into an empty string.
            if (!useCase.Other.Equals(string.Empty))
                revisedUseCaseComp.Other = useCase.Other;
            else
                revisedUseCaseComp.Other = "none";

            return revisedUseCaseComp;
        }

        /// <summary>
        /// Works like StoreRevisedUseCaseAttributes, except that matched text replaces the stored
        /// text instead of being appended to it. When nothing matched, the stored text stays. When
        /// the stored field is empty, the field becomes "empty".
        /// </summary>
        private RevisedUseCaseComp StoreRevisedUseCaseAttributes_replacing()
        {
            int currentQueryID = GetQueryID();
            RevisedUseCaseComp revisedUseCaseComp = new RevisedUseCaseComp();
            int currentSRID = 0;
            if (Session["CurrentServiceRequestID"] != null)
                currentSRID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
            UseCaseComp useCase = new UseCaseComp();
            useCase = GetServiceRequestFromXml("ServiceRequest_" + currentSRID.ToString() + ".xml");


            //2. Consumers and Actors
            ArrayList consumers = new ArrayList();
            consumers = ServiceConsumers(currentQueryID);

            // With stored name "Pay bills" and goal "Pay online", the name becomes just "Pay
            // online".
            if (!ServiceGoal(currentQueryID).Equals(string.Empty) && !useCase.UseCaseName.Equals(string.Empty))
                revisedUseCaseComp.UseCaseName = ServiceGoal(currentQueryID);
            else if (ServiceGoal(currentQueryID).Equals(string.Empty) && !useCase.UseCaseName.Equals(string.Empty))
                revisedUseCaseComp.UseCaseName = useCase.UseCaseName+ ". " ;
            else
                revisedUseCaseComp.UseCaseName = "empty";

            // Each consumer is compared with the whole stored actors string, and the stored actors
            // are not kept. With Actors "Clerk." and consumers "Clerk." and "Bank.", the result is
            // "Bank.". With Actors "Clerk." and "Teller." on two lines, both consumers are added.
            if (consumers.Count != 0 && !useCase.Actors.Equals(string.Empty))
            {
                for (int i = 0; i < consumers.Count; i++)
                {
                    if (consumers[i].ToString() != useCase.Actors)
                        revisedUseCaseComp.Actors += consumers[i].ToString();
                }
                revisedUseCaseComp.Actors = revisedUseCaseComp.Actors;
            }

            else if (consumers.Count == 0 && !useCase.Actors.Equals(string.Empty))
            {
                for (int i = 0; i < consumers.Count; i++)
                {
                    if (consumers[i].ToString() != useCase.Actors)
                        revisedUseCaseComp.Actors += consumers[i].ToString();
                }
                revisedUseCaseComp.Actors = useCase.Actors;
            }

            else
                revisedUseCaseComp.Actors = "empty";

            // Matched short descriptions replace the stored precis, trailing space included.
            if (!ShortServiceDescription(currentQueryID).Equals(string.Empty) && !useCase.Precis.Equals(string.Empty))
                revisedUseCaseComp.Precis = ShortServiceDescription(currentQueryID);
            else if (ShortServiceDescription(currentQueryID).Equals(string.Empty) && !useCase.Precis.Equals(string.Empty))
                revisedUseCaseComp.Precis = useCase.Precis;
            else
                revisedUseCaseComp.Precis = "empty";


            if (!ServiceRationale(currentQueryID).Equals(string.Empty) && !useCase.ProblemStmt.Equals(string.Empty))
                revisedUseCaseComp.ProblemStmt = ServiceRationale(currentQueryID);
            else if (ServiceRationale(currentQueryID).Equals(string.Empty) && !useCase.ProblemStmt.Equals(string.Empty))
                revisedUseCaseComp.ProblemStmt = useCase.ProblemStmt;
            else
                revisedUseCaseComp.ProblemStmt = "empty";


            //5. Other attributes
            if (!useCase.Preconditions.Equals(string.Empty))
                revisedUseCaseComp.Preconditions = useCase.Preconditions;
            else
                revisedUseCaseComp.Preconditions = "empty";
            if (!useCase.SuccessEnd.Equals(string.Empty))
                revisedUseCaseComp.SuccessEnd = useCase.SuccessEnd;
            else
                revisedUseCaseComp.SuccessEnd = "empty";
            if (!useCase.Assumptions.Equals(string.Empty))
                revisedUseCaseComp.Assumptions = useCase.Assumptions;
            else
                revisedUseCaseComp.Assumptions = "empty";
            if (!useCase.FailedEnd.Equals(string.Empty))
                revisedUseCaseComp.FailedEnd = useCase.FailedEnd;
            else
                revisedUseCaseComp.FailedEnd = "empty";
            if (!useCase.Trigger.Equals(string.Empty))
                revisedUseCaseComp.Trigger = useCase.Trigger;
            else
                revisedUseCaseComp.Trigger = "empty";
            if (!useCase.Other.Equals(string.Empty))
                revisedUseCaseComp.Other = useCase.Other;
            else
                revisedUseCaseComp.Other = "none";

            return revisedUseCaseComp;
        }

        /// <summary>
        /// Copies the stored use case field by field into a fresh UseCaseComp, turning "none" in
        /// Other into an empty string. GetUseCaseCompFromXML is called only when the session type
        /// is "UseCaseComp". For any other type, the fresh object is returned without being filled
        /// from the file.
        /// </summary>
        private UseCaseComp GetServiceRequestFromXml(string fileRef)
        {
            UseCaseComp useCaseComp;
            UseCaseComp revisedUseCaseComp = new UseCaseComp();
            string componentType = DetermineComponentType();

            ReadServiceRequest readServiceRequest = new ReadServiceRequest(fileRef, "ServiceRequest");
            if (componentType == "UseCaseComp")
            {
                useCaseComp = readServiceRequest.GetUseCaseCompFromXML();
                //1. UseCaseName
                if (!useCaseComp.UseCaseName.Equals(string.Empty))
                {
                    revisedUseCaseComp.UseCaseName = useCaseComp.UseCaseName;
                }
                else
                {
                    revisedUseCaseComp.UseCaseName = string.Empty;
                }

                //2. Actors
                if (!useCaseComp.Actors.Equals(string.Empty))
                {
                    revisedUseCaseComp.Actors = useCaseComp.Actors;
                }
                else
                {
                    revisedUseCaseComp.Actors = string.Empty;
                }

                //3. Precis
                if (!useCaseComp.Precis.Equals(string.Empty))
                {
                    revisedUseCaseComp.Precis = useCaseComp.Precis;
                }
                else
                {
                    revisedUseCaseComp.Precis = string.Empty;
                }

                //4. ProblemStmt
                if (!useCaseComp.ProblemStmt.Equals(string.Empty))
                {
                    revisedUseCaseComp.ProblemStmt = useCaseComp.ProblemStmt;
                }
                else
                {
                    revisedUseCaseComp.ProblemStmt = string.Empty;
                }
              

                //7. Assumptions
                if (!useCaseComp.Assumptions.Equals(string.Empty))
                {
                    revisedUseCaseComp.Assumptions = useCaseComp.Assumptions;
                }
                else
                {
                    revisedUseCaseComp.Assumptions = string.Empty;
                }

                //8. Preconditions
                if (!useCaseComp.Preconditions.Equals(string.Empty))
                {
                    revisedUseCaseComp.Preconditions = useCaseComp.Preconditions;
                }
                else
                {
                    revisedUseCaseComp.Preconditions = string.Empty;
                }

                //9. SuccessEnd
                if (!useCaseComp.SuccessEnd.Equals(string.Empty))
                {
                    revisedUseCaseComp.SuccessEnd = useCaseComp.SuccessEnd;
                }
                else
                {
                    revisedUseCaseComp.SuccessEnd = string.Empty;
                }

                //10. FailedEnd
                if (!useCaseComp.FailedEnd.Equals(string.Empty))
                {
                    revisedUseCaseComp.FailedEnd = useCaseComp.FailedEnd;
                }
                else
                {
                    revisedUseCaseComp.FailedEnd = string.Empty;
                }

                //11. Trigger
                if (!useCaseComp.Trigger.Equals(string.Empty))
                {
                    revisedUseCaseComp.Trigger = useCaseComp.Trigger;
                }
                else
                {
                    revisedUseCaseComp.Trigger = string.Empty;
                }

                //12. Other
                if (useCaseComp.Other != "none")
                    revisedUseCaseComp.Other = useCaseComp.Other;
                else
                    revisedUseCaseComp.Other = string.Empty;
            }


            return revisedUseCaseComp;
        }

        /// <summary>
        /// Reads the requirement rows linked to the session's request id, with 0 when the id is
        /// missing. It splits them by RType into the two field lists.
        /// </summary>
        private void StoreAllSelectedReqs()
        {
            DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
            OdbcDataReader reader = dbSelect.GetReqTypeFromServiceRequestWithReq(Convert.ToInt32(Session["CurrentServiceRequestID"]));

            while (reader.Read())
            {
                // The direct string casts throw if RType or Description comes back as a database
                // null.
                if ((string)reader["RType"] == "FR")
                {
                    functionalReqTypes.Add(Convert.ToInt32(reader["RequirementID"]));
                    functionalReqTypes.Add((string)reader["Description"]);
                }
                else
                {
                    nonFunctionalReqTypes.Add(Convert.ToInt32(reader["RequirementID"]));
                    nonFunctionalReqTypes.Add((string)reader["RType"]);
                    nonFunctionalReqTypes.Add((string)reader["Description"]);
                }
            }

            reader.Close();
        }

        /// <summary>
        /// Writes only when the session type is "ActionComp". The stored file is read by a name
        /// built from serviceRequestID, which Save2_Click makes equal to fileRef.
        /// </summary>
        private void SaveRevisedServiceRequestActionToXml(int serviceRequestID, string fileRef)
        {
            ArrayList revisedActionCompList = new ArrayList();
            string componentType = DetermineComponentType();
            if (componentType == "ActionComp")
            {
                revisedActionCompList = GetRevisedActionCompList("ServiceRequest_" + serviceRequestID.ToString() + ".xml");
                WriteRevisedServiceRequest writeRevisedServiceRequest = new WriteRevisedServiceRequest(fileRef, revisedActionCompList, "ActionComp");
                writeRevisedServiceRequest.WriteRevisedActionCompToXml(serviceRequestID);
            }
        }

        /// <summary>
        /// Passes the operations of the checked services to ReadServiceRequest, which builds the
        /// revised action list from the stored file.
        /// </summary>
        private ArrayList GetRevisedActionCompList(string fileRef)
        {
            int currentQueryID = GetQueryID();
            RevisedActionComp revisedActionComp = new RevisedActionComp();
            ArrayList revisedActionCompList = new ArrayList();
            string componentType = DetermineComponentType();
            ReadServiceRequest readServiceRequest = new ReadServiceRequest(fileRef, "ServiceRequest");
            revisedActionCompList = readServiceRequest.GetRevisedActionCompFromXML(ServiceOperations(currentQueryID));
            return revisedActionCompList;
        }
        #endregion

        #region Save2_Click
        private void Save2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Saves only when all validators on the page pass.
            if (this.Page.IsValid)
            {
                try
                {

                    int currentSRID = 0;
                    if (Session["CurrentServiceRequestID"] != null)
                        currentSRID = Convert.ToInt32(Session["CurrentServiceRequestID"]);



                    // Both save steps always run, but each writes only when the session's
                    // ServiceRequestType matches its own component type, so at most one of them
                    // writes the file. Session["CurrentServiceRequestID"] must be set here:
                    // ToString on a missing value throws, and the catch below traces the exception.
                    this.SaveRevisedServiceRequestToXml(Convert.ToInt32(Session["CurrentServiceRequestID"]), "ServiceRequest_" + Session["CurrentServiceRequestID"].ToString() + ".xml");
                    this.SaveRevisedServiceRequestActionToXml(Convert.ToInt32(Session["CurrentServiceRequestID"]), "ServiceRequest_" + Session["CurrentServiceRequestID"].ToString() + ".xml");

                    // Reached only when both save steps finished without throwing.
                    Response.Redirect("SuccessPattern.aspx");
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    Response.Write("An error occurred.");
                }
            }

        }
        #endregion

        /// <summary>
        /// Writes script that opens RefinedPatterns.aspx in a window named "big" and then closes
        /// the current window.
        /// </summary>
        protected void BackToOriPattern_Click(object sender, System.EventArgs e)
        {
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('RefinedPatterns.aspx','big','width=770,height=800,resizable=yes','true');</script>");
            Response.Write("<script language = Javascript>var win=window.close();</script>");
        }

        protected void ServiceDataGrid_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// No server work happens on a selection change, because the radio value is read only when
        /// saving.
        /// </summary>
        protected void RadioButtonList1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
}
}

/*
 * Shows the services matched for the query whose id is in Session["CurrentQueryID"], read from a
 * per-query XML file under the XmlFilePath setting; for example, query 12 reads
 * MatchedServices\Refined\RefinedServices_12.xml. Every row starts ticked. On save, the ids of
 * unticked rows are collected from the grid, the matching MatchedService elements are removed from
 * that file, and the page reloads with the shorter list. Selecting a row stores the service and
 * query in session and moves to the detail page, while the navigation handlers clear session state
 * or return to earlier pages.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Xml;
using ClassComponents;

namespace TelveVex
{
    public class RefinedServices : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.ImageButton Query;
        protected System.Web.UI.WebControls.ImageButton Logout;
        protected System.Web.UI.WebControls.Label QueryID;
        protected System.Web.UI.WebControls.Label NumOfServices;
        protected System.Web.UI.WebControls.Button BackToOriPattern;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected skmDataGrid.PrettyDataGrid ServiceDataGrid;
        /// <summary>
        /// Filled by StoreDisSelectedServices, and new and empty on each request.
        /// </summary>
        protected System.Collections.ArrayList disSelectedServices = new System.Collections.ArrayList();
        protected System.Web.UI.WebControls.Button Save2;


        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    // Without a query id in session, the page renders with its labels unset and
                    // the grid unbound.
                    if (Session["CurrentQueryID"] != null)
                    {
                        int queryId = GetQueryID();
                        QueryID.Text = queryId.ToString();

                        // The file is read twice on first load: here as XML to count ServiceId
                        // elements, and again as a DataSet to bind the grid.
                        ArrayList allServices = GetAllServices(queryId);
                        // Appends to whatever text the label already holds; for example, three
                        // ServiceId elements add "There are 3 services".
                        NumOfServices.Text += "There are " + allServices.Count.ToString() + " services";

                        if (allServices.Count != 0)
                        {
                            BindGridServices(queryId);
                            // Must follow the bind, since the check boxes exist only once the rows
                            // have been created.
                            CheckAllServices();
                        }
                        else
                        {
                            Label2.Text = "There are no services selected, please click '<<' symbol to go back.";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred while loading the services.");
            }
        }

        #region GetQueryID
        private int GetQueryID()
        {
            // Callers check the session key first, and a value that is not numeric text makes
            // Convert throw FormatException.
            int queryId = Convert.ToInt32(Session["CurrentQueryID"].ToString());
            return queryId;
        }
        #endregion GetQueryID

        #region BindGridServices
        private void BindGridServices(int qid)
        {
            DataSet ds = new DataSet();
            // DataSet.ReadXml infers tables from the element structure, so what the grid can show
            // depends on the file's layout.
            ds.ReadXml(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + qid + ".xml");
            ServiceDataGrid.DataSource = ds;
            ServiceDataGrid.DataBind();
        }
        #endregion BindGridServices

        #region CheckAllServices
        private void CheckAllServices()
        {
            DataGridItemCollection itemsCollection = ServiceDataGrid.Items;
            int totalItems = itemsCollection.Count;

            for (int i = 0; i < totalItems; i++)
            {
                CheckBox checkBox = (CheckBox)itemsCollection[i].FindControl("selectService");
                // Rows without a selectService control are skipped.
                if (checkBox != null)
                {
                    if (!checkBox.Checked)
                    {
                        checkBox.Checked = true;
                    }
                }
            }//end for
        }
        #endregion CheckAllServices

        #region GetAllServices
        private ArrayList GetAllServices(int qid)
        {
            ArrayList serArray = new ArrayList();

            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while it loads.
            doc.XmlResolver = null;
            doc.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + qid + ".xml");
            // Only ServiceId elements under a MatchedService under the MatchedServices root count,
            // and each one's text is added, so repeated ids are counted again.
            XmlNodeList nodes = doc.SelectNodes("/MatchedServices/MatchedService/ServiceId"); //root node and other nodes

            string result;
            foreach (XmlNode node in nodes)
            {
                if (node != null)
                {
                    result = node.InnerText;
                    serArray.Add(result);
                }
            }

            return serArray;
        }
        #endregion GetAllServices

        #region Events
        #region ServiceDataGrid_ServiceMatchingCommand
        #region ServiceDataGrid_ServiceMatchingCommand
        /// <summary>
        /// Only the "Select" command is handled; any other command name falls through the switch
        /// with no effect.
        /// </summary>
        protected void ServiceDataGrid_ServiceMatchingCommand(object source, DataGridCommandEventArgs e)
        {
            try
            {
                string serviceID_string;
                string serviceName;
                int queryId_int;

                switch (e.CommandName)
                {
                    case "Select":

                        serviceID_string = e.Item.Cells[0].Text.ToString();
                        serviceName = e.Item.Cells[1].Text.ToString();
                        // The query id comes from the label set on first load and is stored back
                        // into session for the next page.
                        queryId_int = Convert.ToInt32(this.QueryID.Text);

                        Session["CurrentServiceID"] = serviceID_string;
                        Session["CurrentQueryID"] = queryId_int;
                        Session["CurrentServiceName"] = serviceName;
                        // src names the page to return to, and Query_Click removes it.
                        Session["src"] = "ServiceMatching_Basics.aspx";

                        Response.Redirect("ViewServiceMatching.aspx");
                        break;

                }//end switch
            }
            catch (Exception ex)
            {
                Session["ErrorMsg"] = ex.Message;
                // The error text goes to session, and a client script opens ErrorPage.aspx in a
                // new window of fixed size.
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
            }

        }
        #endregion ServiceDataGrid_ServiceMatchingCommand

        #region StoreDisSelectedServices
        /// <summary>
        /// Adds to the disSelectedServices field the DataKeys id of each grid row whose
        /// selectService box in cell 4 is unticked, and returns that same list.
        /// </summary>
        private ArrayList StoreDisSelectedServices()
        {
            DataGrid ctrlServiceDataGrid = ServiceDataGrid;

            // Collect the ids of the services whose check box is cleared.
            for (int i = 0; i < ctrlServiceDataGrid.Items.Count; i++)
            {
                // The non-short-circuit & evaluates all three type tests, and header, footer and
                // pager rows are left out.
                if (!(ctrlServiceDataGrid.Items[i].ItemType == ListItemType.Header) & !(ctrlServiceDataGrid.Items[i].ItemType == ListItemType.Footer) & !(ctrlServiceDataGrid.Items[i].ItemType == ListItemType.Pager))
                {
                    bool result = ((CheckBox)ctrlServiceDataGrid.Items[i].Cells[4].FindControl("selectService")).Checked;

                    if (!result)
                    {
                        string serviceID = ServiceDataGrid.DataKeys[ctrlServiceDataGrid.Items[i].ItemIndex].ToString();
                        disSelectedServices.Add(serviceID);
                    }
                }
            }

            return disSelectedServices;
        }
        #endregion StoreDisSelectedServices
        #endregion Events

        #region Buttons
        /// <summary>
        /// Leaves the page without saving any ticks.
        /// </summary>
        protected void BackToOriPattern_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("DiscoveredServices.aspx");
        }
        #endregion Buttons

        #region Event Handlers
        /// <summary>
        /// Rebinding for the new page recreates the rows, so every box on it is ticked again.
        /// </summary>
        private void ServiceDataGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            if (Session["CurrentQueryID"] != null)
            {
                int queryId = 0;
                queryId = GetQueryID();

                ServiceDataGrid.CurrentPageIndex = e.NewPageIndex;
                BindGridServices(queryId);
                CheckAllServices();
            }
        }
        #endregion CardsDataGrid_PageIndexChanged
         #region navBar
        /// <summary>
        /// Abandons the session, clears the forms-authentication ticket and the role cookie, then
        /// goes to the login page one folder up; Logout_Click1 does the same.
        /// </summary>
        protected void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {   /* remove the session and remove the cookie*/
            Session.Abandon();
            
            //signout
            System.Web.Security.FormsAuthentication.SignOut();
            System.Web.Security.Roles.DeleteCookie();
            Response.Redirect("../login.aspx");
        }
        
        /// <summary>
        /// Removes from the query's XML file every MatchedService whose first child's text equals
        /// an unticked service id, rewrites the file, then reloads this page so the grid shows only
        /// the remaining services.
        /// </summary>
        protected void Save2_Click(object sender, System.EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    if (Session["CurrentQueryID"] != null)
                    {
                        int queryId = GetQueryID();
                        XmlDocument doc = new XmlDocument();

                        XmlTextReader reader = new XmlTextReader(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + queryId + ".xml");
                        reader.XmlResolver = null;
                        // The reader keeps the file open until it is closed below.
                        doc.Load(reader); //load xml doc

                        // Runs on this postback before any rebind, while the grid rows still carry
                        // the user's ticks.
                        disSelectedServices = StoreDisSelectedServices();

                        //get the root element node list
                        XmlNodeList nodeList = doc.SelectNodes("/MatchedServices");

                        // nodeList holds the root element, and its children are the MatchedService
                        // elements compared below.
                        if (nodeList != null)
                        {
                            foreach (XmlNode xmlNode in nodeList)
                            {
                                if (xmlNode != null)
                                {
                                    for (int j = 0; j < disSelectedServices.Count; j++)
                                    {
                                        foreach (XmlNode childrenNode in xmlNode)
                                        {
                                            // Each child's first child's text is compared with the
                                            // unticked id; for example, an unticked id "42"
                                            // removes every MatchedService whose first child reads
                                            // "42".
                                            if (childrenNode != null)
                                            {
                                                //check whether the id is exists in the xmlFile
                                                if (childrenNode.FirstChild.InnerText == disSelectedServices[j].ToString())
                                                {
                                                    xmlNode.RemoveChild(childrenNode);
                                                }
                                            } //end if (childrenNode != null)  
                                        } //end foreach
                                    } //end for
                                    // The reader is closed before the writer opens the same path,
                                    // so the file is no longer held for reading when it is
                                    // overwritten.
                                    reader.Close();

                                    XmlTextWriter writer = new XmlTextWriter(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Refined\RefinedServices_" + queryId + ".xml", null);
                                    // Output is indented four spaces per nesting level.
                                    writer.Formatting = Formatting.Indented;
                                    writer.Indentation = 4;
                                    doc.Save(writer);
                                    writer.Flush();
                                    writer.Close();

                               } //end if(xmlNode)
                            }
                        }  //end foreach (XmlNode xmlNode in nodeList)
                    }  //end if 
                    // Redirecting to this same page starts a fresh request, so Page_Load reads the
                    // rewritten file.
                    Response.Redirect("RefinedServices.aspx");
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    Response.Write("An error occurred.");
                }
            }//end if (Page.IsValid) 
        }

        #endregion
        #region Query & Logout
        protected void Query_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Clears the return page set by ServiceDataGrid_ServiceMatchingCommand before starting
            // a new request.
            if (Session["src"] != null)
                Session.Remove("src");
            Response.Redirect("RequestStartForm.aspx");
        }

        protected void Logout_Click1(object sender, System.Web.UI.ImageClickEventArgs e)
        {   /* remove the session and remove the cookie*/
            Session.Abandon();
            
            //signout
            System.Web.Security.FormsAuthentication.SignOut();
            System.Web.Security.Roles.DeleteCookie();
            Response.Redirect("../login.aspx");
        }
        #endregion
        #endregion Event Handlers
    }
}

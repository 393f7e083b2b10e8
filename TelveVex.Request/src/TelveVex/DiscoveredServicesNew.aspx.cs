/*
 * Lists matched services in a grid and starts the matching view for one of them. On first load the
 * grid is filled from an XML file at the configured path, and the query ID in session is shown in
 * a label. Choosing a row copies the service ID, the description and the label's query ID into
 * session, then either redirects or opens a popup. The save button instead rebuilds the service
 * matches in the database for the highest query ID and rebinds the grid from that query's match
 * list. Logout ends the session and the forms sign-in.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ClassComponents;
using skmDataGrid;
using DBInsert_;
using DBSelect_;
using DBDelete_;
using System.Data;

namespace TelveVex
{
    /// <summary>
    /// Summary description for DiscoveredServicesNew.
    /// </summary>
    public class DiscoveredServicesNew : System.Web.UI.Page
    {
       
        #region Event Handlers
        
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {

                // Binding only on the first request keeps postbacks from reading the XML file
                // again. Any exception from the session value, the setting or the file is traced
                // and replaced by a short message.
                if (!this.Page.IsPostBack)
                {
                    // The result is unused, but Convert.ToInt32 still throws when the session
                    // value is non-numeric.
                    int intQueryID = GetQueryID();
                    BindGridServices();
                    if (Session["CurrentQueryID"] != null)
                    {
                        // Displays the query ID held in session.
                        // ServiceMatchingCommand later parses this text as the query ID.
                        QueryID.Text = Session["CurrentQueryID"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred while loading the services.");
            }
        }

        private int GetQueryID()
        {
            int intQueryID = 0;
            intQueryID = Convert.ToInt32(Session["CurrentQueryID"]);
            return intQueryID;
        }

        /// <summary>
        /// The file name is appended straight to the XmlFilePath setting, so that setting needs its
        /// trailing separator. ReadXml infers tables from the file, and the grid binds to the first
        /// table of the DataSet.
        /// </summary>
        private void BindGridServices()
        {
            System.Data.DataSet dsMatchedServices = new System.Data.DataSet();
            dsMatchedServices.ReadXml(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices.xml");
            ServiceDataGrid.DataSource = dsMatchedServices;
            ServiceDataGrid.DataBind();
        }

        /// <summary>
        /// Cell 0 must hold the numeric service ID and cell 1 its description. The query ID comes
        /// from the label filled in Page_Load, so an empty label makes Convert.ToInt32 throw and
        /// the error branch runs.
        /// </summary>
        protected void ServiceDataGrid_ServiceMatchingCommand(object source, DataGridCommandEventArgs e)
        {
            try
            {
                DBSelect dbSelect = new DBSelect();
                int intServiceID = Convert.ToInt32(e.Item.Cells[0].Text);
                int intQueryID = Convert.ToInt32(QueryID.Text);
                string strServiceDes = (e.Item.Cells[1].Text).ToString();
                Session["CurrentServiceID"] = intServiceID;
                Session["CurrentQueryID"] = intQueryID;
                Session["ServiceDes"] = strServiceDes;
                Session["src2"] = "ServiceMatching_Basics.aspx";
                // Only service ID 1 leads to the matching view; every other ID opens a separate
                // message window while this page stays open.
                if (intServiceID == 1)
                    Response.Redirect("ViewServiceMatching.aspx");
                else
                {
                    Response.Write(@"<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('TODO1_Message.aspx','big','width=670,height=325,resizable=yes,position=middle','true');</script>");
                }

            }
            catch (Exception ex)
            {
                // The full exception text is kept in session under ErrorMsg, and then a popup
                // opens the error page.
                Session["ErrorMsg"] = ex.ToString();
                Response.Write(@"<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
            }

        }

        #region old event handlers
        /// <summary>
        /// Setting the page index is not enough on its own: a DataGrid keeps no data source across
        /// postbacks, so the grid is rebound from the XML file.
        /// </summary>
        private void ServiceDataGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            ServiceDataGrid.CurrentPageIndex = e.NewPageIndex;
            BindGridServices();
        }

        protected void ServiceDataGrid_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Works on the newest query by ID, not the one shown in the label. Old matches for that
        /// query are deleted, a fixed list of service IDs is inserted, and the grid is reloaded
        /// from the database.
        /// </summary>
        protected void Save2_Click(object sender, EventArgs e)
        {
            //retrieve Query ID...the current one
            DBSelect dbSelect = new DBSelect();
            int queryID = dbSelect.GetMaxQueryID();

            //specific to UCRe only
            DBDelete dbDel_ = new DBDelete();
            bool res = dbDel_.DeleteQueryMatchWithSS(queryID);

            //insert matching services
            DBInsert dbInsert = new DBInsert();
            // The inserts and the select below use queryID - 1, so the offset keeps them on the
            // same ID from GetMaxQueryID that the delete used.
            queryID = queryID + 1;

            dbInsert.InsertQueryMatchWithSS(queryID - 1, 3);
            dbInsert.InsertQueryMatchWithSS(queryID - 1, 2);
            dbInsert.InsertQueryMatchWithSS(queryID - 1, 5);
            dbInsert.InsertQueryMatchWithSS(queryID - 1, 10);
            dbInsert.InsertQueryMatchWithSS(queryID - 1, 4);
            dbInsert.InsertQueryMatchWithSS(queryID - 1, 8);
            dbInsert.InsertQueryMatchWithSS(queryID - 1, 7);
            dbInsert.InsertQueryMatchWithSS(queryID - 1, 9);

            DataSet dsServiceGrid = dbSelect.GetAllServicesMatchWithQuery(queryID-1);
            // With no matches, one blank row keeps the grid rendering. The ID column and the other
            // data columns are hidden, row selection is turned off, and the header of column 1
            // carries the message.
            if (dsServiceGrid.Tables[0].Rows.Count == 0)
            {
                for (int i = 0; i < 1; i++)
                {
                    DataRow dr = dsServiceGrid.Tables[0].NewRow();
                    dsServiceGrid.Tables[0].Rows.Add(dr);
                }
                ServiceDataGrid.Columns[0].Visible = false;
                ServiceDataGrid.Columns[2].Visible = false;
                ServiceDataGrid.Columns[3].Visible = false;
                ServiceDataGrid.Columns[4].Visible = false;
                ServiceDataGrid.RowSelectionEnabled = false;
                ServiceDataGrid.Columns[1].HeaderText = "Currently no requirements. To add new requirements go back to Use Case Authoring Window.";

                ServiceDataGrid.DataSource = dsServiceGrid;
                ServiceDataGrid.DataBind();
            }
            else
            {
                ServiceDataGrid.AutoGenerateColumns = false;
                ServiceDataGrid.DataSource = dsServiceGrid;
                ServiceDataGrid.DataBind();
            }
        }

        #endregion

        #region ASP Controls
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.ImageButton Query;
        protected System.Web.UI.WebControls.ImageButton Logout;
        protected System.Web.UI.WebControls.Label QueryID;
        protected skmDataGrid.PrettyDataGrid ServiceDataGrid;
        protected System.Web.UI.WebControls.Button Save2;

        protected void Query_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Redirect("RequestStartForm.aspx");
        }

        /// <summary>
        /// Ends the session, removes the forms authentication ticket and the roles cookie, then
        /// sends the user to the login page one folder up.
        /// </summary>
        protected void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Session.Abandon();
            System.Web.Security.FormsAuthentication.SignOut();
            System.Web.Security.Roles.DeleteCookie();
            Response.Redirect("../login.aspx");
        }

        #endregion
    }
}

/*
 * Lists the stored queries of the signed-in user, or of an owner chosen in session, in a sortable,
 * pageable grid, and turns an edit click on a row into a set of session values and a redirect to
 * the matching query-building page. BindGrid reads the date range and owner from session, fetches
 * rows through DBSelect, and then either binds a sorted view or shrinks the grid to a single "no
 * queries" header. Sort column and direction persist in ViewState between postbacks. The selected
 * row index is kept in session, so it is still there when the page is loaded fresh.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using TelveVex;
using DBSelect_;

using skmDataGrid;

namespace Request.UserControls
{
    public class RequestHistoryDataGrid : System.Web.UI.UserControl
    {
        protected PrettyDataGrid PrettyDataGrid1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                if (!(Page.IsPostBack))
                {

                    // Only a first request binds here, newest first; on postbacks the sort and
                    // paging handlers do the rebinding.
                    BindGrid("Date DESC");

                    // Restores the row index that the edit handler saved before it redirected
                    // away.
                    if (Session["RequestHistoryDataGrid.SelectedIndex"] != null)
                        PrettyDataGrid1.SelectedIndex = Convert.ToInt32(Session["RequestHistoryDataGrid.SelectedIndex"]);
                }

                // Runs on every request, after any binding done above in this method.
                PrettyDataGrid1.RowSelectionEnabled = true;

            }
            catch (Exception ex)
            {
                // The exception details go to the trace, and the page shows only a generic
                // message.
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred while loading the request history.");
            }
        }

        /// <summary>
        /// Turns a period label into the start of the query window, counted from midnight today;
        /// for example, "Last 7 days" gives midnight seven days back, so the window covers those
        /// seven days plus today up to now. An unknown label leaves DateTime.MinValue, and "All"
        /// reaches back seven years.
        /// </summary>
        private DateTime CalculateStartDate(string datePeriod)
        {
            DateTime startDate = new DateTime();
            DateTime timeNow = DateTime.Now;
            DateTime today = DateTime.Today;
            switch (datePeriod)
            {
                case "Today":
                    startDate = DateTime.Today;
                    break;
                case "Last 7 days":
                    startDate = today.AddDays(-7);
                    break;
                case "Last Month":
                    startDate = today.AddMonths(-1);
                    break;
                case "Last Year":
                    startDate = today.AddYears(-1);
                    break;
                case "All":
                    startDate = today.AddYears(-7);
                    break;
                default:
                    break;
            }
            return startDate;
        }

        /// <summary>
        /// The strSort argument is a DataView sort string such as "Date DESC" or "Name asc". The
        /// window ends at the current time.
        /// </summary>
        private void BindGrid(string strSort)
        {
            string dateRange = "All";
            if (Session["selectedDateRange"] != null) dateRange = Session["selectedDateRange"].ToString();
            DateTime startDate = CalculateStartDate(dateRange);

            string owner = System.Web.HttpContext.Current.User.Identity.Name;
            // An owner stored in session takes the place of the logged-in identity.
            if (Session["selectedOwner"] != null)
                owner = Session["selectedOwner"].ToString();

            DBSelect dbselect = new DBSelect();

            DataSet myDataSet = new DataSet();       
            myDataSet = dbselect.GetQueries(owner, startDate, DateTime.Now);

            // With no table returned, an empty table is bound and only column 1 stays visible,
            // with its header used as the empty message.
            if (myDataSet.Tables.Count == 0)
            {
                myDataSet.Tables.Add(new DataTable());
                myDataSet.Tables[0].NewRow();
                PrettyDataGrid1.Columns[0].Visible = false;
                PrettyDataGrid1.Columns[2].Visible = false;
                PrettyDataGrid1.Columns[3].Visible = false;
                PrettyDataGrid1.Columns[4].Visible = false;
                PrettyDataGrid1.Columns[5].Visible = false;
                PrettyDataGrid1.Columns[6].Visible = false;
                PrettyDataGrid1.Columns[7].Visible = false;

                PrettyDataGrid1.RowSelectionEnabled = false;
                PrettyDataGrid1.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                PrettyDataGrid1.Columns[1].HeaderText = "Currently no queries stored.";
                PrettyDataGrid1.DataSource = myDataSet;
                PrettyDataGrid1.DataBind();
            }
            else
            {
                PrettyDataGrid1.AutoGenerateColumns = false;                
                // The sort is set on DefaultView, and binding to that view shows the rows in that
                // order.
                myDataSet.Tables[0].DefaultView.Sort = strSort;
                PrettyDataGrid1.DataSource = myDataSet.Tables[0].DefaultView;                
                PrettyDataGrid1.DataBind();
            }
        }

        /// <summary>
        /// Reads the query id, query type and request date from cells 0, 2 and 4 by position, so
        /// changing the column order changes what gets stored. A cell 0 that is not numeric makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public void PrettyDataGrid1_EditCommand(object source, DataGridCommandEventArgs e)
        {
            Session["CurrentQueryID"] = Convert.ToInt32(e.Item.Cells[0].Text);
            Session["QueryFor"] = e.Item.Cells[2].Text;
            Session["selectedRequestDate"] = e.Item.Cells[4].Text;

            Session["RequestHistoryDataGrid.SelectedIndex"] = e.Item.DataSetIndex;
            PrettyDataGrid1.SelectedIndex = e.Item.DataSetIndex;
            
            DBSelect_.DBSelect dbselect = new DBSelect_.DBSelect();

            Response.Write(e.Item.Cells[0].Text + "<br>");

            Session["CurrentServiceRequestID"] = dbselect.GetServiceRequestIDForQuery(Convert.ToInt32(e.Item.Cells[0].Text));


            int ucID = dbselect.GetUCPrimaryKeyID(Convert.ToInt32(Session["CurrentServiceRequestID"]));
            int systemID;

            // A nonzero use-case key leads to a use-case based lookup. Otherwise the use-case
            // session keys are removed, so values left from an earlier selection can't carry over
            // into a system comparison.
            if (ucID != 0)
            {
                Session["UCID"] = ucID;
                Session["SelectedUCID"] = ucID;
                Session["Edit"] = "true";
                systemID = dbselect.GetSystemID(Convert.ToInt32(Session["UCID"]));
            }
            else//no usecaseid then it must be a system comparison
            {
                Session.Remove("UCID");
                Session.Remove("SelectedUCID");
                Session.Remove("Edit");

                systemID = dbselect.GetSystemIDFromServiceRequest(Convert.ToInt32(Session["CurrentServiceRequestID"]));                
            }

            Session["SystemName"] = dbselect.GetSystemName(systemID);
            int domainID = dbselect.GetDomainID(systemID);
            Session["DomainName"] = dbselect.GetDomainName(domainID);


            // The type text from cell 2 picks the request type and the target page; any other
            // value ends the method with no redirect.
            switch (Session["QueryFor"].ToString())
            {
                case "System":
                    Session["ServiceRequestType"] = "SystemComp";
                    Response.Redirect("ConstructQuerySystem.aspx");
                    break;
                case "UseCase":
                    Session["ServiceRequestType"] = "UseCaseComp";
                    Response.Redirect("ConstructQueryUC.aspx");
                    break;
                case "Action":
                    Session["ServiceRequestType"] = "ActionComp";
                    Response.Redirect("ConstructQueryAction.aspx");
                    break;
            }
            
        }

        /// <summary>
        /// Paging rebinds in the fixed date-descending order, not in the sort held in ViewState.
        /// </summary>
        private void PrettyDataGrid1_PageIndexChanged_1(object source, DataGridPageChangedEventArgs e)
        {

            PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;
            BindGrid("Date DESC");
        }

        /// <summary>
        /// Clicking a new column, or the first click of all when ViewState is empty, sorts
        /// ascending, and clicking the same column again flips the direction: Name gives "Name
        /// asc", Name again gives "Name desc", and then Date gives "Date asc".
        /// </summary>
        protected void PrettyDataGrid1_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // get the current sort info for this control, 
            string CurrentSort = (string)ViewState["Sort"];
            string CurrentDirection = (string)ViewState["Direction"];

            // sort, i.e. change ordering within non-empty collection, or default ?
            if (CurrentSort != e.SortExpression)
            {
                CurrentSort = e.SortExpression;  // e.SortExpression contains value of the column to sort by
                CurrentDirection = "asc";    // whenever we change sorting column, use "ascending" as default sorting order
            }
            else
            {  // toggle sort order
                if (CurrentDirection == "asc")
                    CurrentDirection = "desc";
                else
                    CurrentDirection = "asc";
            }

            // store current sorting status to control's View State, so that it can be recalled here later
            ViewState["Sort"] = CurrentSort;
            ViewState["Direction"] = CurrentDirection;

            BindGrid(CurrentSort + " " + CurrentDirection);

        }

        protected void PrettyDataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }    
    }
}

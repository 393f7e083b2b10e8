/*
 * User control that lists, in a PrettyDataGrid, the non-functional requirements stored through
 * DBSelect for the service request whose id is in Session["CurrentServiceRequestID"]. Only the
 * first load binds the grid. Every load then turns off row selection, hides the add controls and
 * ticks each row's checkAllReq checkbox. Delete removes the row's requirement through DBDelete and
 * rebinds. Edit stores the id and request type in session and opens EditReqVolere.aspx in a popup.
 * The item command stores the id and redirects to filterReq.aspx. Paging and sorting handlers
 * rebind the grid. InitializeComponent subscribes the delete command and the add button click.
 */
namespace TelveVex
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;


    /// <summary>
    ///		Shows the non-functional requirements selected for the current service request.
    /// </summary>
    public class AllNFReqDataGrid : System.Web.UI.UserControl
    {
        protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
        protected System.Web.UI.WebControls.ImageButton Imagebutton3;
        protected System.Web.UI.WebControls.Label lblNewReq;
        protected System.Web.UI.WebControls.ImageButton AddReq;
        protected System.Web.UI.WebControls.ImageButton DelReq;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Binding only on the first load lets the grid's view state carry its rows across
                // postbacks, so the command handlers see the same items that were rendered.
                if (!Page.IsPostBack)
                    BindGrid("RequirementID");

                // Requirements cannot be selected
                PrettyDataGrid1.RowSelectionEnabled = false;
                AddReq.Visible = false;
                lblNewReq.Visible = false;

                // This runs on every load, so any checkbox a user clears is ticked again on the
                // next postback.
                CheckAllRequirements();
                
            }
            catch (Exception es)
            {
                // Any failure is traced and a general message is written into the response, and the
                // rest of the load is skipped.
                System.Diagnostics.Trace.TraceError(es.ToString());
                Response.Write("An error occurred while loading the requirements.");
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.PrettyDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand);
            this.AddReq.Click += new System.Web.UI.ImageClickEventHandler(this.AddReq_Click);

        }
        #endregion

        private void BindGrid(string strSort)
        {
            this.lblNewReq.Text = "add new Requirement...";            
            // With no request id in session, the query runs for id 0.
            int reqID = 0;

            if (Session["CurrentServiceRequestID"] != null)
                reqID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
                        
            DBSelect_.DBSelect selector = new DBSelect_.DBSelect();
            DataSet ds = selector.GetSelectedNFRequirementsForServiceRequestDS(reqID);
            
            // An empty result gets one blank row so the grid still renders. The column-1 header is
            // then reused as the "no requirements" message, with columns 0, 2, 3, 5, 6 and 7
            // hidden; the loop adds exactly one row.
            if (ds.Tables[0].Rows.Count == 0)
            {
                for (int nCounter=0; nCounter < 1; nCounter++)
                {
                    DataRow dr = ds.Tables[0].NewRow();
                
                    ds.Tables[0].Rows.Add(dr);
                }
                
                PrettyDataGrid1.Columns[0].Visible = false;
                PrettyDataGrid1.Columns[2].Visible = false;
                PrettyDataGrid1.Columns[3].Visible = false;
                PrettyDataGrid1.Columns[5].Visible = false;
                PrettyDataGrid1.Columns[6].Visible = false;
                PrettyDataGrid1.Columns[7].Visible = false;
                PrettyDataGrid1.RowSelectionEnabled = false;
                PrettyDataGrid1.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                PrettyDataGrid1.Columns[1].HeaderText = "Currently no requirements selected for service request.";

                PrettyDataGrid1.DataSource = ds;
                PrettyDataGrid1.DataBind();
            }
            else
            {
                // Only the columns declared for the grid are shown. Column 0 holds the id that the
                // edit and item handlers read from Cells[0], so it is hidden from view rather than
                // removed.
                PrettyDataGrid1.AutoGenerateColumns = false;
                PrettyDataGrid1.DataSource = ds;
                PrettyDataGrid1.DataBind();

                // Hide the foreign key columns.                
                PrettyDataGrid1.Columns[0].Visible = false; 
            }
        }

        private void CheckAllRequirements()
        {
            DataGridItemCollection items = this.PrettyDataGrid1.Items;

            for (int i = 0; i < items.Count; i++)
            {
                // Rows without a checkAllReq control give null here and are skipped.
                CheckBox chk = (CheckBox)items[i].FindControl("checkAllReq");
                
                if (chk != null)
                {
                    if (!chk.Checked)
                    {
                        chk.Checked = true;
                    }
                }
            }
        }       

        public void PrettyDataGrid1_EditCommand(System.Object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Cell 0 holds the id as hidden column text. Convert.ToInt32 throws on a blank cell,
            // such as the placeholder row.
            Session["reqID"] = Convert.ToInt32 (e.Item.Cells[0].Text);

            // The script below passes only the page name, so these session values are how the
            // request context reaches the popup page.
            Session["ReqType"] = "NFR";
            Session["ReqFor"] = "UC";

            // The script is written straight into the response and runs when the browser loads it;
            // the window name 'big' makes repeated opens load into the same popup.
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx','big','width=670,height=425,resizable=yes','true');</script>");
        }

        private void PrettyDataGrid1_PageIndexChanged_1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new page index is set before rebinding so the data binds at that page.
            PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;

            BindGrid("RequirementID");
        }      

        private void PrettyDataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // The sort column and direction are kept in view state so they survive postbacks.
            // Clicking the same column flips the direction, and a new column starts at asc. For
            // example, Name asc followed by a click on Name gives Name desc, and a click on Date
            // then gives Date asc.
            string SortExp = (string)this.ViewState["Sort"];

            string SortDir = (string)this.ViewState["Direction"];

            if (SortExp != e.SortExpression)
            {
                SortExp = e.SortExpression;
                SortDir = "asc";
            }
            else
            {
                if (SortDir == "asc")
                    SortDir = "desc";

                else
                    SortDir = "asc";
            }
            this.ViewState["Sort"] = SortExp;

            this.ViewState["Direction"] = SortDir;

            // Send the sort expression and sort sorting direction to the BindGrid() method.

            BindGrid(SortExp + " " + SortDir);
        }

        private void AddReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {     
        }

        private void PrettyDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            DBDelete_.DBDelete dbDelete = new DBDelete_.DBDelete();
            // DataKeys is indexed by row position on the current page.
            int reqid = Convert.ToInt32(this.PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);

            // The id comes from the grid's DataKeys rather than from cell text, and the rebind
            // afterwards drops the removed row from the display.
            dbDelete.DeleteReqWithinQuery(reqid);

            BindGrid("RequirementID");
        }

        /// <summary>
        /// Event : ItemCommand
        /// </summary>		
        protected void PrettyDataGrid1_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            string reqID = e.Item.Cells[0].Text.ToString();

            // Stores and redirects to the Req Page.

            Session["ReqID"] = reqID;

            // Response.Redirect ends the current request by default, so nothing after it runs.
            Response.Redirect("filterReq.aspx");  
        }

    }
}

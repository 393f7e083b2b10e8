using ClassComponents;
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using skmDataGrid;
using DBDelete_;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace TelveVex
{
    /// <summary>
    ///	Summary description for ReqDataGrid.
    /// </summary>
    public class ReqDataGrid : System.Web.UI.UserControl
    {
       
        #region Event Handlers
        
        /// <summary>
        /// Stores the clicked row's ID and fixed request type in session for the popup editor.
        /// Convert.ToInt32 throws on non-numeric cell text.
        /// </summary>
        public void PrettyDataGrid1_EditCommand(object source, DataGridCommandEventArgs e)
        {
            Session["reqID"] = Convert.ToInt32(e.Item.Cells[0].Text);
            Session["ReqType"]="NFR";
            Session["ReqFor"]="UC";
            Response.Write(@"<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx','big','width=670,height=425,resizable=yes','true');</script>");
        }

        /// <summary>
        /// BindGrid sorts the rows by the strSort argument, so paging shows the data ordered by
        /// RequirementID.
        /// </summary>
        private void PrettyDataGrid1_PageIndexChanged_1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;
            BindGrid("RequirementID");
        }

        /// <summary>
        /// Clicking the same column toggles asc/desc; a new column starts ascending. The state
        /// lives in ViewState between clicks.
        /// </summary>
        private void PrettyDataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            String sSort = (string)ViewState["Sort"];
            String sDirection = (string)ViewState["Direction"];
            
            //if it's a new field to sort on, sort by 
            //ascending
            if (sSort != e.SortExpression)
            {
                sSort = e.SortExpression;
                sDirection = "asc";
            } 
            else
            {   //same field as before, sort either 
                //descending or ascending depending upon 
                //last time
                if (sDirection == "asc")
                    sDirection = "desc";
                else
                    sDirection = "asc";
            }
            //update the state for the next click
            ViewState["Sort"] = sSort;
            ViewState["Direction"] = sDirection;
            
            //rebind the grid
            BindGrid(sSort + " " + sDirection);
        }

        #endregion

        #region Base class overrides
        
        /// <summary>
        /// InitializeComponent must run before base.OnInit so the handlers are attached before the
        /// control's events fire.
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
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        ///		</summary>
        private void InitializeComponent()
        {    
            PrettyDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand);
            AddReq.Click += new System.Web.UI.ImageClickEventHandler(this.AddReq_Click);
         }
        #endregion

        #region Members

        /// <summary>
        /// Binds the grid from the "ReqDS" session DataSet. If it is missing, nothing is bound.
        /// </summary>
        private void BindGrid(string strSort)
        {
            lblNewReq.Text = "add new Requirement...";
            DataSet dsReqs = (DataSet)Session["ReqDS"];

            if (dsReqs != null)
            {
                // An empty table gets one blank row so the grid still renders and can show the
                // message in the header. The blank row is added to a copy of the DataSet, so
                // the session data stays empty.
                if (dsReqs.Tables[0].Rows.Count == 0)
                {
                    DataSet dsEmpty = dsReqs.Clone();
                    for (int i = 0; i < 1; i++)
                    {
                        DataRow dr = dsEmpty.Tables[0].NewRow();
                        dsEmpty.Tables[0].Rows.Add(dr);
                    }
                    // These column indexes assume the column layout in the markup; a grid with
                    // fewer columns throws here.
                    PrettyDataGrid1.Columns[0].Visible = false;
                    PrettyDataGrid1.Columns[2].Visible = false;
                    PrettyDataGrid1.Columns[3].Visible = false;
                    PrettyDataGrid1.Columns[5].Visible = false;
                    PrettyDataGrid1.Columns[6].Visible = false;
                    PrettyDataGrid1.RowSelectionEnabled = false;
                    PrettyDataGrid1.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                    PrettyDataGrid1.Columns[1].HeaderText = "No requirements matched this service.";
                    PrettyDataGrid1.DataSource = dsEmpty;
                    PrettyDataGrid1.DataBind();
                }
                else
                {
                    PrettyDataGrid1.AutoGenerateColumns = false;
                    DataView dvReqs = new DataView(dsReqs.Tables[0]);
                    dvReqs.Sort = strSort;
                    PrettyDataGrid1.DataSource = dvReqs;
                    PrettyDataGrid1.DataBind();
                    // Hiding column 0 after binding keeps its value in the cells while it stays
                    // off screen.
                    PrettyDataGrid1.Columns[0].Visible = false;
                }
            }
        }


        private void AddReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

        }

        private void PrettyDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            DBDelete dbDel = new DBDelete();
            // DataKeys needs DataKeyField to be set in the markup.
            int intRequirementID = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
            dbDel.DeleteReqWithinQuery(intRequirementID);
            // The deleted row is removed from the session DataSet before the grid is rebound.
            DataSet dsReqs = (DataSet)Session["ReqDS"];
            if (dsReqs != null)
            {
                foreach (DataRow drDel in dsReqs.Tables[0].Select(PrettyDataGrid1.DataKeyField + " = " + intRequirementID))
                {
                    dsReqs.Tables[0].Rows.Remove(drDel);
                }
            }
            BindGrid("RequirementID");
        }
        #endregion

        #region ASP controls

        protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
        protected System.Web.UI.WebControls.ImageButton Imagebutton3;
        protected System.Web.UI.WebControls.Label lblNewReq;
        protected System.Web.UI.WebControls.ImageButton AddReq;
        protected System.Web.UI.WebControls.ImageButton DelReq;


        #endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The grid binds only on the first load; on postbacks its rows come back from
                // ViewState.
                if (!this.Page.IsPostBack)
                {
                    BindGrid("RequirementID");
                }
                PrettyDataGrid1.RowSelectionEnabled = false;
                AddReq.Visible = false;
                lblNewReq.Visible = false;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred while loading the requirements.");
            }

        }
    }

}

/*
 * Shows the requirement components of the current service request in a grid, loading them from a
 * per-request XML file. Page_Load binds the grid only on the first request and hides the add
 * button and its label on every load. When the XML gives no rows, BindGrid adds one blank row and
 * hides columns 0, 2, 3 and 4, leaving column 1, whose header holds the empty-state message. The
 * edit handler passes the chosen requirement through session keys to a popup editor, and the
 * delete handler removes a row by its grid data key and rebinds.
 */
namespace TelveVex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DBSelect_;
	using DBDelete_;

	/// <summary>
	///		Summary description for AllReqDataGridIStar.
	/// </summary>
	public class AllReqDataGridIStar : System.Web.UI.UserControl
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
                // On postbacks the grid keeps its rows from view state, so command events can
                // still find the clicked item without a rebind.
                if(!this.Page.IsPostBack)
                    BindGrid("RequirementID");
                // These run on every load, including postbacks, after any first-time binding.
                PrettyDataGrid1.RowSelectionEnabled = false;
                AddReq.Visible = false;
                lblNewReq.Visible = false;
            }
            catch(Exception E)
            {
                // Any load failure is traced and the user sees only a generic message.
                System.Diagnostics.Trace.TraceError(E.ToString());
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
            this.PrettyDataGrid1.DeleteCommand += new DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand);
            this.AddReq.Click += new ImageClickEventHandler(this.AddReq_Click);
        }
        #endregion

        #region other Functions

        /// <summary>
        /// Only the first table of the returned DataSet is checked and bound, and column visibility
        /// is chosen by whether that table is empty.
        /// </summary>
        private void BindGrid(string strSort)
        {
            lblNewReq.Text = "add new Requirement...";

            // Throws if CurrentServiceRequestID is missing from session; the caught exception
            // is traced by Page_Load.
            string FileServiceRequestName = "ServiceRequest_" + Session["CurrentServiceRequestID"].ToString() + ".xml";

            // For a session id of 7 the file name becomes "ServiceRequest_7.xml".
            XMLProc.ReadServiceRequest rs = new XMLProc.ReadServiceRequest(FileServiceRequestName, "ServiceRequest");

            DataSet ds = rs.GetDataSetReqCompsFromXml("System");

            if(ds.Tables[0].Rows.Count == 0)
            {
                // The loop runs exactly once, adding a single empty row so the grid still renders
                // and shows its header message.
                for (int i=0; i < 1; i++)
                {
                    DataRow dr = ds.Tables[0].NewRow();
                    ds.Tables[0].Rows.Add(dr);
                }

                // Hiding these columns leaves only column 1 visible for the empty row.
                PrettyDataGrid1.Columns[0].Visible = false;
                PrettyDataGrid1.Columns[2].Visible = false;
                PrettyDataGrid1.Columns[3].Visible = false;
                PrettyDataGrid1.Columns[4].Visible = false;

                PrettyDataGrid1.RowSelectionEnabled = false; 
                PrettyDataGrid1.HeaderStyle.HorizontalAlign = HorizontalAlign.Center; 
                PrettyDataGrid1.Columns[1].HeaderText="Currently no requirements selected for service request.";			
                PrettyDataGrid1.DataSource=ds;
                PrettyDataGrid1.DataBind();		
            }
            else
            {
                // Columns come from the grid's declared column set, not from the table schema.
                PrettyDataGrid1.AutoGenerateColumns = false;
                PrettyDataGrid1.DataSource=ds;
                PrettyDataGrid1.DataBind();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Fixed "NFR" and "UC" values go into session beside the requirement id before the popup
        /// opens.
        /// </summary>
        public void PrettyDataGrid1_EditCommand(Object source, DataGridCommandEventArgs e)
        {
            // Cell 0 is expected to hold the numeric requirement id; Convert.ToInt32 throws on
            // empty text.
            Session["reqID"] = Convert.ToInt32(e.Item.Cells[0].Text);
            
            Session["ReqType"]="NFR";
            Session["ReqFor"]="UC";			
        
            // window.open with the fixed name 'big' reuses an already open window of that name
            // instead of opening a second one.
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx','big','width=670,height=425,resizable=yes','true');</script>");
        }

        private void PrettyDataGrid1_PageIndexChanged_1(object source, DataGridPageChangedEventArgs e)
        {
            PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;
            BindGrid("RequirementID");
        }

        /// <summary>
        /// The sort column and direction are kept in ViewState across postbacks: a new column
        /// starts at "asc", and clicking the same column again toggles it, so clicking Name twice
        /// gives "Name asc" and then "Name desc".
        /// </summary>
        private void PrettyDataGrid1_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            string strSort = (string)this.ViewState["Sort"];
            string strSortDirection = (string)this.ViewState["Direction"];

            if(strSort != e.SortExpression)
            {
                strSort = e.SortExpression;
                strSortDirection = "asc";
            }
            else
            {
                if(strSortDirection == "asc")
                    strSortDirection = "desc";
                else
                    strSortDirection = "asc";
            }

            this.ViewState["Sort"] = strSort;
            this.ViewState["Direction"] = strSortDirection;

            BindGrid(strSort + " " + strSortDirection);
        }
        private void AddReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
        }

        /// <summary>
        /// DataKeys is indexed by the item's position on the current page. Rebinding afterwards
        /// drops the deleted row from the grid.
        /// </summary>
        private void PrettyDataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            DBDelete db = new DBDelete();
            // The data key is the requirement id.
            int reqID = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);

            db.DeleteReqWithinQuery(reqID);
            BindGrid("RequirementID");
        }
        #endregion
    }
}

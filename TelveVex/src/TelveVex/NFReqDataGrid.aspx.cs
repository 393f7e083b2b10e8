/*
 * A user control that lists the non-functional requirements of the current use case in a
 * PrettyDataGrid and lets the user open, add, delete or browse requirements. Page_Load binds the
 * grid only on the first request and applies role-based hiding on every request. The edit, add and
 * browse handlers pass their context to other pages through Session keys such as reqID, ReqType,
 * ReqFor and ReqExplorerTarget. They then write a script that opens that page in a pop-up window.
 * Delete works on the server and rebinds the grid.
 */
namespace TelveVex {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using skmDataGrid;
	using System.Web.Mail;
	
	public class NFReqDataGrid : System.Web.UI.UserControl {
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
		protected System.Web.UI.WebControls.ImageButton AddReq;
		protected System.Web.UI.WebControls.ImageButton DelReq;
		protected System.Web.UI.WebControls.Label BrowseLabel;
		protected System.Web.UI.WebControls.ImageButton BrowseButton;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;
		protected System.Web.UI.WebControls.Label lblNewReq;

		/// <summary>
		/// On postbacks the grid is not rebound here, so its rows come from view state. Any
		/// exception is not rethrown: its full text goes into Session["ErrorMsg"] and
		/// ErrorPage.aspx opens in a pop-up, while the control itself still renders.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e) {	
			try {
				if(!this.Page.IsPostBack){ 
					BindGrid("RequirementID");
				}
                CheckUsersRole();
			}
			catch (Exception Err) {
				Session["ErrorMsg"] = Err.ToString();
				
				// Every pop-up that targets the window name 'big' reuses the same browser window
				// if it is already open, instead of stacking new ones.
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");

			}
		}

		override protected void OnInit(EventArgs e){
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent(){    
			this.PrettyDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand);
			this.PrettyDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.PrettyDataGrid1_ItemDataBound);
			this.AddReq.Click += new System.Web.UI.ImageClickEventHandler(this.AddReq_Click);
			this.PrettyDataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_EditCommand);
			this.BrowseButton.Click += new System.Web.UI.ImageClickEventHandler(this.BrowseButton_Click);

		}

        /// <summary>
        /// Any role in the first list hides grid column 6. The second list is a subset of the
        /// first, so those users also lose the add label and button.
        /// </summary>
        private void CheckUsersRole()
        {
            if (HttpContext.Current.User.IsInRole("Read & Write") ||
            HttpContext.Current.User.IsInRole("Read & Write (TelveVex only)") ||
            HttpContext.Current.User.IsInRole("Reqts only") ||
            HttpContext.Current.User.IsInRole("Read (Guest)") ||
            HttpContext.Current.User.IsInRole("Read (TelveVex only)") ||
            HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") ||
            HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)") ||
            HttpContext.Current.User.IsInRole("Read & Write (UC & Reqts only)")
            )
            {
                this.PrettyDataGrid1.Columns[6].Visible = false;
            }

            if (HttpContext.Current.User.IsInRole("Read (Guest)") ||
            HttpContext.Current.User.IsInRole("Read (TelveVex only)") ||
            HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") ||
            HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)")
            )
            {
                lblNewReq.Visible = false;
                AddReq.Visible = false;
            }
            
        }

		/// <summary>
		/// Loads the requirements for the use-case ID held in Session and binds them. When the
		/// result is empty, a placeholder row is bound instead.
		/// </summary>
		private void BindGrid(string strSort){

            this.lblNewReq.Text = "add new Requirement...";

			// get the current record
			Int16 iPrio = 0;
			// CurrentUCID is read after UCID, so it wins when both are set. For example, UCID 4
			// and CurrentUCID 7 load use case 7. With neither key set, the ID stays 0.
			// Convert.ToInt16 throws for values outside the short range.
			if(Session["UCID"] != null)
				iPrio=(Convert.ToInt16(Session["UCID"]));
            
            if (Session["CurrentUCID"] != null)
				iPrio=(Convert.ToInt16(Session["CurrentUCID"]));
			
			DBSelect_.DBSelect db = new DBSelect_.DBSelect();
            DataSet dsCurProfile = db.GetAllNFRequirementsDS(iPrio);

            // A single blank row is added (the loop runs once) so the grid still draws its header.
            // Column 1's header then carries the message, and the other columns and row selection
            // are switched off.
            if (dsCurProfile.Tables[0].Rows.Count == 0)
            {
                for (int i = 0; i < 1; i++)
                {
                    DataRow dr = dsCurProfile.Tables[0].NewRow();
                    dsCurProfile.Tables[0].Rows.Add(dr);
                }

                this.PrettyDataGrid1.Columns[0].Visible = false;
                this.PrettyDataGrid1.Columns[2].Visible = false;
                this.PrettyDataGrid1.Columns[3].Visible = false;
                this.PrettyDataGrid1.Columns[5].Visible = false;
                this.PrettyDataGrid1.Columns[6].Visible = false;
                this.PrettyDataGrid1.RowSelectionEnabled = false;

                this.PrettyDataGrid1.Columns[1].HeaderText = "Currently no requirements stored. Please select the '+' symbol to add requirements!";
                this.PrettyDataGrid1.DataSource = dsCurProfile;
                this.PrettyDataGrid1.DataBind();

            }
            else
            {
                this.PrettyDataGrid1.AutoGenerateColumns = false;
                this.PrettyDataGrid1.DataSource = dsCurProfile;
                this.PrettyDataGrid1.DataBind();
                // Column 0 is hidden from the user but still holds the requirement ID that
                // EditCommand reads from Cells[0].
                this.PrettyDataGrid1.Columns[0].Visible = false;
            }
            
			// Clicking a row raises the Edit command, which reaches PrettyDataGrid1_EditCommand.
			this.PrettyDataGrid1.RowClickEventCommandName = "Edit";
		}

		public void PrettyDataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {

			// ToInt32 throws if the cell text is not a number.
			Session["reqID"] = Convert.ToInt32(e.Item.Cells[0].Text);
            // ReqType "NFR" and ReqFor "UC" tell the pop-up what kind of requirement reqID refers
            // to.
            Session["ReqType"] = "NFR";
            Session["ReqFor"] = "UC";
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx','big','width=670,height=425,resizable=yes','true');</script>");
		}
		private void PrettyDataGrid1_PageIndexChanged_1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			this.PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;

            BindGrid("RequirementID");

		}
		/// <summary>
		/// The sort state lives in ViewState, so it survives postbacks. A new column starts
		/// ascending, and a repeat click on the same column flips the direction. For example, Title
		/// gives "Title asc", then Title again gives "Title desc".
		/// </summary>
		private void PrettyDataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) {
			string SortField = (string)this.ViewState["Sort"];
			string SortDirection = (string)this.ViewState["Direction"];

			if (SortField != e.SortExpression) {
				SortField = e.SortExpression;
				SortDirection = "asc";
			} else {
				if (SortDirection == "asc")
					SortDirection = "desc";
				else
					SortDirection = "asc";
			}
			this.ViewState["Sort"] = SortField;
			this.ViewState["Direction"] = SortDirection;
			
			BindGrid(SortField + " " + SortDirection);
		}

		/// <summary>
		/// The script only runs in the browser after this response is complete. That means the
		/// Session values set below are already stored when the pop-up requests AddReqVolere.aspx.
		/// </summary>
		private void AddReq_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('AddReqVolere.aspx','big','width=670,height=405,resizable=yes','true');</script>");
            Session["ReqType"] = "NFR";
            Session["ReqFor"] = "UC";
            
            // Marks the add as a use-case requirement and clears the system flag and leftover
            // insert markers from earlier adds.
            Session["AddUCReq"] = "true";
            if (Session["AddSystemReq"] != null)
                Session.Remove("AddSystemReq");
            
            Session.Remove("InsertThroughMFC");
            
            Session.Remove("ReqInserted");
		}

		private string JSDeleteConfirm(){
			string strResult = "";

			string strScript = "";
			strScript += "<script language=JavaScript id='ConfirmDelete'>\n";
			strScript += Environment.NewLine;
			strScript += "function confirmDelete(result)";
			strScript += Environment.NewLine;
			strScript += "{";
			strScript += Environment.NewLine;
			strScript += "switch (result)";
			strScript += Environment.NewLine;
			strScript += "{";
			strScript += Environment.NewLine;
			strScript += "case 0:";
			strScript += Environment.NewLine;
			strScript += "" + strResult + " = 0";
			strScript += Environment.NewLine;
			strScript += "break;";
			strScript += "case 1:";
			strScript += Environment.NewLine;
			strScript += "" + strResult + " = 1";
			strScript += Environment.NewLine;
			strScript += "break;";
			strScript += Environment.NewLine;
			strScript += "}";
			strScript += Environment.NewLine;
			strScript += "}";
			strScript += "\n</script>";

			
			return strResult;
		}

		private void PrettyDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
			int iReqID;
			DBDelete_.DBDelete db = new DBDelete_.DBDelete();

			// DataKeys is indexed by the clicked row's ItemIndex, which gives that row's key
			// rather than a cell's text.
			iReqID = Convert.ToInt32(this.PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);	// Get current requirement ID
			
			db.DeleteRequirement(iReqID);	// Delete requirement

            // Rebinding reloads the list from the database, so the deleted row disappears.
            BindGrid("RequirementID");
			this.PrettyDataGrid1.RowClickEventCommandName = "Edit";

			
		}
		
		private void PrettyDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {

			try{
                if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item ||
                    e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem) {
                }
			} catch (Exception Err) {
				Session["ErrorMsg"] = Err.ToString();
				
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");

			}
		}
		public void Link_Click(Object sender, EventArgs e) {

			try{
			} catch (Exception Err) {
				Session["ErrorMsg"] = Err.ToString();
				
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");

			}
		}

		protected void BrowseButton_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			Session["ReqExplorerTarget"] = "UseCase";

			// Uses its own window name 'explorer', so it opens beside the 'big' pop-up instead of
			// replacing it.
			Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ReqExplorer.aspx','explorer','width=722,height=810,resizable=no, scrollbars=yes','true');</script>");

		}
	}
}

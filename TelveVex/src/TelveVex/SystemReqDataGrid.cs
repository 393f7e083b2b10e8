/*
 * User control that lists the current system's requirements and offers edit, add, delete and
 * browse actions on them. Page_Load binds the grid only on the first request but applies
 * role-based hiding on every request. The edit and add actions store the requirement ID, type and
 * owner in session and open a popup editor through written script. The browse button sets
 * Session["ReqExplorerTarget"] to "System" before opening ReqExplorer.aspx, which reads that key
 * to decide where a chosen requirement is copied or linked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DBUpdate_;
using DBSelect_;
using DBDelete_;

namespace TelveVex
{
	/// <summary>
	///		Summary description for SystemReqDataGrid.
	/// </summary>
	public class SystemReqDataGrid : System.Web.UI.UserControl
	{
		/// <summary>
		/// Column 0 holds the requirement ID, and the grid's DataKeys supply the key used for
		/// deletes.
		/// </summary>
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
		protected System.Web.UI.WebControls.Label BrowseLabel;
		protected System.Web.UI.WebControls.ImageButton BrowseButton;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;
		protected System.Web.UI.WebControls.Label lblNewReq;
		protected System.Web.UI.WebControls.ImageButton AddReq;
		protected System.Web.UI.WebControls.ImageButton DelReq;

		protected void Page_Load(object sender, System.EventArgs e)
		{

			try 
			{
				if( !Page.IsPostBack ) BindGrid( "RequirementID" );
				// Runs on postbacks too, so the column and add controls are hidden again for
				// restricted roles on every request.
				CheckUsersRole();
			}
			catch( System.Exception ex) 
			{
				Session["ErrorMsg"] = ex.ToString();
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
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
			PrettyDataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_EditCommand);
			PrettyDataGrid1.DeleteCommand +=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand);

			this.AddReq.Click += new System.Web.UI.ImageClickEventHandler(this.AddReq_Click);
			this.BrowseButton.Click += new System.Web.UI.ImageClickEventHandler(this.BrowseButton_Click);
		}
		#endregion

		/// <summary>
		/// Determine the user role and sets the controls on the page, editable and visible or not
		/// </summary>
		private void CheckUsersRole()
		{
			// Every role listed here loses column 6 of the grid. The roles in the next check also
			// lose the add-requirement controls.
			if(	HttpContext.Current.User.IsInRole("Read & Write") ||HttpContext.Current.User.IsInRole("Read & Write (TelveVex only)") || HttpContext.Current.User.IsInRole("Reqts only") || HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)") || HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") || HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)")
				|| HttpContext.Current.User.IsInRole("Read & Write (UC & Reqts only)"))
			{
				this.PrettyDataGrid1.Columns[6].Visible = false;
			}

			if(	HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)")|| HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") || HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)"))
			{
				this.lblNewReq.Visible = false;
				this.AddReq.Visible = false;
				
			}
		}

		#region Populate Grid
		/// <summary>
		/// Populate Grid
		/// </summary>
		/// <param name="strSort">The order of the rows</param>
		private void BindGrid( string strSort )
		{
		
			// Without Session["SystemName"] the whole control is hidden, and no query runs.
			lblNewReq.Text = "add new System Requirement...";
			
			string sysName = "";
			if(Session["SystemName"] != null) sysName = Session["SystemName"].ToString();
			if(sysName == "")
			{
				this.PrettyDataGrid1.Visible = false;
				this.AddReq.Visible = false;
				this.lblNewReq.Visible = false;
				this.BrowseButton.Visible = false;
				this.BrowseLabel.Visible = false;
				
				}
			else
			{

			DBSelect dbSelect = new DBSelect();
			int sysID = 0;
			sysID = dbSelect.GetSystemID(sysName);
			
			DataSet ds = dbSelect.GetAllSystemRequirementsDS(sysID);
			
			// An empty result gets one blank row (the loop runs once) so the header row renders.
			// Columns 1 and 4 stay visible, and column 1's header tells the user to add
			// requirements. Row selection is disabled for that blank row.
			if(ds.Tables[0].Rows.Count == 0)
			{
				for(int i=0; i<1;i++)
				{
					DataRow dr = ds.Tables[0].NewRow();
					
					ds.Tables[0].Rows.Add(dr);
				}
				this.PrettyDataGrid1.Columns[0].Visible = false;
				this.PrettyDataGrid1.Columns[2].Visible = false;
				this.PrettyDataGrid1.Columns[3].Visible = false;
				this.PrettyDataGrid1.Columns[5].Visible = false;
				this.PrettyDataGrid1.Columns[6].Visible = false;
				this.PrettyDataGrid1.RowSelectionEnabled = false; 
				this.PrettyDataGrid1.Columns[1].HeaderText = "Currently no requirements stored. Please select the '+' symbol to add requirements!";

				PrettyDataGrid1.DataSource = ds;
				PrettyDataGrid1.DataBind();
			}
			else
			{
				this.PrettyDataGrid1.AutoGenerateColumns = false;
			
				PrettyDataGrid1.DataSource = ds;
				PrettyDataGrid1.DataBind();
			}
			}
			 
		}
		#endregion

		#region "Edit, Delete and Sort"
		/// <summary>
		/// The Edit event is triggered when the user clicks the the Edit button.
		/// The session is set to manage the templates
		/// </summary>
		public void PrettyDataGrid1_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// Cells[0] is the hidden ID column. These three session keys tell EditReqVolere.aspx
			// which requirement to edit and that it belongs to the system.
			Session["reqID"] = Convert.ToInt32(e.Item.Cells[0].Text);
			Session["ReqType"] = "NFR";
			Session["ReqFor"] = "System";

			Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx','big','width=670,height=425,resizable=yes','true');</script>");

		}

		private void PrettyDataGrid1_PageIndexChanged_1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
  
			// The grid needs its data supplied again after the page index changes, so it is
			// rebound at once.
			PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;

			// Rebind the results to the datagrid.
			BindGrid("RequirementID");
		}


		private void PrettyDataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Same toggle as the explorer page: a repeated expression flips asc and desc, and a
			// new expression starts at asc.
			string sort = (string)ViewState["Sort"];
			string direction = (string)ViewState["Direction"];

			if ( sort != e.SortExpression	) 
			{
				sort = e.SortExpression;
				direction = "asc";
			}
			else
			{
				if ( direction == "asc" ) direction = "desc";
				else direction="asc";
			}

			ViewState["Sort"] = sort;
			ViewState["Direction"] = direction;
			BindGrid( sort + " " + direction );

		}
		#endregion
	
		private void AddReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["AddSystemReq"] = "true";

			// Response.Write only adds script to the response. The session keys set after it are
			// therefore still in place when the browser later requests AddReqVolere.aspx. Removing
			// InsertThroughMFC and ReqInserted keeps flags from an earlier insert out of this one.
			Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('AddReqVolere.aspx','big','width=670,height=405,resizable=yes','true');</script>");
			Session["ReqType"] = "NFR";
			Session["ReqFor"] = "System";
			Session.Remove("InsertThroughMFC");
			Session.Remove("ReqInserted");
			
		
		}
	
		
		private void PrettyDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) 
		{
			DBDelete dbDel= new DBDelete();
			// DataKeys is indexed by the clicked row's ItemIndex, which gives its stored
			// requirement ID. The grid is rebound afterwards so that the deleted row disappears.
			int row = Convert.ToInt32(this.PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
			dbDel.DeleteRequirement(row);

			BindGrid("RequirementID");			
		}

		protected void BrowseButton_Click(object sender, System.Web.UI.ImageClickEventArgs e){
		
				// ReqExplorer.aspx reads this key in its button handlers, so it must be set before
				// the explorer popup is used.
				Session["ReqExplorerTarget"] = "System";
				
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ReqExplorer.aspx','explorer','width=722,height=810,resizable=no, scrollbars=yes','true');</script>");
		}

	}
}

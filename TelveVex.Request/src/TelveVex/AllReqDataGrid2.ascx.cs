/*
 * User control listing the requirements selected for the service request whose ID is in Session
 * "CurrentServiceRequestID". Those rows are fetched through DBSelect and bound to PrettyDataGrid1.
 * The grid is bound on the first request only, but on every request the add controls are hidden
 * and each row's "checkAllReq" checkbox is ticked. Delete removes a requirement through DBDelete,
 * keyed by DataKeys, and rebinds. An item command stores the row's first cell in Session "ReqID"
 * and redirects to filterServices.aspx, which reads that key. Edit puts the ID and type flags in
 * session and opens EditReqVolere.aspx in a popup.
 */
namespace TelveVex
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using skmDataGrid;
	using ClassComponents;

	/// <summary>
	///		Summary description for AllReqDataGrid2.
	/// </summary>
	public class AllReqDataGrid2 : System.Web.UI.UserControl
	{
		
		#region PROPERTIES DISPLAY
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;
		protected System.Web.UI.WebControls.Label lblNewReq;
		protected System.Web.UI.WebControls.ImageButton AddReq;
		protected System.Web.UI.WebControls.ImageButton DelReq;
		#endregion
		#region PAGE_LOAD
		/// <summary>
		/// Any exception is traced, and a general message is written into the response instead of
		/// propagating.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if(!this.Page.IsPostBack)
				{
					this.BindGrid("RequirementID");
				}
				PrettyDataGrid1.RowSelectionEnabled = false;
				AddReq.Visible = false;
				lblNewReq.Visible = false;
				// Runs after binding on every request, so the checkboxes are ticked again even on
				// postbacks, where the grid is rebuilt from view state.
				CheckAllRequirements();
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred while loading the requirements.");
			}
		}
		#endregion

		#region OnInit override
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
			this.PrettyDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand);
			this.AddReq.Click += new System.Web.UI.ImageClickEventHandler(this.AddReq_Click);

		}
		#endregion
		#region BindGrid
		private void BindGrid(string strSort)
		{
			lblNewReq.Text = "add new Requirement...";
			// Without a session value the ID stays 0 and the requirements of request 0 are
			// queried.
			int currentsrid = 0;
			if(Session["CurrentServiceRequestID"] != null)
				currentsrid = Convert.ToInt32(Session["CurrentServiceRequestID"]);

			DBSelect_.DBSelect dbs = new DBSelect_.DBSelect();
			DataSet ds = dbs.GetSelectedRequirementsForServiceRequestDS(currentsrid);
				
			// With no rows, exactly one blank row is added (the loop runs once, for cnt 0) so the
			// grid still renders. Column 1's header then carries the message, and the other
			// columns are hidden.
			if(ds.Tables[0].Rows.Count == 0)
			{
				for (int cnt = 0; cnt < 1; cnt++)
				{
					DataRow row = ds.Tables[0].NewRow();
					ds.Tables[0].Rows.Add(row);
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
				PrettyDataGrid1.AutoGenerateColumns = false;
				PrettyDataGrid1.DataSource = ds; 
				PrettyDataGrid1.DataBind();
				// Column 0 is hidden but is still read by the edit and item-command handlers as
				// the requirement ID.
				PrettyDataGrid1.Columns[0].Visible=false;
			}

		}
		#endregion
		#region CheckAllRequirements
		private void CheckAllRequirements()
		{
			DataGridItemCollection dgsitems = PrettyDataGrid1.Items;
			for(int i=0; i<dgsitems.Count; i++)
			{
				CheckBox check = (CheckBox)dgsitems[i].FindControl("checkAllReq");
				if(check != null)
				{
					if(!check.Checked)
					{
						check.Checked = true;			
					}
				}
			}	
		}
		#endregion

		public void PrettyDataGrid1_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// Convert.ToInt32 throws if the first cell is not numeric. ReqType and ReqFor are
			// fixed to "NFR" and "UC" for the edit page.
			Session["reqID"] = Convert.ToInt32(e.Item.Cells[0].Text);
			Session["ReqType"] = "NFR";
			Session["ReqFor"] = "UC";
			Response.Write ("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx','big','width=670,height=425,resizable=yes','true');</script>");
			
		}

		private void PrettyDataGrid1_PageIndexChanged_1(object source, DataGridPageChangedEventArgs e)
		{
			PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;
			this.BindGrid("RequirementID");
		}

		/// <summary>
		/// Sort state lives in ViewState. A new expression starts ascending, and clicking the same
		/// one again flips it. Example: clicking "Name" twice yields "Name asc", then "Name desc".
		/// </summary>
		private void PrettyDataGrid1_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			
			String direction = (string)this.ViewState["Direction"];
			String expression = (string)this.ViewState["Sort"];
			if (expression != e.SortExpression)
			{
				expression = e.SortExpression;		
				direction = "asc";
				
			}
			else
			{
				if(direction == "asc")
					direction = "desc";
				else
					direction = "asc";
			}
			this.ViewState["Sort"] = expression;
			this.ViewState["Direction"] = direction;
			this.BindGrid(expression + " " + direction);
		}
		
		private void AddReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		private void PrettyDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DBDelete_.DBDelete dbd = new DBDelete_.DBDelete();
			// Reads the ID from DataKeys instead of the hidden cell.
			int delreqid = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
			dbd.DeleteReqWithinQuery(delreqid);
			this.BindGrid("RequirementID");

		}

		protected void PrettyDataGrid1_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The ID is stored as a string. filterServices converts it back with Convert.ToInt32.
			string str =e.Item.Cells[0].Text.ToString();
			Session["ReqID"] = str;
			Response.Redirect("filterServices.aspx");

		}
	}
}

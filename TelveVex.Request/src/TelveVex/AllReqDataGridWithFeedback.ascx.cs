/*
 * Shows the requirements selected for the current service request in a grid loaded through
 * DBSelect. Unlike the XML-backed variant, it keeps the add button and label visible on every
 * load. An empty result gets one blank row, with columns 0, 2, 3, 5 and 6 hidden so the column 1
 * header can show the empty-state message. A filled result hides column 0 after binding. Editing
 * passes the row's id to a popup through session, and deleting removes by grid data key and then
 * rebinds.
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
	using System.Data.OleDb;

	/// <summary>
	///		Summary description for AllReqDataGridFromServices.
	/// </summary>
	public class AllReqDataGridFromServices : System.Web.UI.UserControl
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
				// Binding happens on the first request only, and postbacks rely on view state for
				// the grid's rows.
				if(!this.Page.IsPostBack)
					BindGrid("RequirementID");
				PrettyDataGrid1.RowSelectionEnabled = false;
				// These are set on every load, so the add controls stay visible.
				AddReq.Visible = true;
				lblNewReq.Visible = true;
			}
			catch(Exception E)
			{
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

		private void BindGrid(string strSort)
		{
			lblNewReq.Text = "add new Requirement...";
			int i=0;
			// When the session entry is missing, id 0 is passed to the database query.
			if(Session["CurrentServiceRequestID"] != null)
				i = Convert.ToInt32(Session["CurrentServiceRequestID"]);

			DBSelect db = new DBSelect();
			DataSet ds = db.GetSelectedRequirementsForServiceRequestDS(i);

			if (ds.Tables[0].Rows.Count == 0 )
			{
				// The loop adds exactly one blank row so the grid still renders with its header
				// text.
				for (int j=0; j < 1; j++)
				{
					DataRow dr = ds.Tables[0].NewRow();
					ds.Tables[0].Rows.Add(dr);
				}

				// Columns 4 and 1 stay visible here, and column 1 carries the message.
				PrettyDataGrid1.Columns[0].Visible = false;
				PrettyDataGrid1.Columns[2].Visible = false;
				PrettyDataGrid1.Columns[3].Visible = false;
				PrettyDataGrid1.Columns[5].Visible = false;
				PrettyDataGrid1.Columns[6].Visible = false;
				
				PrettyDataGrid1.RowSelectionEnabled = false; 
				PrettyDataGrid1.HeaderStyle.HorizontalAlign = HorizontalAlign.Center; 
				PrettyDataGrid1.Columns[1].HeaderText="Currently no requirements selected for service request.";			
				PrettyDataGrid1.DataSource=ds;
				PrettyDataGrid1.DataBind();		
			}
			else
			{
				PrettyDataGrid1.AutoGenerateColumns = false;
				PrettyDataGrid1.DataSource=ds;
				PrettyDataGrid1.DataBind();		
				// Column 0 holds the id that the edit handler reads but the user never sees.
				PrettyDataGrid1.Columns[0].Visible = false;
			}
		}

		#endregion

		#region Events

		public void PrettyDataGrid1_EditCommand(Object source, DataGridCommandEventArgs e)
		{
			// Reads the id from the hidden column 0; empty text makes Convert.ToInt32 throw.
			Session["reqID"] = Convert.ToInt32(e.Item.Cells[0].Text);
			
			Session["ReqType"]="NFR";
			Session["ReqFor"]="UC";			
            
			Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx','big','width=670,height=425,resizable=yes','true');</script>");
		}

		private void PrettyDataGrid1_PageIndexChanged_1(object source, DataGridPageChangedEventArgs e)
		{
			PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;
			BindGrid("RequirementID");
		}

		/// <summary>
		/// A new sort expression starts at "asc" and a repeat toggles the direction; both values
		/// persist in ViewState.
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
		/// Rows are located through DataKeys by their index on the current page, and the rebind
		/// afterwards refreshes the grid.
		/// </summary>
		private void PrettyDataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			DBDelete db = new DBDelete();
			int reqID = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
			
			db.DeleteReqWithinQuery(reqID);
			BindGrid("RequirementID");
		}
		#endregion

	}
}

/*
 * Lists the requirements selected for the current service request in a grid, with a delete action
 * on each row. On first load BindGrid finds the service request from session and binds its
 * requirements. If there are none, it binds a single empty row and turns the header into a
 * message. The delete handler removes a row by its data key and rebinds. The sort handler keeps
 * the column and direction in ViewState and passes them on to BindGrid.
 */
namespace TelveVex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Zusammenfassende Beschreibung für AllReqDataGrid.
	/// </summary>
	public class AllReqDataGrid : System.Web.UI.UserControl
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
				// Binds only on the first request. On postbacks the grid is restored from view
				// state, and the delete handler rebinds on its own.
				if (!Page.IsPostBack) BindGrid("RequirementID");
				
				// Runs on every request, postbacks included, so row selection, the add button and
				// its label stay hidden even though BindGrid sets the label text.
				PrettyDataGrid1.RowSelectionEnabled = false;
				AddReq.Visible = false;

				lblNewReq.Visible = false;
			}
			catch (Exception ex)
			{
				// Traces the full exception and writes only a generic message to the response.
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred while loading the requirements.");
			}


						
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: Dieser Aufruf ist für den ASP.NET Web Form-Designer erforderlich.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf 
		///		nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{    
			this.PrettyDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(PrettyDataGrid1_DeleteCommand);
			this.AddReq.Click += new System.Web.UI.ImageClickEventHandler(AddReq_Click);
		}

		/// <summary>
		/// A CurrentQueryID in session takes precedence and is mapped to its service request
		/// through the database. Otherwise CurrentServiceRequestID is used directly. If neither is
		/// set, the id stays 0.
		/// </summary>
		private void BindGrid(string strSort)
		{
			lblNewReq.Text = "add new Requirement...";
			int servicerequestid = 0;
			DBSelect_.DBSelect dbSelect = new DBSelect_.DBSelect();
			
			if(Session["CurrentQueryID"] != null)
			{
				servicerequestid = dbSelect.GetServiceRequestIDForQuery(Convert.ToInt32(Session["CurrentQueryID"]));
			}
			else if(Session["CurrentServiceRequestID"] != null) servicerequestid = Convert.ToInt32(Session["CurrentServiceRequestID"]);
			
			DataSet dsSelRequirements = dbSelect.GetSelectedRequirementsForServiceRequestDS(servicerequestid);
			
			// With no rows, one empty row is added so the grid still renders. Columns 0, 2, 3, 5
			// and 6 are hidden, and column 1's header carries the "no requirements" message.
			if (dsSelRequirements.Tables[0].Rows.Count == 0)
			{
				for (int rows = 0; rows < 1; rows++)
				{
					DataRow myRow = dsSelRequirements.Tables[0].NewRow();
					dsSelRequirements.Tables[0].Rows.Add(myRow);
				}

				PrettyDataGrid1.Columns[0].Visible = false;
				PrettyDataGrid1.Columns[2].Visible = false;
				PrettyDataGrid1.Columns[3].Visible = false;
				PrettyDataGrid1.Columns[5].Visible = false;
				PrettyDataGrid1.Columns[6].Visible = false;
				PrettyDataGrid1.RowSelectionEnabled = false;
				PrettyDataGrid1.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
				PrettyDataGrid1.Columns[1].HeaderText = "Currently no requirements selected for service request.";
				PrettyDataGrid1.DataSource = dsSelRequirements;
				PrettyDataGrid1.DataBind();

			}
			else
			{
				PrettyDataGrid1.AutoGenerateColumns = false;
				PrettyDataGrid1.DataSource = dsSelRequirements;
				PrettyDataGrid1.DataBind();
				// Column 0 is hidden but kept; EditCommand reads the requirement ID from its cell
				// text.
				PrettyDataGrid1.Columns[0].Visible = false;
				
			}
		}

		/// <summary>
		/// Stores the requirement ID and two fixed flags in session, then writes a script that
		/// opens EditReqVolere.aspx in a window named 'big'.
		/// </summary>
		public void PrettyDataGrid1_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// Reads the ID from the hidden first cell. This throws for the blank placeholder row.
			Session["reqID"] = Convert.ToInt32(e.Item.Cells[0].Text);
			Session["ReqType"] = "NFR";
			Session["ReqFor"] = "UC";
			Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx','big','width=670,height=425,resizable=yes','true');</script>"); 		
		}
		
		private void PrettyDataGrid1_PageIndexChanged_1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index is set before rebinding so that the grid renders that page.
			PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;
			BindGrid("RequirementID");
		}

		private void PrettyDataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking a new column starts at "asc". Clicking the same column again toggles it:
			// asc, then desc, then asc.
			string sortBy = (string)ViewState["Sort"];
			string sortDir = (string)ViewState["Direction"];
      
			// Test if we are resorting on the same column. If so change direction
			if(sortBy != e.SortExpression) 
			{
				sortBy = e.SortExpression;
				sortDir = "asc";
			}
			else 
			{
				if (sortDir == "asc")
					sortDir = "desc" ;
				else
					sortDir = "asc" ;
			}      
			// Save it for preservation     
			ViewState["Sort"] = sortBy;   
			ViewState["Direction"] = sortDir;
			// Run the query with the new sort rule
			BindGrid(sortBy + " " + sortDir);	
		}


		private void AddReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		private void PrettyDataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DBDelete_.DBDelete dbDelete = new DBDelete_.DBDelete();
			// Looks up the ID through DataKeys by item index rather than from cell text.
			int reqid = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
			dbDelete.DeleteReqWithinQuery(reqid);
			// Rebinds so the deleted row disappears. Once the last row is gone, BindGrid shows the
			// placeholder row.
			BindGrid("RequirementID");

		}

	}
}

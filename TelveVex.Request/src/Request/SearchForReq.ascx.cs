/*
 * Shows two grids, one of the actions picked for the service request kept in session and one of
 * the requirements for a chosen action. On first load it binds the action grid. It then binds the
 * requirement grid for the action already held in session "acid", or shows a prompt row. Picking
 * an action stores its key in "acid", asks the database for a string kept in "NLang", and rebinds
 * the requirement grid filtered by that string. Errors during load or selection put the message in
 * session "ErrorMsg" and redirect to the error page.
 */
namespace Request
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for SearchForReq.
	/// </summary>
	public class ActionDataGrid1 : System.Web.UI.UserControl
	{



		protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid2;
		protected bool selected;
		protected bool methodCalled;

		protected bool enableAutoGenerateColumn;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (!Page.IsPostBack)
				{
                    // Turned off before binding so the requirement grid does not act on row clicks
                    // until it has real data.
                    PrettyDataGrid2.RowSelectionEnabled = false;
					BindDataGrid();
					// An action chosen on an earlier request is reused here; BindGrid itself falls
					// back to BindGrid2 when "NLang" is missing.
					if(Session["acid"] != null)
						BindGrid("RequirementID");
					else
					{
						BindGrid2();
					}
				}

			}
			catch( Exception exc)
			{
				// The message travels in session because the redirect starts a new request to
				// ErrorPage.aspx.
				Session["ErrorMsg"] = exc.Message;
				Response.Redirect("ErrorPage.aspx");
			
			}

		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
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
			this.PrettyDataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_SelectItem);

		}
		#endregion

		/// <summary>
		/// Returns 0 when no use case is in session.
		/// </summary>
		private int GetCurrentUseCaseID()
		{
			int currentUseCaseID =0;
			if(Session["SelectedUCID"] != null)
				currentUseCaseID = Convert.ToInt32(Session["SelectedUCID"]);
			return currentUseCaseID;
		}

		public void BindDataGrid()
		{


			// With no service request in session the query runs with ID 0.
			int SrvReqID = 0;
			if(Session["CurrentServiceRequestID"] != null)
				SrvReqID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
			DBSelect_.DBSelect db = new DBSelect_.DBSelect();
			DataSet ds = db.GetAllSelectedActionDS(SrvReqID);
			// An empty result gets one blank row so the grid still renders its header. Column 3's
			// header then shows the notice, and the other columns and row selection are switched
			// off.
			if (ds.Tables[0].Rows.Count == 0)
			{
				// The loop runs exactly once, adding a single row.
				for (int i = 0; i< 1 ; i++)
				{
					DataRow dr= ds.Tables[0].NewRow();
					ds.Tables[0].Rows.Add(dr);
				}
                PrettyDataGrid1.Columns[0].Visible = false;
                PrettyDataGrid1.Columns[1].Visible = false;
                PrettyDataGrid1.Columns[2].Visible = false;
                PrettyDataGrid1.Columns[4].Visible = false;
                PrettyDataGrid1.Columns[5].Visible = false;
                PrettyDataGrid1.RowSelectionEnabled = false;
                PrettyDataGrid1.Columns[3].Visible = true;
				PrettyDataGrid1.Columns[3].HeaderText = "Currently no actions selected for service request.";
                PrettyDataGrid1.DataSource = ds;
                PrettyDataGrid1.DataBind();
			}
			else
			{
				// A non-empty result is bound as is, with the table renamed and the grid's own
				// column list kept in place of generated columns.
				ds.Tables[0].TableName = "action";
                PrettyDataGrid1.AutoGenerateColumns = false;
                PrettyDataGrid1.DataSource = ds;
                PrettyDataGrid1.DataBind();
			}




		}


		/// <summary>
		/// Wired to ItemCommand in InitializeComponent, so any command raised from a row of the
		/// action grid comes here.
		/// </summary>
		public void PrettyDataGrid1_SelectItem(object source, DataGridCommandEventArgs e)
		{
			try
			{
				DBSelect_.DBSelect db = new DBSelect_.DBSelect();

				// DataKeys is indexed by the row's position on the current page, which is what
				// ItemIndex gives.
				int ID= Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
				PrettyDataGrid1.SelectedIndex = e.Item.DataSetIndex;
				Session["acid"] = ID;
				if(Session["acid"] != null)
				{
					int UseCaseID = GetCurrentUseCaseID();
					string strSelectAction = "";
					// The string returned for the current use case (0 when none is in session) and
					// this action is saved as "NLang", the filter BindGrid passes to
					// GetSelectedActionReqDS.
					strSelectAction = db.GetSelectAction(UseCaseID, Convert.ToInt32(Session["acid"]));
					Session["NLang"] = strSelectAction;
					BindGrid("RequirementID");
				}
				// Marks in session that a row has been picked, for other pages to read.
				Session["DataGridSelected"] = "true";
			}

			catch(Exception exc)
			{
				Session["ErrorMsg"] = exc.Message;
				Response.Redirect("ErrorPage.aspx");

			}

		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			// The guard keeps the Start popup script from being emitted twice when the control
			// shows up more than once on a page. Because the text passes through string.Format,
			// each doubled brace in it comes out as a single brace in the script.
			if(!Page.IsClientScriptBlockRegistered("OpenNewWin"))

				Page.RegisterClientScriptBlock("OpenNewWin", 
					string.Format(@"<script language=""JavaScript"">
				<!--
				function Start(page,w,h) 
				{{
					OpenWin = this.open(page, '_blank','toolbar=no,menubar=no,' +
						'location=no,scrollbars=no,resizable=no,' +
						'directories=no,status=no,width='+w+',height='+h+'');    
					}}
				
				// -->
				</script>"));
		}

		/// <summary>
		/// Queries requirements with an empty filter string and binds the grid only when no rows
		/// come back, showing the prompt to pick an action.
		/// </summary>
		private void BindGrid2()
		{
			

					int SrvReqID = 0;
					if(Session["CurrentServiceRequestID"] != null)
						SrvReqID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
					DBSelect_.DBSelect db = new DBSelect_.DBSelect();
					string nlang = "";
					DataSet ds = db.GetSelectedActionReqDS(SrvReqID,nlang);
					if (ds.Tables[0].Rows.Count == 0)
					{
						for (int i = 0; i< 1 ; i++)
						{
							DataRow dr= ds.Tables[0].NewRow();
							ds.Tables[0].Rows.Add(dr);
						}
						PrettyDataGrid2.Columns[0].Visible = false;
						PrettyDataGrid2.Columns[2].Visible = false;
						PrettyDataGrid2.Columns[3].Visible = false;
						PrettyDataGrid2.Columns[5].Visible = false;
						PrettyDataGrid2.Columns[6].Visible = false;
                        PrettyDataGrid2.RowSelectionEnabled = false;
						PrettyDataGrid2.Columns[1].HeaderText = "Please select an action to view selected requirements!";
						PrettyDataGrid2.DataSource = ds;
						PrettyDataGrid2.DataBind();
					}
		}



		/// <summary>
		/// Reads the filter from session "NLang". When it is present, the grid shows either a
		/// notice row or the requirements with columns 1 to 3 visible. Column 6 stays hidden, and
		/// column 0 is hidden once binding is done. When "NLang" is missing, it hands over to
		/// BindGrid2.
		/// </summary>
		private void BindGrid(string strSort) 
		{
			

					int SrvReqID = 0;
					if(Session["CurrentServiceRequestID"] != null)
						SrvReqID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
					DBSelect_.DBSelect db = new DBSelect_.DBSelect();
			        if(Session["NLang"] != null)
					{
						DataSet ds = db.GetSelectedActionReqDS(SrvReqID,Session["NLang"].ToString());
						if (ds.Tables[0].Rows.Count == 0)
						{
							for (int i = 0; i< 1 ; i++)
							{
								DataRow dr= ds.Tables[0].NewRow();
								ds.Tables[0].Rows.Add(dr);
							}
							PrettyDataGrid2.Columns[0].Visible = false;
							PrettyDataGrid2.Columns[2].Visible = false;
							PrettyDataGrid2.Columns[3].Visible = false;
							PrettyDataGrid2.Columns[5].Visible = false;
							PrettyDataGrid2.Columns[6].Visible = false;
							PrettyDataGrid2.RowSelectionEnabled = false;
							PrettyDataGrid2.Columns[1].HeaderText = "Currently no requirements selected for this action.";
							PrettyDataGrid2.DataSource = ds;
							PrettyDataGrid2.DataBind();
						}
						else
						{
							PrettyDataGrid2.Columns[1].HeaderText= "ID";
							PrettyDataGrid2.Columns[1].Visible = true;
							PrettyDataGrid2.Columns[2].Visible = true;
							PrettyDataGrid2.Columns[3].Visible = true;
							PrettyDataGrid2.Columns[6].Visible = false;
							PrettyDataGrid2.AutoGenerateColumns = false;
							PrettyDataGrid2.DataSource = ds;
							PrettyDataGrid2.DataBind();
							PrettyDataGrid2.Columns[0].Visible = false;
						}
					}
					else if(Session["NLang"] == null )
					{
						BindGrid2();
					}
		}



		public bool EnableAutoGenerateColumn
		{
			get{return enableAutoGenerateColumn;}
			set{enableAutoGenerateColumn = value;}
		}
		
		private void PrettyDataGrid2_PageIndexChanged_1(object source, DataGridPageChangedEventArgs e)
		{
           PrettyDataGrid2.CurrentPageIndex = e.NewPageIndex;
			// Reload the dataset and bind to the grid.
			BindGrid("RequirementID");
		}

		/// <summary>
		/// The sort expression and direction persist in ViewState, so both start as null on the
		/// first sort. For example, clicking "Name" gives "Name asc", clicking it again gives "Name
		/// desc", and a third click gives "Name asc" again. Switching to another column always
		/// restarts at "asc".
		/// </summary>
		private void PrettyDataGrid2_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			
			// get the sort expression and sort direction from the view state

			string SrtExprssn = (string) ViewState["Sort"];
			string SrtDirection = (string) ViewState["Direction"];

			// check to see if the sort expression is the same as the last time; if not then sort direction should be
			// set to 'asc' for ascending sort order
			if (SrtExprssn != e.SortExpression)
			{
				SrtExprssn = e.SortExpression;
				SrtDirection = "asc";
			}
			else
				// if the sort expression is the same then set the sort order to descending
				if (SrtDirection == "asc")
				SrtDirection = "desc";
			else
				SrtDirection = "asc";

			// Save the new direction expression to viewstate
			ViewState["Sort"] = SrtExprssn;
			ViewState["Direction"] = SrtDirection;

			// Relaod the dataset and bind it to the grid
			BindGrid(SrtExprssn + " " + SrtDirection);
		}

		private void PrettyDataGrid2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckBox ck =(CheckBox) sender;
			Server.Transfer("", true);
			
			
		
		}

		private void Check_Clicked(object sender, EventArgs e)
		{
			Session["methodCalled"] = "1";
			
			
		}


		private void AReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
         
			
			// SelectedIndex stays -1 until a row of the action grid has been picked. In that case
			// the popup opens message3.aspx; otherwise it opens the add-requirement page.
			if(PrettyDataGrid1.SelectedIndex == -1)
				
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('message3.aspx','big','width=670,height=405,resizable=yes','true');</script>");
			else
					Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('AddReqVolere.aspx','big','width=670,height=405,resizable=yes','true');</script>");
			
			
			// Marks the request as coming from this path and clears the markers the other
			// add-requirement paths leave, so the popup page sees only this one.
			Session["ReqFor"] = "NC";
			if(Session["AddSystemReq"] != null)
				Session.Remove("AddSystemReq");
			if(Session["AddUCReq"] != null)
				Session.Remove("AddUCReq");
			Session.Remove("InsertThroughMFC");
			Session.Remove("ReqInserted");
		}

	}
}

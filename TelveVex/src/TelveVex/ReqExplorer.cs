/*
 * Lets the user browse requirements from three sources (the current system, a chosen use case and
 * a chosen action) and copy, link or open one of them into the target named by
 * Session["ReqExplorerTarget"]. On first load the system grid and the use-case list are bound.
 * Picking a use case rebinds the action list and the use-case grid, and that in turn rebinds the
 * action grid. All three grids share one ItemDataBound handler, which stamps each row's
 * requirement ID onto its image buttons, and one EditCommand handler. ImageButton_Click reads that
 * ID plus several session keys and then redirects to a success or failure page.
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
using TelveVex;

namespace TelveVex
{
	/// <summary>
	///		Summary description for ReqExplorer.
	/// </summary>
	public class ReqExplorer : System.Web.UI.Page
	{

		/// <summary>
		/// Shows the current system's requirements. ImageButton_Click also compares a button's grid
		/// against this field to tell which source grid was clicked.
		/// </summary>
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
		protected System.Web.UI.WebControls.Label Label4;
		/// <summary>
		/// Filled from UCNamesDataSource. Its first item is always the inserted placeholder, so
		/// index 0 means no use case has been chosen.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList UseCaseList;
		/// <summary>
		/// Its first select parameter receives the current system ID before UseCaseList is bound.
		/// </summary>
		protected System.Web.UI.WebControls.SqlDataSource UCNamesDataSource;
		/// <summary>
		/// Shows the functional and non-functional requirements of the use case picked in
		/// UseCaseList.
		/// </summary>
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid2;
		protected System.Web.UI.WebControls.Label Label3;
		/// <summary>
		/// Filled from ActionNameslDataSource. Index 0 is an inserted placeholder, so only a later
		/// index names a real action.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ActionsList;
		/// <summary>
		/// Its first select parameter receives the selected use case's value before ActionsList is
		/// bound.
		/// </summary>
		protected System.Web.UI.WebControls.SqlDataSource ActionNameslDataSource;
		/// <summary>
		/// Shows the requirements of the action picked in ActionsList.
		/// </summary>
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid3;



		/// <summary>
		/// Binding happens only on the first request. On postbacks the grids and lists keep their
		/// state, and only the change handlers rebind them.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try 
			{
				
			

				if( !Page.IsPostBack ) 
				{
					BindSystemGrid( "RequirementID" );

					// Row clicks raise the "Edit" command, so clicking anywhere on a row reaches
					// PrettyDataGrid1_EditCommand through the handlers wired in
					// InitializeComponent.
					PrettyDataGrid1.RowClickEventCommandName = "Edit";
					PrettyDataGrid2.RowClickEventCommandName = "Edit";
					PrettyDataGrid3.RowClickEventCommandName = "Edit";


				}
			}
			catch( System.Exception ex) 
			{
				// The exception text goes into session and ErrorPage.aspx opens in a popup, so the
				// page still renders instead of failing.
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
			// InitializeComponent runs before base.OnInit, so the event handlers are attached
			// before any later page event can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
	
			
			this.PrettyDataGrid1.ItemDataBound +=new System.Web.UI.WebControls.DataGridItemEventHandler(PrettyDataGrid1_ItemDataBound);
			this.PrettyDataGrid2.ItemDataBound +=new System.Web.UI.WebControls.DataGridItemEventHandler(PrettyDataGrid1_ItemDataBound);
			this.PrettyDataGrid3.ItemDataBound +=new System.Web.UI.WebControls.DataGridItemEventHandler(PrettyDataGrid1_ItemDataBound);
			this.PrettyDataGrid1.EditCommand +=new System.Web.UI.WebControls.DataGridCommandEventHandler(PrettyDataGrid1_EditCommand);
			this.PrettyDataGrid2.EditCommand +=new System.Web.UI.WebControls.DataGridCommandEventHandler(PrettyDataGrid1_EditCommand);
			this.PrettyDataGrid3.EditCommand +=new System.Web.UI.WebControls.DataGridCommandEventHandler(PrettyDataGrid1_EditCommand);
			this.UseCaseList.SelectedIndexChanged +=new System.EventHandler(UseCaseList_SelectedIndexChanged);
			this.ActionsList.SelectedIndexChanged +=new System.EventHandler(ActionsList_SelectedIndexChanged);
			
		}
		#endregion

		


		#region Populate Grid
		/// <summary>
		///  Populate Grid
		/// </summary>
		/// <param name="strSort">The order of the rows</param>
		protected void BindSystemGrid( string strSort )
		{

			// Does nothing without Session["SystemName"]: the grid and both lists then stay
			// unbound.
			DBSelect dbSelect = new DBSelect();
			int sysID = 0;

			if(Session["SystemName"] != null)
			{
				sysID = dbSelect.GetSystemID(Session["SystemName"].ToString());
				DataSet ds = dbSelect.GetAllSystemRequirementsDS(sysID);
				
				//Set the use case list to the current system
				UCNamesDataSource.SelectParameters[0].DefaultValue =  Convert.ToString(sysID);
				// The list must be data-bound before the placeholder is inserted; otherwise the
				// binding would replace the inserted item.
				UseCaseList.DataBind();

				//Insert the default rows
				UseCaseList.Items.Insert(0, "[Select a Use Case]");
				// ActionsList is not bound here, so this placeholder is its only item until a use
				// case is picked.
				ActionsList.Items.Insert(0, "[No Use Case selected...]");


				//Set the useCases list focus on the [Select a Use Case] entry
				UseCaseList.SelectedValue = "[Select a Use Case]";

				// An empty result still gets one blank row so that the grid renders a header.
				// Every column except column 1 is hidden, and column 1's header carries the
				// message. Row selection is turned off because the row has no data.
				if(ds.Tables[0].Rows.Count == 0)
				{
						    
					ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());		
					this.PrettyDataGrid1.Columns[0].Visible = false;
					this.PrettyDataGrid1.Columns[2].Visible = false;
					this.PrettyDataGrid1.Columns[3].Visible = false;
					this.PrettyDataGrid1.Columns[4].Visible = false;
					this.PrettyDataGrid1.Columns[5].Visible = false;
					this.PrettyDataGrid1.Columns[6].Visible = false;

					this.PrettyDataGrid1.RowSelectionEnabled = false; 
					this.PrettyDataGrid1.Columns[1].HeaderText = "No system requirements!";

					PrettyDataGrid1.DataSource = ds;
					PrettyDataGrid1.DataBind();
				}
				else
				{
					// Column 0 holds the requirement ID. It stays hidden but still renders cell
					// text, which the ItemDataBound and EditCommand handlers read.
					this.PrettyDataGrid1.Columns[0].Visible = false;
					this.PrettyDataGrid1.AutoGenerateColumns = false;
					this.PrettyDataGrid1.RowSelectionEnabled = true;
					
					PrettyDataGrid1.DataSource = ds;
					PrettyDataGrid1.DataBind();
				}
				
			}
		}

		/// <summary>
		/// Rebinds ActionsList for the selected use case and resets it to "[Select an Action]". It
		/// then fills PrettyDataGrid2 and finishes by rebinding the action grid. The action grid
		/// now sees the reset placeholder as its selection.
		/// </summary>
		protected void BindUCGrid( string strSort )
		{

			DBSelect dbSelect = new DBSelect();
			DataSet ds = new DataSet();
			DataSet ds2 = new DataSet();

			ActionNameslDataSource.SelectParameters[0].DefaultValue =  Convert.ToString(UseCaseList.SelectedValue);
			ActionsList.DataBind();

			ActionsList.Items.Insert(0, "[Select an Action]");
			ActionsList.SelectedValue = "[Select an Action]";


			// With the placeholder use case (index 0) no query runs, so ds has no tables and the
			// empty-message branch below is taken.
			if(UseCaseList.SelectedIndex != 0)
			{
				ds = dbSelect.GetAllRequirementsDS(Convert.ToInt32(UseCaseList.SelectedValue));
				ds2 = dbSelect.GetAllNFRequirementsDS(Convert.ToInt32(UseCaseList.SelectedValue));
				// Merge folds the non-functional requirement rows into ds. Tables with the same
				// name end up as one table, so both kinds can show in a single grid.
				ds.Merge(ds2);
					
			}
				if(ds.Tables.Count == 0)
				{
					ds.Tables.Add(new DataTable());
					ds.Tables[0].NewRow();
					
					this.PrettyDataGrid2.Columns[0].Visible = false;
					this.PrettyDataGrid2.Columns[2].Visible = false;
					this.PrettyDataGrid2.Columns[3].Visible = false;
					this.PrettyDataGrid2.Columns[4].Visible = false;
					this.PrettyDataGrid2.Columns[5].Visible = false;
					this.PrettyDataGrid2.Columns[6].Visible = false;
					this.PrettyDataGrid2.RowSelectionEnabled = false; 
					
					this.PrettyDataGrid2.Columns[1].HeaderText = "No requirements for this use case!";

					PrettyDataGrid2.DataSource = ds;
					PrettyDataGrid2.DataBind();
				}
				else
				{
					// Columns 2 to 6 may have been hidden by an earlier empty result, so they are
					// made visible again before a real list is bound.
					if(UseCaseList.SelectedIndex != 0)
					{
						this.PrettyDataGrid2.Columns[0].Visible = false;
						this.PrettyDataGrid2.Columns[1].HeaderText = "ID";
						this.PrettyDataGrid2.Columns[2].Visible = true;
						this.PrettyDataGrid2.Columns[3].Visible = true;
						this.PrettyDataGrid2.Columns[4].Visible = true;
						this.PrettyDataGrid2.Columns[5].Visible = true;
						this.PrettyDataGrid2.Columns[6].Visible = true;
						this.PrettyDataGrid2.AutoGenerateColumns = false;
						this.PrettyDataGrid2.RowSelectionEnabled = true;
				
						PrettyDataGrid2.DataSource = ds;
						PrettyDataGrid2.DataBind();
				}
					
				}
			BindActionGrid("RequirementID");
		}
		
		/// <summary>
		/// Looks up requirements by the selected action's display text, not by its value, so the
		/// placeholder text is passed as well when no action is chosen.
		/// </summary>
		protected void BindActionGrid( string strSort )
		{

			DBSelect dbSelect = new DBSelect();
			DataSet ds = new DataSet();
		
			ds = dbSelect.GetActionReqDS(ActionsList.SelectedItem.Text);
			// Only Tables[0] is checked, so an empty result shows the message "No requirements for
			// this action!" in column 1, with the other columns hidden.
			if(ds.Tables[0].Rows.Count == 0)
			{
				ds.Tables.Add(new DataTable());
				ds.Tables[0].NewRow();
					
				
				this.PrettyDataGrid3.Columns[0].Visible = false;
				this.PrettyDataGrid3.Columns[2].Visible = false;
				this.PrettyDataGrid3.Columns[3].Visible = false;
				this.PrettyDataGrid3.Columns[4].Visible = false;
				this.PrettyDataGrid3.Columns[5].Visible = false;
				this.PrettyDataGrid3.Columns[6].Visible = false;
				this.PrettyDataGrid3.RowSelectionEnabled = false; 
					
				this.PrettyDataGrid3.Columns[1].HeaderText = "No requirements for this action!";

				PrettyDataGrid3.DataSource = ds;
				PrettyDataGrid3.DataBind();
			}
			else
			{
				// When the placeholder action is selected, the grid is not rebound and keeps what
				// it last showed.
				if(ActionsList.SelectedIndex != 0)
				{
					this.PrettyDataGrid3.Columns[0].Visible = false;
					this.PrettyDataGrid3.Columns[1].HeaderText = "ID";
					this.PrettyDataGrid3.Columns[2].Visible = true;
					this.PrettyDataGrid3.Columns[3].Visible = true;
					this.PrettyDataGrid3.Columns[4].Visible = true;
					this.PrettyDataGrid3.Columns[5].Visible = true;
					this.PrettyDataGrid3.Columns[6].Visible = true;
					this.PrettyDataGrid3.AutoGenerateColumns = false;
					this.PrettyDataGrid3.RowSelectionEnabled = true;
				
					PrettyDataGrid3.DataSource = ds;
					PrettyDataGrid3.DataBind();
				}
					
			}
			
		}

		#endregion


		#region "Edit button and Sort"
		/// <summary>
		/// The Edit event is triggered when the user clicks the the Edit button.
		/// The DataGrid that contains the clicked button is determined and session
		/// is set to manage the templates
		/// </summary>
		public void PrettyDataGrid1_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// Cells[0] is the hidden ID column, so its text is the clicked row's requirement ID. A
			// blank placeholder row would make Convert.ToInt32 throw here.
			Session["reqID"] = Convert.ToInt32(e.Item.Cells[0].Text);
		

			// The same handler serves all three grids, so the source decides the session code
			// ("System", "UC" or "NC") and the ReqExplorerSource query value ("System", "UseCase"
			// or "Action").
			if(source == PrettyDataGrid1)
			{
				Session["ReqFor"] = "System";
			}
			else if(source == PrettyDataGrid2)
			{
				Session["ReqFor"] = "UC";
			}
			else if(source == PrettyDataGrid3)
			{
				Session["ReqFor"] = "NC";
			}

			// The popup is opened by script written into the response. The session values set
			// above are already stored when the browser requests EditReqVolere.aspx.
			Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx?ReqExplorerSource=" + (source == PrettyDataGrid1 ? "System" : source == PrettyDataGrid2 ? "UseCase" : "Action") + "','','width=670,height=425,resizable=yesscrollbars=yes','true');</script>");

		}

		/// <summary>
		/// Clicking the same sort expression again toggles the direction. For example, clicking
		/// "RequirementID" twice gives "RequirementID asc" and then "RequirementID desc". A new
		/// expression always restarts at "asc".
		/// </summary>
		private void PrettyDataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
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
			BindSystemGrid( sort + " " + direction );

		}
		private string JSDeleteConfirm()
		{
			string result = "";
			string htmlResult = "";
			htmlResult += "<script language=JavaScript id='ConfirmDelete'>\n";
			htmlResult += System.Environment.NewLine;
			htmlResult += "function confirmDelete(result)";
			htmlResult += System.Environment.NewLine;
			htmlResult += "{";
			htmlResult += System.Environment.NewLine;
			htmlResult += "switch (result)";
			htmlResult += System.Environment.NewLine;
			htmlResult += "{";
			htmlResult += System.Environment.NewLine;
			htmlResult += "case 0:";
			htmlResult += System.Environment.NewLine;
			htmlResult += result + " = 0";
			htmlResult += System.Environment.NewLine;
			htmlResult += "break;";
			htmlResult +=  "case 1:";
			htmlResult += System.Environment.NewLine;
			htmlResult += result + " = 1";
			htmlResult += System.Environment.NewLine;
			htmlResult += "break;";
			htmlResult += System.Environment.NewLine;
			htmlResult += "}";
			htmlResult += System.Environment.NewLine;
			htmlResult += "}";
			htmlResult += "\n</script>";
			return result;
		}
		#endregion

		/// <summary>
		/// Items and alternating items copy the requirement ID from hidden column 0 into the
		/// CommandArgument of the duplicate, link and template buttons in cells 4 to 6.
		/// ImageButton_Click later reads the ID from the button alone. Header and footer rows have
		/// no such buttons and are skipped.
		/// </summary>
		private void PrettyDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			try
			{
				if((e.Item.ItemType == ListItemType.Item)|| (e.Item.ItemType == ListItemType.AlternatingItem ))
				{
			
					((ImageButton)(e.Item.Cells[4].FindControl("ImageButtonDublicate"))).CommandArgument = e.Item.Cells[0].Text;
					((ImageButton)(e.Item.Cells[5].FindControl("ImageButtonLink"))).CommandArgument = e.Item.Cells[0].Text;
					((ImageButton)(e.Item.Cells[6].FindControl("ImageButtonTemplate"))).CommandArgument = e.Item.Cells[0].Text;
				}
			}
			catch( System.Exception ex) 
			{
				Session["ErrorMsg"] = ex.ToString();
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}
			
		}

		protected void UseCaseList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking a use case cascades: BindUCGrid rebinds the action list and both lower
			// grids.
			BindUCGrid("RequirementID");
		}

		protected void ActionsList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindActionGrid("RequirementID");
		}


		/// <summary>
		/// Stores the clicked row's requirement ID, then opens EditReqVolere.aspx with the target
		/// kind taken from Session["ReqExplorerTarget"]. Without a target, nothing opens.
		/// </summary>
		protected void ImageButtonTemplate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["reqID"] = ((ImageButton)sender).CommandArgument;
			if(Session["ReqExplorerTarget"] != null)
			{
				if(Session["ReqExplorerTarget"].ToString() == "System")
				{
					Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx?ReqExplorerSource=System','templ','width=670,height=425,resizable=yesscrollbars=yes','true');</script>");

				}else if(Session["ReqExplorerTarget"].ToString() == "UseCase")
				{
					Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx?ReqExplorerSource=UseCase','templ','width=670,height=425,resizable=yesscrollbars=yes','true');</script>");

				}else if(Session["ReqExplorerTarget"].ToString() == "Action")
				{
					Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx?ReqExplorerSource=Action','templ','width=670,height=425,resizable=yesscrollbars=yes','true');</script>");
				}
			}
		}

		protected void ImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Users in any of these read-only roles return before any copy, link or redirect
			// happens.
			if(HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)") ||
				HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") || HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)"))
				return;
			// Any non-empty outcome counts as failure. This initial value therefore stands, and
			// leads to FailedReq.aspx, whenever no branch below assigns an outcome (for example,
			// when there is no ReqExplorerTarget).
			string outcome = "not ok";
			DBSelect dbSelect = new DBSelect();
			
			
			ReqExplorerTool reqExp = new ReqExplorerTool();
		
			int reqID = Convert.ToInt32(((ImageButton)sender).CommandArgument);
			int sysID = 0;
			
			if(Session["SystemName"] != null)
				sysID = dbSelect.GetSystemID(Session["SystemName"].ToString());
		
			Session["reqID"] = ((ImageButton)sender).CommandArgument;
			
			if(Session["ReqExplorerTarget"] != null)
			{
				
				if(Session["ReqExplorerTarget"].ToString() == "System")
				{
					

					if(((ImageButton)sender).ID.Equals("ImageButtonDublicate"))
					{
						// The button's naming container is its grid row, and the row's naming
						// container is the grid. That is how the source grid is found. Duplicating
						// a row from the system grid itself yields "Error!", while rows from the
						// use-case or action grids are copied into the system.
						if((System.Web.UI.WebControls.DataGrid)((ImageButton)sender).NamingContainer.NamingContainer == PrettyDataGrid1)  
							outcome = "Error!";

						else if((System.Web.UI.WebControls.DataGrid)((ImageButton)sender).NamingContainer.NamingContainer == PrettyDataGrid2)  
							outcome = reqExp.DublicateReqToSystem(reqID, sysID);

						else if((System.Web.UI.WebControls.DataGrid)((ImageButton)sender).NamingContainer.NamingContainer == PrettyDataGrid3)  
							outcome = reqExp.DublicateReqToSystem(reqID, sysID);

					}
						else if(((ImageButton)sender).ID.Equals("ImageButtonLink"))
					{
						outcome = "Error!";
					}

					else if(((ImageButton)sender).ID.Equals("ImageButtonTemplate"))
					{
						
						outcome = "";
						Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx?ReqExplorerSource=System','templ','width=670,height=425,resizable=yesscrollbars=yes','true');</script>");

					}

				}
				else
				{

					if(Session["ReqExplorerTarget"].ToString() == "UseCase")
					{
						int ucID = 0;
						// The target use case comes from session, not from UseCaseList.
						// UseCaseList only selects which requirements are browsed.
						ucID = GetUseCaseID();

						if(((ImageButton)sender).ID.Equals("ImageButtonDublicate"))
							outcome = reqExp.DublicateReqToUC(reqID, ucID, sysID);

						else if(((ImageButton)sender).ID.Equals("ImageButtonLink"))
							outcome = reqExp.LinkReqToUC(reqID, ucID);

						else if(((ImageButton)sender).ID.Equals("ImageButtonTemplate"))
							Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx?ReqExplorerSource=UseCase','','width=670,height=425,resizable=yesscrollbars=yes','true');</script>");
					}
					else if(Session["ReqExplorerTarget"].ToString() == "Action")
					{
													

						int ucID = 0;
						ucID = GetUseCaseID();

						int acID = 0;
						// Missing session values fall back to 0 and "", and are passed as-is to
						// the copy and link calls.
						if(Session["acid"] != null)
							acID = Convert.ToInt32(Session["acid"]);

						string nlang = "";
						if(Session["NLang"] != null)
							nlang = Session["NLang"].ToString();


						if(((ImageButton)sender).ID.Equals("ImageButtonDublicate"))
							outcome = reqExp.DublicateReqToAction(reqID, ucID, nlang, acID, sysID);

						else if(((ImageButton)sender).ID.Equals("ImageButtonLink"))
							outcome = reqExp.LinkReqToAction(reqID, ucID, nlang, acID);

						else if(((ImageButton)sender).ID.Equals("ImageButtonTemplate"))
							Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx?ReqExplorerSource=Action','','width=670,height=425,resizable=yesscrollbars=yes','true');</script>");
					}
			
				}
			}
			// Only an empty outcome is success. On success the target key is cleared so the
			// explorer no longer points at the old destination, and the user is sent to
			// SuccessReq.aspx.
			if(outcome.Length > 0) Response.Redirect("FailedReq.aspx");
			else 
			{
				Session.Remove("ReqExplorerTarget");
		
				Response.Write("<script language = Javascript>var win=window.close();</script>");
				Response.Redirect("SuccessReq.aspx");
			}
			
		}

		/// <summary>
		/// CurrentUCID is read after UCID, so it wins when both are set. For example, UCID=3 and
		/// CurrentUCID=7 give 7. Neither set gives 0.
		/// </summary>
		private int GetUseCaseID()
		{
			int ucID = 0;

			if(Session["UCID"] != null)
				ucID = Convert.ToInt32(Session["UCID"]);
			
			if(Session["CurrentUCID"] != null)
				ucID = Convert.ToInt32(Session["CurrentUCID"]);

			return ucID;
		}



	}
}

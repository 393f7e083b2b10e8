/*
 * Lets a user manage the ordered actions of the current use case in one grid and the requirements
 * attached to a selected action in a second grid. The use case comes from the session (CurrentUCID
 * wins over UCID). Selecting an action stores its ID in Session["acid"] and its text in
 * Session["NLang"], and that text is the key used to look up requirements. Actions are numbered
 * 1..n in row order: inserting, moving up and moving down are done by running the ID update calls
 * and then reinserting an action at a given number. Role checks hide editing controls on every
 * request, and most failures put the message in Session["ErrorMsg"] and redirect to
 * ErrorPage.aspx.
 */
namespace TelveVex
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.UI;
	using skmDataGrid;


	public class ActionDataGrid1 : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label AddAction;
		protected System.Web.UI.WebControls.Button Add;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.TextBox Actxt;
		protected System.Web.UI.WebControls.TextBox insertTxt;
		/// <summary>
		/// Action grid: its DataKeys hold the action IDs read by every row command, and column 5
		/// holds the btnDelete link.
		/// </summary>
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
		protected System.Web.UI.WebControls.ImageButton up;
		protected System.Web.UI.WebControls.ImageButton down;
		protected System.Web.UI.WebControls.Label lblOrdering;
		protected System.Web.UI.WebControls.Label lblNewReq;
		protected System.Web.UI.WebControls.ImageButton AddReq;
		/// <summary>
		/// Requirement grid: cell 0 holds the requirement ID read on edit, and column 5 holds the
		/// cbSelectDelete checkboxes.
		/// </summary>
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid2;
		/// <summary>
		/// Reset to false at the start of DelReq_Click and set true when at least one checked row
		/// was deleted.
		/// </summary>
		protected bool selected;
		protected System.Web.UI.WebControls.Button ViewReq;
		protected System.Web.UI.WebControls.Label BrowseLabel;
		protected System.Web.UI.WebControls.ImageButton BrowseButton;
		protected System.Web.UI.WebControls.Label lblReq;
		protected System.Web.UI.WebControls.ImageButton AReq;
		protected bool methodCalled;
		protected bool enableAutoGenerateColumn;

#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that the grid and button handlers are
			// attached before any of their events can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.PrettyDataGrid1.ItemCommand += new DataGridCommandEventHandler(this.PrettyDataGrid1_SelectItem);
			this.PrettyDataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_EditCommand);
			this.PrettyDataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_CancelCommand);
			this.PrettyDataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_UpdateCommand);
			this.PrettyDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand);
			this.PrettyDataGrid1.ItemDataBound += new DataGridItemEventHandler(this.PrettyDataGrid1_ItemDataBound);
			this.up.Click += new System.Web.UI.ImageClickEventHandler(this.up_Click);
			this.down.Click += new System.Web.UI.ImageClickEventHandler(this.down_Click);
			
			this.PrettyDataGrid2.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid2_DeleteCommand);
			this.AReq.Click += new System.Web.UI.ImageClickEventHandler(this.AReq_Click);
			this.PrettyDataGrid2.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid2_EditCommand);
			this.BrowseButton.Click += new System.Web.UI.ImageClickEventHandler(this.BrowseButton_Click);
		}
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Grids are built only on the first request; on postbacks they are rebuilt from
				// view state and rebound by the event handlers.
				if (!Page.IsPostBack)
				{
					// The warning appears only when all three session keys are missing, and
					// binding still continues, with use case ID 0 from GetUseCaseID.
					if (Session["UCID"]==null && 
						Session["DomName"]==null && Session["CurrentUCID"]==null)
					{
						Session["NoUseCase"]="true";
						Label1.Text = "Please go to 'Basics', and enter a Use Case Name first!";
						DropDownList1.Visible=false;
						insertTxt.Visible =false;
						AddAction.Visible=false;
					}

					int useCaseID = GetUseCaseID(); 
					// The placeholder sits at index 0, and the dropdown handler resets
					// SelectedIndex to 0 to return to it after each choice.
					DropDownList1.Items.Insert(0, "<--select an option-->");
					BindDataGrid();
					
						lblReq.Text = "add new Requirement for Action...";

						// An action selected earlier in the session gets its requirements shown
						// again; otherwise the requirement grid shows the "select an action"
						// placeholder.
						if (Session["acid"]!=null)
							BindGrid("RequirementID");
						else
						{BindGrid2();}
				}
				// Runs on postbacks too, so the role-based hiding is applied again after every
				// round trip.
				CheckUsersRole();
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				// Redirect ends the response, so nothing after the failing step runs.
				Response.Redirect("ErrorPage.aspx");
			}
		}
		/// <summary>
		/// The three checks are independent, so a user in several roles gets every hiding that
		/// applies. The first check hides action entry, ordering and action grid columns 4 and 5.
		/// The second check hides requirement grid columns 5 and 6 for a wider set of roles that
		/// includes "Read &amp; Write". The third check hides the add-requirement link.
		/// </summary>
		private void CheckUsersRole()
		{
			if(HttpContext.Current.User.IsInRole("Reqts only") || HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)")
				|| HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)")|| HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)"))
			{
				Actxt.Visible =false;
				AddAction.Visible=false;
				DropDownList1.Visible =false;
				insertTxt.Visible =false;
				lblOrdering.Visible=false;
				up.Visible=false;
				down.Visible=false; 
				PrettyDataGrid1.Columns[4].Visible=false;
				PrettyDataGrid1.Columns[5].Visible=false;
			}
			if(HttpContext.Current.User.IsInRole("Read & Write")  || HttpContext.Current.User.IsInRole("Read & Write (TelveVex only)")
				|| HttpContext.Current.User.IsInRole("Reqts only")  || HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)")
				|| HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)")|| HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)")
				|| HttpContext.Current.User.IsInRole("Read & Write (UC & Reqts only)"))
			{
				PrettyDataGrid2.Columns[5].Visible=false;
				PrettyDataGrid2.Columns[6].Visible=false;
				
			}
			if (HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)")
				|| HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)")|| HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)"))
			{
				lblReq.Visible=false;
				AReq.Visible = false;
			}
			
		}
		/// <summary>
		/// Passes an empty domain name when Session["DomainName"] is missing; the ID comes from
		/// DBSelect as is.
		/// </summary>
		private int GetDomainID()
		{
			DBSelect_.DBSelect select = new DBSelect_.DBSelect();
			string domain="";
			if (Session["DomainName"]!=null)
				domain = Session["DomainName"].ToString();
			int domainID = select.GetDomainID(domain);
			return domainID;
		}
		/// <summary>
		/// CurrentUCID overrides UCID when both are set: with UCID=4 and CurrentUCID=7 the result
		/// is 7. The result is 0 when neither is set.
		/// </summary>
		private int GetUseCaseID()
		{
			int useCaseID = 0;
			if (Session["UCID"]!=null)
				useCaseID = Convert.ToInt32(Session["UCID"]);
			if (Session["CurrentUCID"]!=null)
				useCaseID=Convert.ToInt32(Session["CurrentUCID"]); 
			return useCaseID;
		}

		/// <summary>
		/// Repeats GetUseCaseID's precedence inline, so CurrentUCID wins here as well.
		/// </summary>
		public void BindDataGrid()
		{
			lblOrdering.Text = "...change ordering of actions";
			int useCaseID = 0;
			if (Session["UCID"]!=null)
				useCaseID = Convert.ToInt32(Session["UCID"]);
			if (Session["CurrentUCID"]!=null)
				useCaseID=Convert.ToInt32(Session["CurrentUCID"]); 

			DBSelect_.DBSelect select = new DBSelect_.DBSelect();
			DataSet ucDS = select.GetAllActionDS(useCaseID);
			// With no actions, one blank row is added so the grid still renders. Only column 3
			// stays visible, and its header carries the message. Row selection and the ordering
			// buttons are turned off.
			if(ucDS.Tables[0].Rows.Count==0)//add temporary row
			{
				// Runs exactly once.
				for(int i=0;i<1;i++)
				{
					DataRow dr = ucDS.Tables[0].NewRow();
					ucDS.Tables[0].Rows.Add(dr);
				}
				PrettyDataGrid1.Columns[0].Visible=false;
				PrettyDataGrid1.Columns[1].Visible=false;
				PrettyDataGrid1.Columns[2].Visible=false;
				PrettyDataGrid1.Columns[4].Visible=false;
				PrettyDataGrid1.Columns[5].Visible=false;
				this.PrettyDataGrid1.RowSelectionEnabled=false;
				PrettyDataGrid1.Columns[3].Visible=true;
				PrettyDataGrid1.Columns[3].HeaderText = "Currently no actions stored. Please use the textbox above to add actions!";
				this.PrettyDataGrid1.DataSource = ucDS;
				this.PrettyDataGrid1.DataBind();  
				lblOrdering.Visible=false;
				up.Visible=false;
				down.Visible=false; 

			}
			else
			{
				// This branch does not make the columns visible again after an empty state;
				// DropDownList1_SelectedIndexChanged does that.
				ucDS.Tables[0].TableName = "action";
				PrettyDataGrid1.AutoGenerateColumns=false;
			
				this.PrettyDataGrid1.DataSource = ucDS;

				this.PrettyDataGrid1.DataBind();  
				lblOrdering.Visible=true;
				up.Visible=true;
				down.Visible=true;
			}

		}
	
		private void PrettyDataGrid1_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			insertTxt.Text="";

			// DataKeys is indexed by the row's position, so this gives the ID of the action in the
			// edited row.
			int actionID = 
				Convert.ToInt32(this.PrettyDataGrid1.DataKeys[e.Item.ItemIndex].ToString());

			DBUpdate_.DBUpdate update = new DBUpdate_.DBUpdate();
			ClassComponents.Action action = new ClassComponents.Action();
			
			try
			{
				action.UCID = GetUseCaseID();
				// The new text comes from the txtUpdate box inside cell 2 of the row in edit mode.
				action.NatLang = ((TextBox) e.Item.Cells[2].FindControl("txtUpdate")).Text;
				string success = update.UpdateAction(action, actionID);
				string success2 = update.UpdateNatLang(action, actionID);


				// Edit mode must be cleared before rebinding so that the row renders with its
				// normal template again.
				this.PrettyDataGrid1.EditItemIndex=-1;

				BindDataGrid();
				this.PrettyDataGrid1.SelectedIndex=-1;
				// Appends to Label1 instead of replacing it.
				Label1.Text = Label1.Text + "Action "+ actionID +
					"  has been updated";

				// Turns row selection back on after PrettyDataGrid1_EditCommand turned it off.
				PrettyDataGrid1.RowSelectionEnabled=true;
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		/// <summary>
		/// Leaves edit mode without saving; it mirrors the tail of the update handler.
		/// </summary>
		private void PrettyDataGrid1_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			insertTxt.Text="";
			this.PrettyDataGrid1.EditItemIndex=-1;
			BindDataGrid();
			this.PrettyDataGrid1.SelectedIndex=-1;
			PrettyDataGrid1.RowSelectionEnabled=true;
		}

		private void PrettyDataGrid1_EditCommand(object source, DataGridCommandEventArgs e)
		{

			Label1.Text="";
			insertTxt.Text="";

			try
			{
				// DataGrid applies the edit template only when bound, so the index is set first
				// and BindDataGrid follows.
				this.PrettyDataGrid1.EditItemIndex = e.Item.ItemIndex;
				// Stays off until Update or Cancel turns it back on.
				this.PrettyDataGrid1.RowSelectionEnabled=false;
				BindDataGrid();
				this.PrettyDataGrid1.SelectedIndex=-1;
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		/// <summary>
		/// Deletes the action, then its requirements within the use case, then runs UpdateActionID
		/// at the same ID. There is no try/catch here, so errors are not sent to the error page.
		/// </summary>
		private void PrettyDataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
		{

			Label1.Text="";
			insertTxt.Text="";
			DBDelete_.DBDelete delete = new DBDelete_.DBDelete();
			DBUpdate_.DBUpdate update = new DBUpdate_.DBUpdate();
			ClassComponents.Action action = new ClassComponents.Action();
			
			int actionID = 
				Convert.ToInt32(this.PrettyDataGrid1.DataKeys[e.Item.ItemIndex].ToString());

			action.UCID=GetUseCaseID();
			bool s = delete.DeleteAction(action, actionID);
			bool s2 = delete.DeleteRequirementWithinAction(action.UCID, actionID);
			string s3 = update.UpdateActionID(action,actionID);

			BindDataGrid();
			this.PrettyDataGrid1.SelectedIndex=-1;
			Label1.Text = "Action "+ actionID +
				"  has been deleted";
		}

		/// <summary>
		/// Callers treat a result below 1 as "no actions yet" and compare it with the selected ID
		/// to find the last action.
		/// </summary>
		private int GetMaxActionID()
		{
			DBSelect_.DBSelect select = new DBSelect_.DBSelect();
			int useCaseID = GetUseCaseID();

			int exID = select.GetMaxActionID(useCaseID);
			return exID;
		}

		private void InsertAction(int currentAcID)
		{
			DBSelect_.DBSelect s = new DBSelect_.DBSelect();
			ClassComponents.Action action = new ClassComponents.Action();
			// The new action takes the number after the given one: InsertAction(5) stores action
			// 6, and InsertAction(0) stores action 1.
			action.ActionID=currentAcID+1;
			
			// Needs Session["DomainName"]; if it is null, ToString throws.
			action.DomainName = Session["DomainName"].ToString();
			action.UCID = GetUseCaseID();
			action.UseCaseName=s.GetucName(GetUseCaseID());
			// The text is read from Actxt before the box is cleared.
			action.NatLang = Actxt.Text;
			Actxt.Text="";

			DBInsert_.DBInsert insert = new DBInsert_.DBInsert();
			string success = insert.InsertAction(action);
		}

		/// <summary>
		/// Builds the action the same way as InsertAction, but its text comes from the parameter
		/// and Actxt is left untouched. Used by the move handlers to reinsert a moved action.
		/// </summary>
		private void MoveActionDown(int currentAcID, string downAction)
		{
			ClassComponents.Action action = new ClassComponents.Action();
			DBSelect_.DBSelect s = new DBSelect_.DBSelect();
			action.ActionID=currentAcID+1;
			action.UCID = GetUseCaseID();
			action.DomainName = Session["DomainName"].ToString();
			action.UseCaseName=s.GetucName(GetUseCaseID());
			action.NatLang = downAction;
			DBInsert_.DBInsert insert = new DBInsert_.DBInsert();
			string success = insert.InsertAction(action);
		}

		/// <summary>
		/// Handles the dropdown values "end", "after" and "cancel". The first check rejects any
		/// option except cancel when no action text was entered. Columns 1, 2, 4 and 5 are shown
		/// and the message column 3 is hidden before each choice is handled.
		/// </summary>
		protected void DropDownList1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PrettyDataGrid1.Columns[1].Visible=true;
			PrettyDataGrid1.Columns[2].Visible=true;
			PrettyDataGrid1.Columns[4].Visible=true;
			PrettyDataGrid1.Columns[5].Visible=true;
			PrettyDataGrid1.Columns[3].Visible=false;
			PrettyDataGrid1.RowSelectionEnabled=true;
			try
			{
				DBUpdate_.DBUpdate update = new DBUpdate_.DBUpdate();
				DBSelect_.DBSelect s = new DBSelect_.DBSelect(); 

				ClassComponents.Action action = new ClassComponents.Action();
				action.UCID = GetUseCaseID();

				int maxActionID = GetMaxActionID();
				PrettyDataGrid1.RowSelectionEnabled=true;
				// Checked first, so "end" and "after" are only reached when action text is
				// present.
				if(Actxt.Text=="" && DropDownList1.SelectedItem.Value!="cancel")
				{
					Label1.Text = "Please enter action first, then select an option";
					DropDownList1.SelectedIndex=0;
				}
				else if (DropDownList1.SelectedItem.Value=="end" && !(Actxt.Text==""))
				{
					Label1.Text = "";
					// With a maximum of 5, the new action becomes 6.
					InsertAction(maxActionID);
				
					Label1.Text="Action has been added to the end";
					Actxt.Text ="";
					DropDownList1.SelectedIndex = 0;
					this.PrettyDataGrid1.SelectedIndex=-1;
					BindDataGrid();
					insertTxt.Text="";
				}
				else if (DropDownList1.SelectedItem.Value=="after" && !(Actxt.Text==""))
				{
					Label1.Text="";
					if (insertTxt.Text!="")
					{
						// insertTxt holds the ID of the action to insert after, either typed in or
						// filled by selecting a row. Text that is not a number throws a
						// FormatException, which the catch handles.
						int actionID = Convert.ToInt32(insertTxt.Text);
				
						// The ID update runs before the insert: with insertTxt "3",
						// UpdateDownActionID runs at 3 and the new action is stored as 4.
						string success = update.UpdateDownActionID(action, actionID);
						InsertAction(actionID);

						int tempActionID = actionID+1;
						Label1.Text = Label1.Text + "Action "+ tempActionID +
							"  has been inserted"; 
						insertTxt.Text="";
						Actxt.Text ="";
						DropDownList1.SelectedIndex = 0; 
						
						BindDataGrid();
					}
					else if (insertTxt.Text=="")
					{
						// When no action exists, "after" without an ID simply creates action 1.
						if(maxActionID < 1)//if no action exists yet, insert new action at index=0
						{
							InsertAction(0);
							BindDataGrid();
							DropDownList1.SelectedIndex=0;
						}
						else
						{
							Label1.Text="Please enter the action ID or click the action first";
							DropDownList1.SelectedIndex=0;
						}
					}
				}
				else if (DropDownList1.SelectedItem.Value=="cancel")
				{
					Label1.Text="";
					insertTxt.Text="";
					Actxt.Text ="";
					DropDownList1.SelectedIndex = 0; 
					this.PrettyDataGrid1.SelectedIndex=-1;
					// Clears the selected action, so a later page load shows the requirement
					// placeholder.
					if (Session["acid"]!=null)
						Session.Remove("acid");
					// Puts back the empty-grid column layout without rebinding the action grid.
					if(maxActionID < 1)
					{
						PrettyDataGrid1.Columns[0].Visible=false;
						PrettyDataGrid1.Columns[1].Visible=false;
						PrettyDataGrid1.Columns[2].Visible=false;
						PrettyDataGrid1.Columns[4].Visible=false;
						PrettyDataGrid1.Columns[5].Visible=false;
						this.PrettyDataGrid1.RowSelectionEnabled=false;
						PrettyDataGrid1.Columns[3].Visible=true;
						PrettyDataGrid1.Columns[3].HeaderText = "Currently no actions stored. Please use the textbox above to add actions!";
					}
					BindGrid2();
				}
				this.PrettyDataGrid1.SelectedIndex=-1; 
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		public void PrettyDataGrid1_SelectItem(Object source, DataGridCommandEventArgs e) 
		{
			// ItemCommand fires for every row command, so delete, edit and update return here and
			// are left to their own handlers.
			if (string.Compare(e.CommandName, DataGrid.DeleteCommandName, true) == 0
				|| string.Compare(e.CommandName, DataGrid.EditCommandName, true) == 0
				|| string.Compare(e.CommandName, DataGrid.UpdateCommandName, true) == 0)
				return;
			try
			{
				Label1.Text="";
				DBSelect_.DBSelect select = new DBSelect_.DBSelect();

				int ID = 
					Convert.ToInt32(this.PrettyDataGrid1.DataKeys[e.Item.ItemIndex].ToString());
			
				// Assumes IDs run 1..n in row order: action 3 is row index 2.
				this.PrettyDataGrid1.SelectedIndex = ID-1;
			
				// insertTxt carries the selected ID into the up, down and "after" handlers.
				insertTxt.Text = Convert.ToString(ID);
				Session["acid"]=ID;

				int useCaseID = 0;
				useCaseID = GetUseCaseID();
				if (Session["acid"]!=null)
				{
					string NLangAction="";
						// The action's text is stored as NLang because BindGrid uses it as the key
						// for the requirement lookup.
						NLangAction = select.GetSelectAction(Convert.ToInt32(useCaseID),Convert.ToInt32(Session["acid"]));
					Session["NLang"]=NLangAction;

						BindGrid("RequirementID");

				}
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}

		}

		/// <summary>
		/// Works on the ID in insertTxt. With action 3 selected, the text of action 2 is read,
		/// action 2 is deleted, both ID updates run at 2, and that text is reinserted as action 3.
		/// The selection and insertTxt then move to 2. Action 1 is refused.
		/// </summary>
		private void up_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				Label1.Text="";
				DBDelete_.DBDelete delete = new DBDelete_.DBDelete();
				DBUpdate_.DBUpdate update = new DBUpdate_.DBUpdate();
				DBInsert_.DBInsert insert = new DBInsert_.DBInsert(); 
				DBSelect_.DBSelect select = new DBSelect_.DBSelect();
			
				ClassComponents.Action action = new ClassComponents.Action();
				action.UCID = GetUseCaseID();

				int currentUseCaseID = GetUseCaseID();

				if (insertTxt.Text == "")
				{
					Label1.Text = "Please select an action by clicking the action.";
				}
				else
				{
					int actionID = Convert.ToInt32(insertTxt.Text);
				
					if(actionID!=1)
					{
						string s2 = select.GetSelectAction(currentUseCaseID,(actionID-1));
						bool success = delete.DeleteAction(action, (actionID-1));
						string s3 = update.UpdateActionID(action, (actionID-1));
						string success2 = update.UpdateDownActionID(action, (actionID-1));
						MoveActionDown((actionID-1), s2);
						PrettyDataGrid1.SelectedIndex = actionID - 2;
						BindDataGrid();
						insertTxt.Text=(Convert.ToString(actionID-1));
					}
					else
					{
						Label1.Text = "The first action can't be moved up";
						this.PrettyDataGrid1.SelectedIndex=-1;
						insertTxt.Text = "";
					}
				}
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}

		}

		/// <summary>
		/// Refuses the action whose ID equals GetMaxActionID. With action 2 selected and a maximum
		/// of 5, the text of action 2 is read, action 2 is deleted, both ID updates run at 2, and
		/// the text is reinserted as 3. The selection moves to row index 2 and insertTxt to 3.
		/// </summary>
		private void down_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				Label1.Text="";
				DBDelete_.DBDelete delete = new DBDelete_.DBDelete();
				DBUpdate_.DBUpdate update = new DBUpdate_.DBUpdate();
				DBInsert_.DBInsert insert = new DBInsert_.DBInsert(); 
				DBSelect_.DBSelect select = new DBSelect_.DBSelect();
			
				ClassComponents.Action action = new ClassComponents.Action();
				action.UCID = GetUseCaseID();

				int currentUseCaseID = GetUseCaseID();

				if (insertTxt.Text == "")
				{
					Label1.Text = "Please select a action by clicking the action";
				}
				else
				{
					int actionID = Convert.ToInt32(insertTxt.Text);
				
					if(actionID!=GetMaxActionID())
					{
						string s2 = select.GetSelectAction(currentUseCaseID,(actionID));
						bool success = delete.DeleteAction(action, (actionID));
						string s3 = update.UpdateActionID(action, (actionID));
						string success2 = update.UpdateDownActionID(action, (actionID));
						MoveActionDown((actionID), s2);
						PrettyDataGrid1.SelectedIndex = actionID;
						BindDataGrid();
						insertTxt.Text=(Convert.ToString(actionID+1));
					}
					else
					{
						Label1.Text="The last action can't be moved down";
						this.PrettyDataGrid1.SelectedIndex=-1;
						insertTxt.Text = "";
					}
				}
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}

		private void req_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

		}

		private void PrettyDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			try
			{
				// Only plain and alternating data rows get the confirm; other row types, including
				// the row in edit mode, are skipped.
				if(e.Item.ItemType == ListItemType.Item  
					|| e.Item.ItemType == ListItemType.AlternatingItem) 
				{
					((LinkButton) 
						e.Item.Cells[5].FindControl("btnDelete")).Attributes.Add
						("OnClick", "return confirm('Are you sure to delete this action?')");
				}
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"]=ex.Message;
				Response.Redirect("ErrorPage.aspx");
			}
		}
		/// <summary>
		/// Registers the client-side Start(page, w, h) popup helper once per page under the key
		/// "OpenNewWin". Several instances of this control therefore add the script only once. The
		/// doubled braces become single braces through string.Format.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			
			base.OnPreRender(e);

			if(!this.Page.IsClientScriptBlockRegistered("OpenNewWin"))
				this.Page.RegisterClientScriptBlock("OpenNewWin",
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

		#region TAB 2

		/// <summary>
		/// Looks up requirements with an empty key and binds only when that returns no rows,
		/// showing the "select an action" placeholder with one blank row. When rows come back, the
		/// grid is left as it is.
		/// </summary>
		private void BindGrid2()
		{

			DBSelect_.DBSelect select = new DBSelect_.DBSelect(); 
			string aReq="";
			DataSet ds = select.GetActionReqDS(aReq);

			if(ds.Tables[0].Rows.Count==0)
			{
				for(int i=0;i<1;i++)
				{
					DataRow dr = ds.Tables[0].NewRow();
					ds.Tables[0].Rows.Add(dr);
				}
				PrettyDataGrid2.Columns[0].Visible=false;
				PrettyDataGrid2.Columns[2].Visible=false;
				PrettyDataGrid2.Columns[3].Visible=false;
			    PrettyDataGrid2.Columns[5].Visible=false;
				PrettyDataGrid2.Columns[6].Visible=false;
				this.PrettyDataGrid2.RowSelectionEnabled=false;
				PrettyDataGrid2.Columns[1].HeaderText = "Please select an action to view related requirements!";
				this.PrettyDataGrid2.DataSource = ds;
				this.PrettyDataGrid2.DataBind();  
			}

		}

		/// <summary>
		/// Shows the requirements for the action text in Session["NLang"], or the placeholder when
		/// no text is stored. An empty result gets one blank row and a "no requirements" header.
		/// </summary>
		private void BindGrid(string strSort)
		{
			lblReq.Text = "add new Requirement for Action...";

			DBSelect_.DBSelect select = new DBSelect_.DBSelect(); 
			if (Session["NLang"]!=null)
				{
				
					DataSet ds = select.GetActionReqDS(Session["NLang"].ToString());

					if(ds.Tables[0].Rows.Count==0)
					{
						for(int i=0;i<1;i++)
						{
							DataRow dr = ds.Tables[0].NewRow();
							ds.Tables[0].Rows.Add(dr);
						}
						PrettyDataGrid2.Columns[0].Visible=false;
						PrettyDataGrid2.Columns[2].Visible=false;
						PrettyDataGrid2.Columns[3].Visible=false;
						PrettyDataGrid2.Columns[5].Visible=false;
						PrettyDataGrid2.Columns[6].Visible=false;
						this.PrettyDataGrid2.RowSelectionEnabled=false;
						PrettyDataGrid2.Columns[1].HeaderText = "Currently no requirements for this action. Please select the '+' symbol to add requirements!";
						this.PrettyDataGrid2.DataSource = ds;
						this.PrettyDataGrid2.DataBind();  
					}
					else
					{
						PrettyDataGrid2.Columns[1].HeaderText = "ID"; 
						PrettyDataGrid2.Columns[1].Visible=true;
						PrettyDataGrid2.Columns[2].Visible=true;
						PrettyDataGrid2.Columns[3].Visible=true;
					PrettyDataGrid2.Columns[6].Visible=true;
						PrettyDataGrid2.AutoGenerateColumns=false;
						this.PrettyDataGrid2.DataSource = ds;
						this.PrettyDataGrid2.DataBind();
						// Column 0 is hidden only after binding; its cell text is what
						// PrettyDataGrid2_EditCommand reads as the requirement ID.
						PrettyDataGrid2.Columns[0].Visible=false;
						

					}

				}

			else if (Session["NLang"]==null)
			{
				BindGrid2();
			}

			this.PrettyDataGrid2.RowSelectionEnabled=true;
		
			// A row click raises the "Edit" command, so clicking a requirement runs
			// PrettyDataGrid2_EditCommand.
			this.PrettyDataGrid2.RowClickEventCommandName="Edit";
		}


		public bool EnableAutoGenerateColumn
		{
			get { return this.enableAutoGenerateColumn; }
			set	{ this.enableAutoGenerateColumn = value; }
		}


		/// <summary>
		/// Stores the clicked requirement's ID and ReqFor "NC" in the session for the popup page,
		/// then writes a script that opens the edit window. Each row's checkbox is then wired to
		/// Check_Clicked. Once Session["methodCalled"] holds "1", ToInt16 gives 1 and an add-window
		/// script is written for each row. Convert.ToInt16 on a null session value gives 0.
		/// </summary>
		public void PrettyDataGrid2_EditCommand(object source, DataGridCommandEventArgs e)
		{
			///AFTER REQUIREMENT WAS SELECTED FROM DATAGRID2 --> ITS EDITABLE
			Session["reqID"] =  Convert.ToInt32(e.Item.Cells[0].Text);
			Session["ReqFor"]="NC";
			Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx','big','width=670,height=425,resizable=yes','true');</script>");
			CheckBox cb;
			foreach(DataGridItem item in this.PrettyDataGrid2.Items)
			{
				cb = (CheckBox) item.Cells[5].FindControl("cbSelectDelete");
				cb.CheckedChanged+=new EventHandler(Check_Clicked);
				if(Convert.ToInt16(Session["methodCalled"])==1)
				{
				Response.Write("<script language = Javascript>var win=window.open('AddReqVolere.aspx','_blank','width=600,height=485,resizable=yes','true');</script>");
				}
			}



		}

		private void PrettyDataGrid2_PageIndexChanged_1(object source, DataGridPageChangedEventArgs e)
		{
			// DataGrid needs the new page index set before rebinding.
			this.PrettyDataGrid2.CurrentPageIndex = e.NewPageIndex;

			BindGrid("RequirementID");
		}

		/// <summary>
		/// Sort column and direction are kept in ViewState across postbacks. A new column starts
		/// "asc", and the same column again toggles, so asc becomes desc. On the first sort both
		/// values are null, so the column counts as new.
		/// </summary>
		private void PrettyDataGrid2_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			string strSort = (string) this.ViewState["Sort"];
			string strDirection = (string) this.ViewState["Direction"];

			if(strSort !=  e.SortExpression)
			{
				strSort = e.SortExpression;
				strDirection = "asc";
			}
			else
			{
				if(strDirection == "asc")
					strDirection = "desc";
				else
					strDirection = "asc";
			}
			this.ViewState["Sort"] = strSort;
			this.ViewState["Direction"] = strDirection;
			BindGrid(strSort + " " + strDirection);
		}

		private void DelReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			selected=false;
			DBDelete_.DBDelete del = new DBDelete_.DBDelete();
			

			foreach (DataGridItem item in this.PrettyDataGrid1.Items)
			{
				// Uses non-short-circuit &, so all three type tests are evaluated, with the same
				// result as &&.
				if(!(item.ItemType == ListItemType.Header)
					&!(item.ItemType == ListItemType.Footer)
					&!(item.ItemType == ListItemType.Pager))
				{
				bool checkBox = 
					((CheckBox) item.Cells[5].FindControl("cbSelectDelete")).Checked;
				if(checkBox)
				{
					int reqID = Convert.ToInt32(this.PrettyDataGrid1.DataKeys[item.ItemIndex].ToString());
				
					del.DeleteRequirement(reqID);
					selected=true;
				}
				}
			}
			this.PrettyDataGrid2.EditItemIndex=-1;

			BindGrid("RequirementID"); 
		}

		protected void PrettyDataGrid2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckBox cb = (CheckBox) sender;
		
				Server.Transfer("", true);
		}

		/// <summary>
		/// Stores the string "1", which PrettyDataGrid2_EditCommand converts and compares with 1.
		/// </summary>
		private void Check_Clicked(object sender, EventArgs e)
		{
			
			Session["methodCalled"] = "1";
	
		}

		private void PrettyDataGrid2_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			try
			{
				DBDelete_.DBDelete delete = new DBDelete_.DBDelete();

				int reqID = 0;
				reqID = 
					Convert.ToInt32(this.PrettyDataGrid2.DataKeys[e.Item.ItemIndex].ToString());

				// Deletes the requirement itself, then its link to the selected action; acID is 0
				// when no action is selected.
				delete.DeleteRequirement(reqID);

				int useCaseID = 0;
				useCaseID = GetUseCaseID();

				int acID = 0;
				if (Session["acid"]!=null)
					acID=Convert.ToInt32(Session["acid"]);

				delete.DeleteRequirementWithinAction(useCaseID, reqID, acID);
				BindGrid("RequirementID");
			}
			catch(Exception ex)
			{
				// Unlike the other handlers, this one logs a trace error and writes a generic
				// message instead of redirecting.
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred.");
			}
		}

		/// <summary>
		/// Clears the session flags for the other add modes and sets ReqFor "NC". When no action
		/// row is selected (SelectedIndex -1), a message page opens instead of the add page; both
		/// use the window name "big".
		/// </summary>
		private void AReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["ReqFor"]="NC";
			if (Session["AddSystemReq"]!=null)
				Session.Remove("AddSystemReq");
			if (Session["AddUCReq"]!=null)
				Session.Remove("AddUCReq");
			
			Session.Remove("InsertThroughMFC");
			Session.Remove("ReqInserted");

			if(PrettyDataGrid1.SelectedIndex==-1)
				{Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('message3.aspx','big','width=670,height=405,resizable=yes','true');</script>");}
			else
				{
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('AddReqVolere.aspx','big','width=670,height=405,resizable=yes','true');</script>");
			}
		}

	
		protected void BrowseButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
				if(PrettyDataGrid1.SelectedIndex==-1)
					Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('message3.aspx','big','width=670,height=405,resizable=yes','true');</script>");
				else
				{
					// Tells the explorer page that it is browsing for an action before the popup
					// opens.
					Session["ReqExplorerTarget"]="Action";
					Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ReqExplorer.aspx','explorer','width=722,height=810,resizable=no, scrollbars=yes','true');</script>");
			}
		}

		#endregion


	}
}

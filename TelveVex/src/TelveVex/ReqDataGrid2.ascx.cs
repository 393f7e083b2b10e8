/*
 * Shows the requirements of the current use case in a grid and lets the user add, edit, browse or
 * delete them through popup windows. Page_Load binds the grid only on the first request, using a
 * use case id read from session. On every request it hides columns and controls by role and
 * registers client scripts for the select-all checkboxes and popup windows. Each handler passes
 * the chosen requirement, its type and its owner to the popup pages through session keys, then
 * writes an inline script into the response that opens that page. Deletes go through the delete
 * helper one row at a time, and the grid is then rebound from the database.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.Odbc;

namespace TelveVex
{
	/// <summary>
	///		Summary description for ReqDataGrid.
	/// </summary>
	public class ReqDataGrid2 : System.Web.UI.UserControl
	{
		protected Label BrowseLabel;
		protected ImageButton BrowseButton;
		protected ImageButton Imagebutton3;
        protected Label lblNewReq;
        protected ImageButton AddReq;
        protected ImageButton DelReq;
		/// <summary>
		/// Columns are addressed by index in this class: column 0 holds the requirement id, column
		/// 5 holds the cbSelectDelete checkbox, and column 6 is hidden for non-admin roles.
		/// </summary>
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
		protected System.Data.Odbc.OdbcCommand odbcSelectCommand1;
		protected System.Data.Odbc.OdbcConnection odbcConnection1;
		protected System.Data.Odbc.OdbcDataAdapter odbcDataAdapter1;
		protected System.Data.DataSet dataSet1;
		protected System.Data.DataView dataView1;

		/// <summary>
		/// Set by DelReq_Click, and true only when at least one checked row was deleted.
		/// </summary>
		protected bool selected;
		protected bool methodCalled;
		protected bool enableAutoGenerateColumn;
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Binding only on the first request lets the grid rebuild its items and checkbox
				// states from view state on postbacks, so the click handlers can read them.
				// Handlers that change data rebind the grid themselves.
				if(!Page.IsPostBack)
					BindGrid("RequirementID");

                // Runs on every request, after any binding, so the role-based hiding also applies
                // on postbacks.
                CheckUsersRole();
			}
			catch(Exception E)
			{
				// The full exception text is kept in session for ErrorPage.aspx, which the script
				// opens in a popup. The script registration below still runs after an error.
				Session["ErrorMsg"]	=	E.ToString();
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}
			
			// CheckAll sets every form checkbox whose name contains "Id" to the state of the box
			// passed in. It looks up the form named Form1, so the hosting page must use that form
			// name.
			string	clientScriptCheckAll	=	"<script language=JavaScript>								";
					clientScriptCheckAll   +=	"function CheckAll( checkAllBox )							";
					clientScriptCheckAll   +=	"{															";
					clientScriptCheckAll   +=	"	var frm = document.Form1;								";
					clientScriptCheckAll   +=	"	var ChkState=checkAllBox.checked;						";
					clientScriptCheckAll   +=	"	for(i=0;i< frm.length;i++)								";
					clientScriptCheckAll   +=	"	{														";
					clientScriptCheckAll   +=	"		e=frm.elements[i];									";
					clientScriptCheckAll   +=	"        if(e.type=='checkbox' && e.name.indexOf('Id') != -1)";
					clientScriptCheckAll   +=	"            e.checked= ChkState ;							";
					clientScriptCheckAll   +=	"	}														";
					clientScriptCheckAll   +=	"}															";
					clientScriptCheckAll   +=	" </script>													";
				
			// The registration check keeps the block from being written twice if the control
			// appears more than once on a page.
			if(!Page.IsClientScriptBlockRegistered("clientScriptCheckAll"))
				Page.RegisterClientScriptBlock("clientScriptCheckAll", clientScriptCheckAll);
			
			clientScriptCheckAll	=	"";
			// CheckChanged first looks for any unchecked "Id" checkbox, then sets the first
			// checkbox whose name contains "checkAll" to match. For example, with three row boxes
			// and one of them cleared, the header box is cleared.
			clientScriptCheckAll	=	"<script language=JavaScript>								";
			clientScriptCheckAll   +=	"function CheckChanged()										";
			clientScriptCheckAll   +=	"{															";
			clientScriptCheckAll   +=	"  var frm = document.Form1;									";
			clientScriptCheckAll   +=	"  var boolAllChecked;										";
			clientScriptCheckAll   +=	"  boolAllChecked=true;										";
			clientScriptCheckAll   +=	"  for(i=0;i< frm.length;i++)								";
			clientScriptCheckAll   +=	"  {															";
			clientScriptCheckAll   +=	"    e=frm.elements[i];										";
			clientScriptCheckAll   +=	"	if ( e.type=='checkbox' && e.name.indexOf('Id') != -1 ) ";
			clientScriptCheckAll   +=	"      if(e.checked== false)									";
			clientScriptCheckAll   +=	"      {														";
			clientScriptCheckAll   +=	"		boolAllChecked=false;								";
			clientScriptCheckAll   +=	"		break;												";
			clientScriptCheckAll   +=	"      }														";
			clientScriptCheckAll   +=	"  }															";
			clientScriptCheckAll   +=	"  for(i=0;i< frm.length;i++)								";
			clientScriptCheckAll   +=	"  {															";
			clientScriptCheckAll   +=	"    e=frm.elements[i];										";
			clientScriptCheckAll   +=	"    if ( e.type=='checkbox' && e.name.indexOf('checkAll') != -1 )";
			clientScriptCheckAll   +=	"    {														";
			clientScriptCheckAll   +=	"      if( boolAllChecked==false)							";
			clientScriptCheckAll   +=	"		 e.checked= false ;									";
			clientScriptCheckAll   +=	"		 else												";
			clientScriptCheckAll   +=	"		 e.checked= true;									";
			clientScriptCheckAll   +=	"      break;												";
			clientScriptCheckAll   +=	"    }														";
			clientScriptCheckAll   +=	"   }														";
			clientScriptCheckAll   +=	" }															";
			clientScriptCheckAll   +=	" </script>													";

			if(!Page.IsClientScriptBlockRegistered("clientScriptCheckChanged"))
				Page.RegisterClientScriptBlock("clientScriptCheckChanged", clientScriptCheckAll);

			// Start(page, w, h) opens the given page in a new window with no toolbar, menu or
			// scrollbars, sized w by h pixels.
			string clientScriptStart	=	"<script language=JavaScript>										";
				   clientScriptStart   +=	"function Start(page,w,h)											";
				   clientScriptStart   +=	"{																	";
				   clientScriptStart   +=	"	OpenWin = this.open(page, '_blank','toolbar=no,menubar=no,' +	";
				   clientScriptStart   +=	"	'location=no,scrollbars=no,resizable=no,' +						";
				   clientScriptStart   +=	"	'directories=no,status=no,width='+w+',height='+h+''); 			";
				   clientScriptStart   +=	"}																	";
				   clientScriptStart   +=	" </script>															";

			if(!Page.IsClientScriptBlockRegistered("clientScriptStart"))
				Page.RegisterClientScriptBlock("clientScriptCheckAll", clientScriptStart);
		}

		// This must take place before the HTML is written to the output stream...
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);  // call the OnPreRender method of the base class Page

			// Registers Start again under the key "OpenNewWin", wrapped in HTML comment markers.
			// The doubled braces are String.Format escapes and come out as single braces in the
			// script.
			if (!Page.IsClientScriptBlockRegistered("OpenNewWin"))
				Page.RegisterClientScriptBlock("OpenNewWin", String.Format("<script language=\"JavaScript\">\r\n\t\t\t\t<!--\r\n\t\t\t\tfunction Start(page,w,h) \r\n\t\t\t\t{{\r\n\t\t\t\t\tOpenWin = this.open(page, '_blank','toolbar=no,menubar=no,' +\r\n\t\t\t\t\t\t'location=no,scrollbars=no,resizable=no,' +\r\n\t\t\t\t\t\t'directories=no,status=no,width='+w+',height='+h+'');    \r\n\t\t\t\t\t}}\r\n\t\t\t\t\r\n\t\t\t\t// -->\r\n\t\t\t\t</script>"));
		}
       
        /// <summary>
        /// The first role set hides the delete column (index 6). The second set, the read-only and
        /// Service Discovery roles, also hides the add-requirement label and button. A user in
        /// several roles gets every hiding that applies, and a user in none of them sees
        /// everything.
        /// </summary>
        private void CheckUsersRole()
        {
            if (HttpContext.Current.User.IsInRole("Read & Write") || HttpContext.Current.User.IsInRole("Read & Write (TelveVex only)")
                    || HttpContext.Current.User.IsInRole("Reqts only") || HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)")
                        || HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") || HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)")
                            || HttpContext.Current.User.IsInRole("Read & Write (UC & Reqts only)"))
            {
                //if not admin hide delete buttons
                PrettyDataGrid1.Columns[6].Visible = false;
            }

            if (HttpContext.Current.User.IsInRole("Read (Guest)") || HttpContext.Current.User.IsInRole("Read (TelveVex only)")
                            || HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") || HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)"))
            {
                lblNewReq.Visible = false;
                AddReq.Visible = false;
            }
        }
		
		private void BindGrid(string strSort)
		{
            // The label text is reset on every bind, so any caption given in markup is replaced.
            lblNewReq.Text = "add new Requirement...";
            int ucid = 0;

            // The two keys are checked in order, so CurrentUCID wins when both are present. If
            // neither is set, the id stays 0.
            if (Session["UCID"] != null)
                ucid = Convert.ToInt32(Session["UCID"]);

            if (Session["CurrentUCID"] != null)
                ucid = Convert.ToInt32(Session["CurrentUCID"]);

			DBSelect_.DBSelect	oSelect		=	new DBSelect_.DBSelect();
            DataSet	    ds		= oSelect.GetAllRequirementsDS(ucid);

            // For an empty result, one blank row is added so the grid still renders. Columns 0, 2,
            // 3, 5 and 6 are hidden, and the header of column 1 becomes a prompt. Row selection is
            // turned off so the blank row cannot be picked.
            if (ds.Tables[0].Rows.Count == 0)
            {
                // Runs exactly once, adding a single blank row.
                for (int i = 0; i < 1; i++)
                {
                    DataRow drCurrent = ds.Tables[0].NewRow();
                    ds.Tables[0].Rows.Add(drCurrent);
                }

                PrettyDataGrid1.Columns[0].Visible = false;
                PrettyDataGrid1.Columns[2].Visible = false;
                PrettyDataGrid1.Columns[3].Visible = false;
                PrettyDataGrid1.Columns[5].Visible = false;
                PrettyDataGrid1.Columns[6].Visible = false;
                PrettyDataGrid1.RowSelectionEnabled = false;

                PrettyDataGrid1.Columns[1].HeaderText = "Currently no requirements stored. Please select the '+' symbol to add requirements!";

                PrettyDataGrid1.DataSource = ds;
                PrettyDataGrid1.DataBind();
            }
            else
            {
                // Columns come only from the markup definition. Column 0 is hidden after binding,
                // but the edit handler still reads the requirement id from that cell.
                PrettyDataGrid1.AutoGenerateColumns = false;
                PrettyDataGrid1.DataSource = ds;
                PrettyDataGrid1.DataBind();

                PrettyDataGrid1.Columns[0].Visible = false;
            }
        }
		
		public bool EnableAutoGenerateColumn
		{
			get
			{
				return enableAutoGenerateColumn;
			}
			set
			{
				enableAutoGenerateColumn	=	value;
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches the click and grid event handlers before base.OnInit, so
		/// they are in place before postback events are raised.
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
		/// </summary>
		private void InitializeComponent()
		{    
            this.odbcSelectCommand1 = new System.Data.Odbc.OdbcCommand();
            this.odbcConnection1 = new System.Data.Odbc.OdbcConnection();
            this.odbcDataAdapter1 = new System.Data.Odbc.OdbcDataAdapter();
            this.dataSet1 = new System.Data.DataSet();
            this.dataView1 = new System.Data.DataView();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataView1)).BeginInit();
            // 
            // odbcSelectCommand1
            // 
            this.odbcSelectCommand1.CommandText = "select \"requirements\".* from \"requirements\"";
            this.odbcSelectCommand1.Connection = this.odbcConnection1;
            // 
            // odbcConnection1
            // 
            this.odbcConnection1.ConnectionString = "STMT=;OPTION=0;DSN=TelveVex;UID=root;DB=telvevex;SOCKET=;DESC=;SERVER=localhost;PORT=33" +
                "06";
            // 
            // odbcDataAdapter1
            // 
            this.odbcDataAdapter1.SelectCommand = this.odbcSelectCommand1;
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Locale = new System.Globalization.CultureInfo("en-GB");
            this.PrettyDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand);
            this.AddReq.Click += new System.Web.UI.ImageClickEventHandler(this.AddReq_Click);
            this.PrettyDataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_EditCommand);
            this.DelReq.Click += new System.Web.UI.ImageClickEventHandler(this.DelReq_Click);
            this.BrowseButton.Click += new System.Web.UI.ImageClickEventHandler(this.BrowseButton_Click);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataView1)).EndInit();

		}
		#endregion

		public void PrettyDataGrid1_EditCommand(object source, DataGridCommandEventArgs e)
		{	
            // Reads the requirement id from the row's first cell. Convert.ToInt32 throws if that
            // text is not numeric.
            Session["reqID"] = Convert.ToInt32(e.Item.Cells[0].Text);
            // "FR" and "UC" tell the popup the requirement type and its owner. The same values are
            // set by AddReq_Click.
            Session["ReqType"] = "FR";
            Session["ReqFor"] = "UC";

            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('EditReqVolere.aspx','big','width=670,height=425,resizable=yes','true');</script>");

          // Attaches Check_Clicked to each row's checkbox. When the session key methodCalled
          // converts to 1, an AddReqVolere popup script is written once for every row, so three
          // rows give three scripts.
          foreach (	DataGridItem item in PrettyDataGrid1.Items)
			{ 
                CheckBox cbSelected = (CheckBox)item.Cells[5].FindControl("cbSelectDelete");

                cbSelected.CheckedChanged += new System.EventHandler(Check_Clicked);

                if (Convert.ToInt16(Session["methodCalled"]) == 1)
                {
                    Response.Write("<script language = Javascript>var win=window.open('AddReqVolere.aspx','_blank','width=600,height=485,resizable=yes','true');</script>");
                }
			}
		}

		private void PrettyDataGrid1_PageIndexChanged_1(object source, DataGridPageChangedEventArgs e)
		{
			// The page index must be set before rebinding so that DataBind shows the requested
			// page.
			PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;
			BindGrid("RequirementID");
		}

		private void PrettyDataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			string strSortExpression;
			string strSortDirection;
			
			// Sort column and direction are kept in view state so they survive postbacks.
			strSortExpression		=	(string)ViewState["Sort"];
			strSortDirection		=	(string)ViewState["Direction"];
			
			// A new column starts ascending, and a repeat click flips the direction. For example,
			// clicking Title gives "Title asc", clicking it again gives "Title desc", and then
			// clicking Status gives "Status asc".
			if (strSortExpression != e.SortExpression)
			{
				strSortExpression	=	e.SortExpression;
				strSortDirection	=	"asc";
			}
			else
			{
				if (strSortDirection == "asc")
					strSortDirection	=	"desc";
				else
					strSortDirection	=	"asc";
			}
			ViewState["Sort"]		=	strSortExpression;
			ViewState["Direction"]	=	strSortDirection;

			BindGrid(strSortExpression + " " + strSortDirection);
		}

		private void DelReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			selected					=	false;

			DBDelete_.DBDelete			oDelete		=	new DBDelete_.DBDelete();
			
			foreach(	DataGridItem item in PrettyDataGrid1.Items)
			{ 
				// Header, footer and pager items have no checkbox in cell 5, so they are skipped.
				if(!((item.ItemType == ListItemType.Header) | (item.ItemType == ListItemType.Footer) | (item.ItemType == ListItemType.Pager)) )
				{
					CheckBox	cbSelectedDelete	= (CheckBox)item.Cells[5].FindControl("cbSelectDelete");

					// For each checked row, the primary key is taken from DataKeys at the item's
					// index and that requirement is deleted. This depends on the grid's
					// DataKeyField being the requirement id.
					bool ALLGBActionsSelected=cbSelectedDelete.Checked;
					if(ALLGBActionsSelected)
					{
						//getting primary key of record in table using which we delete record
						int requirementID = Convert.ToInt32(PrettyDataGrid1.DataKeys[item.ItemIndex]);
						//deleting the record for selected checkbox
                        oDelete.DeleteRequirement(requirementID);
						selected = true;
					}
				}
			}
			
			// Edit mode is cleared and the grid rebound so that deleted rows disappear in this
			// response.
			PrettyDataGrid1.EditItemIndex = -1;

			BindGrid("RequirementID");
		}

		private void AddReq_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('AddReqVolere.aspx','big','width=670,height=405,resizable=yes','true');</script>");
            // These session values are set in the same response that writes the popup script. The
            // popup's request to AddReqVolere.aspx therefore comes later and can read them.
            Session["ReqType"] = "FR";
            Session["ReqFor"] = "UC";
            Session["AddUCReq"] = "true";

            // AddSystemReq is removed so the add page sees only the use-case flag.
            // InsertThroughMFC and ReqInserted are cleared as well, and Session.Remove does
            // nothing for a missing key.
            if (Session["AddSystemReq"] != null)
                Session.Remove("AddSystemReq");

            Session.Remove("InsertThroughMFC");

            Session.Remove("ReqInserted");
		}

        protected void PrettyDataGrid1_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            Server.Transfer("", true);
        }


        private void Check_Clicked(object sender, System.EventArgs e)
        {
            // The string "1" is stored here, and the edit handler's Convert.ToInt16 turns it into
            // 1.
            Session["methodCalled"] = "1";
        }

        /// <summary>
        /// Deletes the single row whose delete command was raised, looks up its key by item index,
        /// then rebinds the grid.
        /// </summary>
        private void PrettyDataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            DBDelete_.DBDelete oDelete = new DBDelete_.DBDelete();
            
            //getting primary key of record in table using which we delete record
            int requirementID = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);

            oDelete.DeleteRequirement(requirementID);

            BindGrid("RequirementID");
        }

        protected void BrowseButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Records "UseCase" as the explorer target in session before opening ReqExplorer.aspx
            // in a fixed-size, scrollable popup.
            Session["ReqExplorerTarget"] = "UseCase";
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ReqExplorer.aspx','explorer','width=722,height=810,resizable=no, scrollbars=yes','true');</script>");
        }
	}
}

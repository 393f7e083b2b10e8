/*
 * Shows the glossary terms of one domain, system or use case in a PrettyDataGrid and lets terms be
 * deleted. The session values "GlossFor" ("Dom", "Sys" or "UC") and "GlossForID" decide which
 * glossary is shown, so the page that opens this control has to set both first. BindGrid is the
 * one place that loads and binds data, and the load, delete, sort and paging handlers all end by
 * calling it. Grid events are attached in OnInit, and the sort column and direction are kept in
 * view state between postbacks.
 */
namespace TelveVex
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using skmDataGrid;
    using DBDelete_;

    /// <summary>
    /// This class represents a user control that is used within a web datagrid
    /// </summary>
    public class GlossaryDataGrid : System.Web.UI.UserControl
    {

        protected PrettyDataGrid PrettyDataGrid1;
        protected System.Web.UI.WebControls.Label lblNewTerm;
        protected System.Web.UI.WebControls.ImageButton AddTerm;

        private void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The grid is bound only on the first request. After that it is rebuilt from view
                // state, and only handlers that change data rebind it.
                if(!Page.IsPostBack)
                {
                    BindGrid("TermID");
                }
            }
            catch(Exception ex)
            {
                Session["ErrorMsg"] = ex.ToString();
                // A binding failure is stored in session as "ErrorMsg" and shown by ErrorPage.aspx
                // in a popup instead of breaking the hosting page.
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>"); 
            }
        }
    

        /// <summary>
        /// Handlers, including the one for Load, are attached before base.OnInit so they are in
        /// place before any event of this request is raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        
        private void InitializeComponent()
        {    
            this.PrettyDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_DeleteCommand_1);
            this.PrettyDataGrid1.SelectedIndexChanged += new System.EventHandler(this.PrettyDataGrid1_SelectedIndexChanged);
            this.PrettyDataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_EditCommand);

            this.Load += new System.EventHandler(this.Page_Load);
        }

        //===========================================================
		// FUNCTION:	BindGrid (string strSort)
		// DESCRIPTION: Binds the grid with all glossary terms of a domain, system or use case
		//===========================================================
        void BindGrid(string strSort)
        {
            DBSelect_.DBSelect ds = new DBSelect_.DBSelect();
            int nsysID = 0;
            DataSet gloss = null;

            // The three branches differ only in which select method they call. A missing session
            // value or any other GlossFor text leaves gloss null, and the method returns without
            // binding, so the grid stays as it was.
            if (Session["GlossFor"] != null && Session["GlossFor"].ToString() == "Dom")
            {
                nsysID = Convert.ToInt32(Session["GlossForID"]);
                gloss = ds.GetGlossaryForDomDS(nsysID);
            }
            else if (Session["GlossFor"] != null && Session["GlossFor"].ToString() == "Sys")
            {
                nsysID = Convert.ToInt32(Session["GlossForID"]);
                gloss = ds.GetGlossaryForSysDS(nsysID);
            }
            else if (Session["GlossFor"] != null && Session["GlossFor"].ToString() == "UC")
            {
                nsysID = Convert.ToInt32(Session["GlossForID"]);
                gloss = ds.GetGlossaryForUCDS(nsysID);
            }
            
            if (gloss == null)
                return;

            // An empty result still needs a visible grid. One blank row is added so the header
            // renders, the data columns are hidden, and column 1's header carries the message
            // asking the user to add terms.
            if (gloss.Tables[0].Rows.Count == 0)
            {
                // The loop runs exactly once, adding a single empty row.
                for(int i = 0; i < 1; i++)
                {
                    DataRow nrow = gloss.Tables[0].NewRow();
                    gloss.Tables[0].Rows.Add(nrow);
                }
                
                PrettyDataGrid1.Columns[0].Visible = false;    // terms
                PrettyDataGrid1.Columns[2].Visible = false;    // Changed By
                PrettyDataGrid1.Columns[3].Visible = false;    // Date Changed
                PrettyDataGrid1.Columns[5].Visible = false;    // used in
                // Row selection is turned off so the blank placeholder row cannot be clicked like
                // a real term.
                PrettyDataGrid1.RowSelectionEnabled = false;
                PrettyDataGrid1.Columns[1].HeaderText = "Currently no terms stored. Please use the textbox below to add terms!";
                
                PrettyDataGrid1.DataSource = gloss;
                PrettyDataGrid1.DataBind();
            }
            else
            {
                // The grid uses its declared columns instead of generating them. Column 0 is
                // hidden after binding, so its values are still bound but not shown.
                PrettyDataGrid1.AutoGenerateColumns = false;
                PrettyDataGrid1.DataSource = gloss;
                PrettyDataGrid1.DataBind();
                PrettyDataGrid1.Columns[0].Visible = false;
            }
            
            // Clicking a row raises the grid's Edit command, which InitializeComponent routes to
            // PrettyDataGrid1_EditCommand.
            PrettyDataGrid1.RowClickEventCommandName = "Edit";
        }		
        
        //===========================================================
        // FUNCTION:	PrettyDataGrid1_EditCommand
        //===========================================================
        public void PrettyDataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)       
        {

        }
        
        //===========================================================
        // FUNCTION:	PrettyDataGrid1_PageIndexChanged_1()
        //===========================================================
        private void PrettyDataGrid1_PageIndexChanged_1(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new page index has to be set before rebinding so the grid shows the requested
            // page of the freshly loaded set.
            PrettyDataGrid1.CurrentPageIndex = e.NewPageIndex;
            BindGrid("RequirementID");
        }

        //===========================================================
        // FUNCTION:	PrettyDataGrid1_SortCommand()
        // DESCRIPTION: This function enables the automatic sorting within the datagrid
        //===========================================================
        private void PrettyDataGrid1_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // The last sort column and direction survive postbacks in view state. A new column
            // starts ascending and each further click on the same column flips the direction, so
            // three clicks on one column give asc, desc, asc.
            string sort = (string)ViewState["Sort"];
            string direction = (string)ViewState["Direction"];
            // column with link clicked....
            // if column already sorted...reverse the sort ....
            if (sort != e.SortExpression)
            {
                sort = e.SortExpression;
                direction = "asc";
            }
            else
            {
                if (direction == "asc")
                    direction = "desc";
                else
                    direction = "asc";
            }
            // preserve ( save ) the current column and the sort...
            ViewState["Sort"] = sort;
            // Both values are saved before rebinding, and BindGrid then receives them joined by a
            // space, for example "TermValue desc".
            ViewState["Direction"] = direction;
            // again...get the data re. the click and databind
            BindGrid(sort + " " + direction);
        }
        
        //===========================================================
        // FUNCTION:	JSDeleteConfirm()
        // DESCRIPTION: - Contrcuts the JS for the confirmation dialogue in order to delete a node
        //===========================================================
        private string JSDeleteConfirm()
        {
            string confirmYesNo = "";
            string javascript = "";	//used to define and onclick event handler
            
            javascript += "<script language=JavaScript id='ConfirmDelete'>\n";
            javascript += Environment.NewLine;
            javascript += "function confirmDelete(result)";
            javascript += Environment.NewLine;
            javascript += "{";
            javascript += Environment.NewLine;
            javascript += "switch (result)";
            javascript += Environment.NewLine;
            javascript += "{";
            javascript += Environment.NewLine;
            javascript += "case 0:";
            javascript += Environment.NewLine;
            javascript += confirmYesNo + " = 0";
            javascript += Environment.NewLine;
            javascript += "break;";
            javascript += "case 1:";
            javascript += Environment.NewLine;
            javascript += confirmYesNo + " = 1";
            javascript += Environment.NewLine;
            javascript += "break;";
            javascript += Environment.NewLine;
            javascript += "}";
            javascript += Environment.NewLine;
            javascript += "}";
            javascript += "\n</script>";
           
            return confirmYesNo;
        }
        
        //===========================================================
        // FUNCTION:	PrettyDataGrid1_DeleteCommand()
        // DESCRIPTION: This function enables the ability to delete an individual term 
        // from the database 
        //===========================================================
        private void PrettyDataGrid1_DeleteCommand(object source, 
			System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // DataKeys is indexed by the clicked item's position in the rendered page and holds
            // that row's key. The term is deleted by that key, and the grid is then reloaded from
            // the database so the removed row disappears.
            DBDelete ds = new DBDelete();
            
            //get the ID of the relevant term
            int nTermID = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
                     
            //delete ...
            ds.DeleteTerm(nTermID);


            //rebind the datagrid to reflect the changes
            BindGrid("TermID");

            PrettyDataGrid1.RowClickEventCommandName = "Edit";			
        }
        private void PrettyDataGrid1_DeleteCommand_1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // This has the same steps as PrettyDataGrid1_DeleteCommand. This is the handler that
            // InitializeComponent attaches to DeleteCommand.
            DBDelete ds = new DBDelete();
            
            //get the ID of the relevant term
            int nTermID = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
                     
            //delete ...
            ds.DeleteTerm(nTermID);


            //rebind the datagrid to reflect the changes
            BindGrid("TermID");

            PrettyDataGrid1.RowClickEventCommandName = "Edit";			
        }
        
        //===========================================================
        // FUNCTION:	PrettyDataGrid1_ItemDataBound()
        //===========================================================
        private void PrettyDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
			try
			{
				if (e.Item.ItemType == ListItemType.Item || 
					e.Item.ItemType == ListItemType.AlternatingItem)
				{
				}
			}
			catch(Exception ex)
			{
				Session["ErrorMsg"] = ex.ToString();
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>"); 
			}
        }                
        
        public void Link_Click(Object sender, System.EventArgs e)
        {
            try
            {
            }
            catch(Exception ex)
            {
                Session["ErrorMsg"] = ex.ToString();
                Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");              
            }
        }
        
        private void PrettyDataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

    }
}

namespace TelveVex.Admin
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using skmDataGrid;
    using ClassComponents;
    using DBSelect_;
    using DBDelete_;
    using DBInsert_;   
    using DBUpdate_;
    
    /// <summary>
    ///		Links a user to domains, systems and use cases.
    /// </summary>
    public class DomainExplorer : System.Web.UI.Page
    {

        #region Variables

        /// <summary>
        /// Per-request working copy of the selection, keyed by domain ID (boxed int) with
        /// DomainComp values. It is rebuilt empty on every request, so handlers reload it from
        /// Session["selectedInfo"] before reading or changing it.
        /// </summary>
        protected SortedList selectedInfo;
        /// <summary>
        /// Provider key of the user being edited, taken from Session["userName"]; set in Page_Load
        /// before any handler runs.
        /// </summary>
        private string curUserID = null;

        #endregion Variables

        #region Controls

        protected HtmlForm Form1;
        protected LinkButton CheckAllInfo;
        protected LinkButton UnCheckAllInfo;
        protected PrettyDataGrid PrettyDataGrid1;
        protected PrettyDataGrid PrettyDataGrid2;
        protected PrettyDataGrid PrettyDataGrid3;
        protected Button btnUpdateUserDomains;
        protected Button btnCancel;
        protected Label lblMessage;
        protected Label lblError;

        #endregion Controls


        #region Page Events
        
        /// <summary>
        /// Every request needs Session["userName"] to name the user being assigned. Without it the
        /// page sends the browser to the error page.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {

            if (Session["userName"] != null)
            {
                try
                {
                    // Reset on every request. The lasting selection lives only in
                    // Session["selectedInfo"].
                    selectedInfo = new SortedList();
                    curUserID = string.Empty;
                    // The key must be resolved before the first-load branch, because GetUserInfo
                    // and the save button both read curUserID.
                    curUserID = Membership.GetUser((string)Session["userName"]).ProviderUserKey.ToString();

                    // Put user code to initialize the page here.
                    if (!Page.IsPostBack)
                    {
                        //populate PrettyDataGrid1 which contains Domains
                        BindDomainGrid("DomID");

                        // Starts as an empty list so the Count test below works when curUserID is
                        // empty and no lookup is made.
                        List<DomainComp> linkedInfo = new List<DomainComp>();

                        if (curUserID != string.Empty)
                            linkedInfo = GetUserInfo();

                        //if no user info, nothing in session
                        if (linkedInfo.Count > 0)
                            Session["selectedInfo"] = TransformDomainCompListToSortedList(linkedInfo);

                        // A selection kept in the session from earlier in the visit is also
                        // re-checked here, even when the user has no stored links.
                        if (Session["selectedInfo"] != null)
                            CheckDomSysUCFromSession();
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text is handed to the error page through the session, and
                    // that page opens in a pop-up window.
                    Session["ErrorMsg"] = ex.ToString();
                    Response.Write("<script language = Javascript> " +
                        "var newWindow = null; " +
                        "if (newWindow){ " +
                        "if (!newWindow.closed){ " +
                        "newWindow.focus(); }} " +

                        "var win=window.open('../ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');" +
                        "</script>");
                }
            }
            else
            {
                // Reached when no user was chosen before opening this page.
                string STR_Error = "Please select a user first!";
                Session["ErrorMsg"] = STR_Error;
                Response.Redirect("../ErrorPage.aspx");
            }

        }

        #endregion Page Events


        #region Web Form Designer generated code

        /// <summary>
        /// The grid ItemCommand handlers must be wired before base.OnInit so they are in place when
        /// postback events are raised.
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
            this.PrettyDataGrid1.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid1_SelectItem);
            this.PrettyDataGrid2.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PrettyDataGrid2_SelectItem);

        }

        #endregion Web Form Designer generated code

        #region CheckBox Events


        /// <summary>
        /// Selects every domain shown, with all of its systems and use cases, and replaces any
        /// earlier selection in the session.
        /// </summary>
        protected void CheckAllInfo_Click(object sender, System.EventArgs e)
        {
            try
            {
                //If no domain was selected and systems and usecases 
                //were loaded, reset the session variable that has 
                //the id of the last domain selected
                Session.Remove("domID");

                //Load ALL systems from datastore
                BindSystemGrid("SysID");

                //If no system was selected and usecases 
                //were loaded, reset the session variable that has 
                //the id of the last system selected
                Session.Remove("sysID");

                //Load ALL usecases from datastore
                BindUseCaseGrid("UCID");

                // Runs after both grids are rebound, so the grids show the full lists while the
                // session gets the complete tree.
                CheckAllDomSysUC();


            }
            catch (Exception ex)
            {
                // Errors are written inline into the response; the page keeps rendering.
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.<br>");

            }
        }

        /// <summary>
        /// Builds the complete domain, system and use case tree from the data store for each row in
        /// the domain grid, and ticks each domain box. Only domain checkboxes are ticked here; the
        /// system and use case grids are not.
        /// </summary>
        private void CheckAllDomSysUC()
        {
            // The cleared list is then filled completely. Without clearing, the Add below would
            // throw on a domain ID that is already a key.
            this.selectedInfo.Clear();

            foreach (DataGridItem itemDom in PrettyDataGrid1.Items)
            {
                ((CheckBox)(itemDom.Cells[2].FindControl("CheckBoxDom"))).Checked
                    = true;

                // Cells[0] holds the domain ID and Cells[1] the name.
                int curDomainID = Convert.ToInt32(itemDom.Cells[0].Text);
                string curDomainName = itemDom.Cells[1].Text;

                DomainComp dom = new DomainComp();
                dom.DomainID = curDomainID;
                dom.DomainName = curDomainName;

                dom.Systems = new List<SystemComp>();

                DBSelect dbSelDom = new DBSelect();
                // Two lookups per domain: one for its systems, then one for each system's use
                // cases.
                List<SystemComp> Systems = dbSelDom.GetSystems(curDomainID);
                for (int i = 0; i < Systems.Count; i++)
                    Systems[i].Usecases = dbSelDom.GetUseCases(Systems[i].SystemID);

                dom.Systems = Systems;

                //Add it to the SortedList
                selectedInfo.Add(curDomainID, dom);

            }

            //Update the session data
            Session["selectedInfo"] = this.selectedInfo;

        }

        /// <summary>
        /// Clears every checkbox and the whole session selection, then reloads the system and use
        /// case grids with the current domID and sysID still in the session.
        /// </summary>
        protected void UnCheckAllInfo_Click(object sender, System.EventArgs e)
        {
            foreach (DataGridItem itemDom in PrettyDataGrid1.Items)
            {
                ((CheckBox)(itemDom.Cells[2].FindControl("CheckBoxDom"))).Visible = true;
                ((CheckBox)(itemDom.Cells[2].FindControl("CheckBoxDom"))).Enabled = true;
                ((CheckBox)(itemDom.Cells[2].FindControl("CheckBoxDom"))).Checked
                    = false;

                // The converted ID is not used afterwards.
                int curDomainID = Convert.ToInt32(itemDom.Cells[0].Text);


            }

            // The same cleared list is stored in the session below. On save it becomes an empty
            // list, not null, so the "select at least one" check does not catch it.
            selectedInfo.Clear();

            //Update the session data
            Session["selectedInfo"] = this.selectedInfo;
            // Re-enables the child grids, which may have been disabled by earlier handling.
            PrettyDataGrid2.Enabled = true;
            PrettyDataGrid3.Enabled = true;

            BindSystemGrid("SysID");
            BindUseCaseGrid("UCID");
        }

        /// <summary>
        /// Ticks each grid row whose ID appears anywhere in the session tree. Only rows currently
        /// bound in each grid can be ticked. On first load the system and use case grids have not
        /// been bound yet.
        /// </summary>
        private void CheckDomSysUCFromSession()
        {
            if (Session["selectedInfo"] != null)
            {
                //Create a SortedList for easier lookups

                SortedList sortTree = (SortedList)Session["selectedInfo"];


                if (sortTree != null)
                {

                    //For each domain in the collection of domains
                    foreach (int curDomID in sortTree.Keys)
                    {
                        // Matching compares cell text with the ID's ToString(), so Cells[0] must
                        // hold the plain decimal ID.
                        DomainComp curDom = (DomainComp)sortTree[curDomID];

                        //Check the DomainComps in the session variable if they exist in the datagrid.
                        //  Then check their system ids if they exist in the datagrid.

                        foreach (DataGridItem itemDom in PrettyDataGrid1.Items)
                        {
                            if (itemDom.Cells[0].Text.Equals(curDom.DomainID.ToString()))
                                ((CheckBox)(itemDom.Cells[2].FindControl("CheckBoxDom"))).Checked
                                    = true;
                        }

                        foreach (SystemComp curSys in curDom.Systems)
                        {
                            foreach (DataGridItem itemSys in PrettyDataGrid2.Items)
                            {
                                if (itemSys.Cells[0].Text.Equals(curSys.SystemID.ToString()))
                                    ((CheckBox)(itemSys.Cells[2].FindControl("CheckBoxSys"))).Checked
                                        = true;
                            }
                            foreach (UseCaseComp curUC in curSys.Usecases)
                            {
                                foreach (DataGridItem itemUC in PrettyDataGrid3.Items)
                                {
                                    if (itemUC.Cells[0].Text.Equals(curUC.UseCaseID.ToString()))
                                        ((CheckBox)(itemUC.Cells[2].FindControl("CheckBoxUC"))).Checked
                                            = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the session tree as a list in ascending domain ID order, or null when nothing is
        /// stored. The save button treats null as "nothing selected".
        /// </summary>
        private List<DomainComp> TransformSessionInfoToDomainCompList()
        {
            List<DomainComp> domList = new List<DomainComp>();
            if (Session["selectedInfo"] != null)
            {
                //Create a SortedList for easier lookups
                this.selectedInfo = (SortedList)Session["selectedInfo"];

                if (this.selectedInfo != null)
                {

                    //For each domain in the collection of domains
                    foreach (int curDomID in this.selectedInfo.Keys)
                    {
                        // Entries are the same objects that are held in the session, not copies.
                        DomainComp domComp = (DomainComp)selectedInfo[curDomID];
                        domList.Add(domComp);
                    }

                    return domList;
                }
                else return null;
            }
            else return null;
        }

        /// <summary>
        /// Returns null for an empty or null list, so Page_Load leaves Session["selectedInfo"]
        /// unset when the user has no links.
        /// </summary>
        private SortedList TransformDomainCompListToSortedList(List<DomainComp> domainCompList)
        {
            SortedList selectedInfo = new SortedList();

            if (domainCompList != null)
            {
                if (domainCompList.Count > 0)
                {
                    foreach (DomainComp dom in domainCompList)
                    {
                        // Throws ArgumentException if two DomainComp entries share a DomainID.
                        selectedInfo.Add(dom.DomainID, dom);
                    }
                    return selectedInfo;
                }
                else return null;
            }
            else return null;
        }

        /// <summary>
        /// Writes the session tree straight into the response as domain, system and use case names,
        /// one per line. It is called from Button1_Click.
        /// </summary>
        private void print()
        {
            if (Session["selectedInfo"] != null)
            {
                //Create a SortedList for easier lookups

                SortedList sortTree = (SortedList)Session["selectedInfo"];


                if (sortTree != null)
                {

                    //For each domain in the collection of domains
                    foreach (int curDomID in sortTree.Keys)
                    {
                        DomainComp curDom = (DomainComp)sortTree[curDomID];

                        Response.Write(curDom.DomainName + "<br>");

                        foreach (SystemComp curSys in curDom.Systems)
                        {
                            Response.Write(curSys.SystemName + "<br>");

                            foreach (UseCaseComp curUC in curSys.Usecases)
                            {
                                Response.Write(curUC.UseCaseName + "<br>");

                            }
                        }
                        Response.Write("<br>");
                    }
                }
                else Response.Write("none");
            }
        }

        //Method loads the domains, systems and usecases linked to the current user
        private List<DomainComp> GetUserInfo()
        {       
            List<DomainComp> selectedInfo = new List<DomainComp>();
            DBSelect dbSel = new DBSelect("useradmin");

            selectedInfo = dbSel.GetDomainsLinkedToUser(curUserID);

            if (selectedInfo.Count > 0)
            {
                foreach (DomainComp dom in selectedInfo)
                {
                    dom.Systems = new List<SystemComp>();
                    dom.Systems = dbSel.GetSystemsLinkedToUser(curUserID, dom.DomainID);

                    if (dom.Systems.Count > 0)
                    {                       
                        foreach (SystemComp curSys in dom.Systems)
                        {
                            curSys.Usecases = new List<UseCaseComp>();
                            curSys.Usecases = dbSel.GetUsecasesLinkedToUser(curUserID, curSys.SystemID);
                        }
                    }
                }
            }

            return selectedInfo;
        }       

        #endregion CheckBox Events

        #region Buttons


        /// <summary>
        /// Saving replaces the user's links: everything is deleted, then domains, systems and use
        /// cases are inserted in that order. The parent rows must exist before their children are
        /// inserted.
        /// </summary>
        protected void btnUpdateUserDomains_Click(object sender, System.EventArgs e)
        {
            List<DomainComp> domList = TransformSessionInfoToDomainCompList();

            //Delete existing record from useridinformation

            try
            {
                // A null list means no selection was ever stored in the session. The user's
                // existing links are then kept, and only an error is shown.
                if (domList != null)//Only delete existing data if any new data is selected
                {
                    DBDelete dbDel = new DBDelete("useradmin");
                    // The delete runs before the curUserID check below, so an empty ID would still
                    // run the delete.
                    dbDel.DeleteUserInDomain(curUserID);//note this deletes all info and inserts any new info
                    dbDel.DeleteUserInSystem(curUserID);
                    dbDel.DeleteUserInUsecase(curUserID);

                    if (curUserID != string.Empty)//This is because this case would be when no user id is selected. The database would not allow for an empty string to be the column value of the userID_senior table because of the foreign key relationship (to entryID)
                    {
                        //Insert into useridinformation
                        DBInsert dbIns = new DBInsert("useradmin");

                        // Each insert's return message overwrites the last one. None of them is
                        // checked.
                        string retMsg = dbIns.InsertDomainsLinkedToUser(curUserID, domList);

                        foreach (DomainComp dom in domList)
                        {
                            retMsg = dbIns.InsertSystemsLinkedToUser(curUserID, dom.Systems, dom.DomainID);

                            foreach (SystemComp curSys in dom.Systems)
                            {
                                retMsg = dbIns.InsertUsecasesLinkedToUser(curUserID, curSys.Usecases, curSys.SystemID);
                            }
                        }
                    }
                }
                else//This would be where they did not select anything
                {
                    lblError.Text = "Select at least one Domain/System/Usecase!";
                    return;
                }

                Session["PopUpMessage"] = "The User information has been updated successfully.";

                // Redirect ends the request with a ThreadAbortException. The catch below would
                // show that in lblError if it were caught there.
                Response.Redirect("../Admin/SuccessUser.aspx");
            }
            catch (Exception ex)
            {
                lblError.Text = ex.ToString();
            }

        }

        /// <summary>
        /// Drops the unsaved selection and closes the browser window through script.
        /// </summary>
        protected void btnCancel_Click(object sender, System.EventArgs e)
        {
            Session.Remove("selectedInfo");
            Response.Write("<script language = Javascript>var win=window.close();</script>");
        }

        #endregion Buttons

        #region Data Control

        #region Domain Data Control

        /// <summary>
        /// Project managers see only the domains tied to their own provider key; everyone else sees
        /// all domains. The strSort argument is not used.
        /// </summary>
        protected void BindDomainGrid(string strSort)
        {
            DataSet ds = new DataSet();

            //Check if the user is a Project Manager
            if (HttpContext.Current.User.IsInRole("Project Manager"))
            {
                DBSelect dbSel = new DBSelect("useradmin");
                ds = dbSel.GetAllDomainsForProjectManagerDS(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey);
            }
            else //Administrator
            {
                DBSelect dbSel = new DBSelect();
                ds = dbSel.GetAllDomainsDS();

            }

            //Make sure there is some data in the DataGrid
            if (ds.Tables[0].Rows.Count == 0)
            {
                // A blank row lets the grid render, so the "No domains!" header shows instead of
                // an empty grid. The ID and checkbox columns are hidden because that row has no
                // data.
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());

                this.PrettyDataGrid1.Columns[0].Visible = false;
                PrettyDataGrid1.Columns[2].Visible = false;

                PrettyDataGrid1.RowSelectionEnabled = false;
                PrettyDataGrid1.Columns[1].HeaderText = "No domains!";

                PrettyDataGrid1.DataSource = ds;
                PrettyDataGrid1.DataBind();

            }
            else
            {
                // Column 0 holds the ID. It is hidden but still rendered into Cells[0].Text, which
                // the handlers read back.
                PrettyDataGrid1.Columns[0].Visible = false;

                PrettyDataGrid1.AutoGenerateColumns = false;
                PrettyDataGrid1.DataSource = ds;
                PrettyDataGrid1.DataBind();
            }


        }

        /// <summary>
        /// Selecting a domain row rebinds the system grid for that domain, resets the use case
        /// grid, and highlights the row.
        /// </summary>
        public void PrettyDataGrid1_SelectItem(object source, DataGridCommandEventArgs e)
        {

            try
            {

                SelectedDomainItem(e, PrettyDataGrid1, PrettyDataGrid2);

                //If no system was selected and usecases 
                //were loaded, reset the session variable that has 
                //the id of the last system selected
                Session.Remove("sysID");

                //Load the new set of associated usecases based on the new domain
                BindUseCaseGrid("UCID");

                // DataSetIndex is used as the selected row index; this assumes the grid is not
                // paged.
                int index = e.Item.DataSetIndex;

                //Keep the currently selected item highlighted along with its row

                PrettyDataGrid1.SelectedIndex = index;

            }
            catch (Exception ex)
            {
                Session["ErrorMsg"] = ex.ToString();
                Response.Redirect("../ErrorPage.aspx");
            }
        }

        /// <summary>
        /// Stores the selected domain and the state of its checkbox in the session.
        /// Check_Clicked_System reads both later. An unticked domain disables its systems' boxes,
        /// and a ticked one re-checks the systems already kept for it.
        /// </summary>
        private void SelectedDomainItem(DataGridCommandEventArgs e, PrettyDataGrid dataGridDom
            , PrettyDataGrid dataGridSys)
        {
            //Id can be used for querying the information in the other datagrids
            int domID = Convert.ToInt32(e.Item.Cells[0].Text);
            // Stored as a boxed int, so ContainsKey on the int-keyed SortedList matches it.
            Session["domID"] = domID;

            //To keep track if the CheckBox has been checked per domain to facilitate
            //the selection process for Systems and Usecases
            bool checkBoxDomState = ((CheckBox)(e.Item.Cells[2].FindControl("CheckBoxDom")))
                .Checked;

            // Check_Clicked_System casts this value to bool, so a domain row must have been
            // selected or ticked before any system checkbox is used.
            Session["curCheckBoxDom"] = checkBoxDomState;

            if (Session["domID"] != null)
            {
                BindSystemGrid("SysID");

                if (checkBoxDomState == false)
                {
                    foreach (DataGridItem itemSys in dataGridSys.Items)
                    {
                        ((CheckBox)(itemSys.Cells[2].FindControl("CheckBoxSys")))
                                .Checked = false;
                        ((CheckBox)(itemSys.Cells[2].FindControl("CheckBoxSys")))
                                .Enabled = false;

                    }
                }
                else
                {
                    foreach (DataGridItem itemSys in dataGridSys.Items)
                    {
                        ((CheckBox)(itemSys.Cells[2].FindControl("CheckBoxSys")))
                        .Enabled = true;
                    }

                }
            }

            //Check any systems if they are in memory from previous selection
            if (Session["selectedInfo"] != null)
            {
                //Create a SortedList for easier lookups

                this.selectedInfo = (SortedList)Session["selectedInfo"];

                //If a domain has been previously selected, check it
                if (selectedInfo.ContainsKey(domID))
                {

                    // Runs after BindSystemGrid, because rebinding would reset the checkboxes set
                    // here.
                    CheckSelectedSystems(selectedInfo, domID, dataGridSys);
                }


            }
        }

        /// <summary>
        /// Ticks every system and use case row bound in the grids right now and stores them under
        /// this domain. Unlike Check_Clicked_Domain, the tree comes from the grids, not from the
        /// data store.
        /// </summary>
        public void Check_Clicked_Domain2(Object sender, EventArgs e)
        {
            try
            {
                //If the checkall button is used first, then the domain checkbox is used, we need to rebind all the systems
                //because it will be filtered by domain
                BindSystemGrid("SysID");

                CheckBox cb = (CheckBox)sender;

                DataGridItem dgi = (DataGridItem)cb.NamingContainer;


                //Get the selected checkbox state
                bool checkBoxState = ((CheckBox)(dgi.Cells[2].FindControl("CheckBoxDom"))).Checked;


                int curDomainID = Convert.ToInt32(dgi.Cells[0].Text);
                string curDomainName = dgi.Cells[1].Text;

                if (Session["selectedInfo"] != null)
                    this.selectedInfo = (SortedList)Session["selectedInfo"];

                if (checkBoxState == true)
                {
                    //If true, need to recurse through domains systems and usecases and mark the checkboxes true

                    DomainComp dom = new DomainComp();
                    dom.DomainID = curDomainID;
                    dom.DomainName = curDomainName;
                    // The domain entry is rebuilt from scratch. The Remove below must come before
                    // the Add, because SortedList.Add throws on an existing key.
                    dom.Systems = new List<SystemComp>();

                    //Delete item so we can rewrite domain
                    selectedInfo.Remove(curDomainID);

                    //Iterate through systems

                    foreach (DataGridItem itemSys in PrettyDataGrid2.Items)
                    {
                        SystemComp sys = new SystemComp();
                        ((CheckBox)(itemSys.Cells[2].FindControl("CheckBoxSys")))
                            .Enabled = true;

                        // DataKeys gives the system ID by row index, so the grid must have
                        // DataKeyField set.
                        sys.SystemID = Convert.ToInt32(PrettyDataGrid2.DataKeys[itemSys.ItemIndex]);
                        sys.SystemName = itemSys.Cells[1].Text;
                        // Every system receives the same use case rows, namely those bound in the
                        // use case grid at this moment.
                        sys.Usecases = new List<UseCaseComp>();

                        //Iterate through use cases
                        foreach (DataGridItem itemUC in PrettyDataGrid3.Items)
                        {
                            UseCaseComp uc = new UseCaseComp();
                            ((CheckBox)(itemUC.Cells[2].FindControl("CheckBoxUC")))
                            .Enabled = true;

                            uc.UseCaseID = Convert.ToInt32(PrettyDataGrid3.DataKeys[itemUC.ItemIndex]);
                            uc.UseCaseName = itemUC.Cells[1].Text;

                            sys.Usecases.Add(uc);

                            CheckUsecase(uc, PrettyDataGrid3);
                        }
                        dom.Systems.Add(sys);

                        CheckSystem(sys, PrettyDataGrid2);
                    }

                    //Now add it to the SortedList
                    selectedInfo.Add(curDomainID, dom);

                    //Update the session data
                    Session["selectedInfo"] = this.selectedInfo;

                }
                else
                {
                    //If false, need to recurse again through the systems and uses cases and mark the checkboxes false

                    //update domain
                    selectedInfo.Remove(curDomainID);

                    //Update the session data
                    Session["selectedInfo"] = this.selectedInfo;

                    // Unticking keeps the domain rows but reloads the child grids unticked.
                    PrettyDataGrid2.Enabled = true;
                    PrettyDataGrid3.Enabled = true;

                    //update systems
                    BindSystemGrid("SysID");

                    //update usecase
                    BindUseCaseGrid("UCID");

                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.<br>");
            }
        }

        /// <summary>
        /// Ticking a domain stores its complete system and use case tree from the data store and
        /// ticks its rows in the system grid. Unticking drops the domain from the selection.
        /// </summary>
        public void Check_Clicked_Domain(Object sender, EventArgs e)
        {
            try
            {

                //Get the the CheckBox
                //Get the the row that was "Selected" at the time the CheckBox Checked
                //Get at the cells in the item
                CheckBox cb = (CheckBox)sender;

                DataGridItem dgi = (DataGridItem)cb.NamingContainer;


                //Get the selected checkbox state
                bool checkBoxState = ((CheckBox)(dgi.Cells[2].FindControl("CheckBoxDom")))
                    .Checked;


                int curDomainID = Convert.ToInt32(dgi.Cells[0].Text);

                // Set before BindSystemGrid so the grid lists this domain's systems; the box's
                // state is what Check_Clicked_System reads for this domain.
                Session["domID"] = curDomainID;
                Session["curCheckBoxDom"] = checkBoxState;
                string curDomainName = dgi.Cells[1].Text;

                if (Session["selectedInfo"] != null)
                    this.selectedInfo = (SortedList)Session["selectedInfo"];

                BindSystemGrid("SysID");

                if (checkBoxState == true)
                {
                    //If true, need to recurse through domains systems and usecases and mark the checkboxes true


                    DomainComp dom = new DomainComp();
                    dom.DomainID = curDomainID;
                    dom.DomainName = curDomainName;
                    dom.Systems = new List<SystemComp>();

                    DBSelect dbSel = new DBSelect();
                    // The tree comes from the data store, not from the grid, so it is complete
                    // even for systems that are not shown.
                    List<SystemComp> Systems = dbSel.GetSystems(curDomainID);
                    for (int i = 0; i < Systems.Count; i++)
                        Systems[i].Usecases = dbSel.GetUseCases(Systems[i].SystemID);

                    dom.Systems = Systems;

                    //Delete item so we can rewrite domain
                    selectedInfo.Remove(curDomainID);

                    //write a new domain based on new selections
                    selectedInfo.Add(curDomainID, dom);
                    // Only ticks boxes. The systems already stored above are not changed by this
                    // loop.
                    foreach (DataGridItem itemSys in PrettyDataGrid2.Items)
                    {
                        SystemComp sys = new SystemComp();

                        //Enable systems if they were disabled
                        ((CheckBox)(itemSys.Cells[2].FindControl("CheckBoxSys")))
                        .Enabled = true;

                        // sys carries only the ID that CheckSystem uses for matching; it is not
                        // added to the tree.
                        sys.SystemID = Convert.ToInt32(PrettyDataGrid2.DataKeys[itemSys.ItemIndex]);
                        sys.SystemName = itemSys.Cells[1].Text;

                        //Check the system in the grid
                        CheckSystem(sys, PrettyDataGrid2);
                    }

                    //Update the session data
                    Session["selectedInfo"] = this.selectedInfo;

                }
                else
                {
                    //update domain
                    selectedInfo.Remove(curDomainID);

                    //Update the session data
                    Session["selectedInfo"] = this.selectedInfo;

                    PrettyDataGrid2.Enabled = true;
                    PrettyDataGrid3.Enabled = true;

                    BindSystemGrid("SysID");
                    BindUseCaseGrid("UCID");
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.<br>");

            }
        }

        #endregion Domain Data Control

        #region System Data Control

        /// <summary>
        /// Binds the system grid for Session["domID"], or for 0 when none is set. Project managers
        /// are limited to their own systems. The strSort argument is not used.
        /// </summary>
        protected void BindSystemGrid(string strSort)
        {
            int domainID = 0;
            if (Session["domID"] != null)
                domainID = Convert.ToInt32(Session["domID"]);

            DataSet ds = new DataSet();

            if (HttpContext.Current.User.IsInRole("Project Manager"))
            {
                DBSelect dbSel = new DBSelect("useradmin");
                ds = dbSel.GetAllSystemsForProjectManagerDS(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey, domainID);
            }
            else //Administrator
            {
                DBSelect dbSel = new DBSelect();
                ds = dbSel.GetAllSystemsDS(domainID);

            }


            //Make sure there is some data in the DataGrid
            if (ds.Tables.Count == 0)
            {
                // The empty-table branch runs only when no table comes back at all. A returned
                // table with zero rows goes to the normal branch.
                ds.Tables.Add(new DataTable());
                // NewRow creates a row without adding it, so the bound table stays empty.
                ds.Tables[0].NewRow();

                
                PrettyDataGrid2.Columns[0].Visible = false;
                PrettyDataGrid2.Columns[2].Visible = false;

                PrettyDataGrid2.RowSelectionEnabled = false;
                PrettyDataGrid2.Columns[1].HeaderText = "No systems for this domain!";

                PrettyDataGrid2.DataSource = ds;
                PrettyDataGrid2.DataBind();

            }
            else
            {
                // Column 0 stays hidden but its text is still read as the system ID.
                PrettyDataGrid2.Columns[0].Visible = false;
                PrettyDataGrid2.AutoGenerateColumns = false;

                PrettyDataGrid2.DataSource = ds;
                PrettyDataGrid2.DataBind();
            }




        }

        //This will recurse through the domains and mark specific systems checkboxes
        //true based on what is in the selectedInfo SortedList and update the checkbox
        // checked = true
        private void CheckSelectedSystems(SortedList selectedInfo, int domID, PrettyDataGrid dataGrid)
        {
            // The caller has already checked that domID is a key; otherwise dom would be null
            // here.
            DomainComp dom = (DomainComp)selectedInfo[domID];

            for (int i = 0; i < dom.Systems.Count; i++)
            {
                CheckSystem(dom.Systems[i], dataGrid);
            }

        }
        //Take a single system and use it to
        // determine which system is to have its checkbox checked
        private void CheckSystem(SystemComp system, PrettyDataGrid dataGrid)
        {


            string curCheckboxName = "CheckBoxSys";


            foreach (DataGridItem system_DataItem in dataGrid.Items)
            {
                int tmpSysId = system.SystemID;
                if (system_DataItem.Cells[0].Text == tmpSysId.ToString())
                {
                    ((CheckBox)(system_DataItem.Cells[2].FindControl(curCheckboxName)))
                      .Checked = true;
                }

            }

        }

        /// <summary>
        /// Adds or removes one system under the domain last selected, but only when that domain's
        /// checkbox was ticked at selection time. Otherwise the selection is left unchanged.
        /// </summary>
        public void Check_Clicked_System(Object sender, EventArgs e)
        {
            try
            {

                //Get the selectedInfo from the session if its been stored
                if (Session["selectedInfo"] != null)
                    this.selectedInfo = (SortedList)Session["selectedInfo"];

                //Get the the CheckBox
                //Get the the row that was "Selected" at the time the CheckBox Checked
                //Get at the cells in the item
                CheckBox cb = (CheckBox)sender;

                DataGridItem dgi = (DataGridItem)cb.NamingContainer;

                //Get the selected checkbox state
                bool checkBoxState = ((CheckBox)(dgi.Cells[2].FindControl("CheckBoxSys")))
                    .Checked;

                int curSystemID = Convert.ToInt32(PrettyDataGrid2.DataKeys[dgi.ItemIndex]);
                // Must be set before the FindIndex below, because IsSameAsSystemInSession compares
                // against Session["sysID"].
                Session["sysID"] = curSystemID;


                string curSystemName = dgi.Cells[1].Text;

                // Throws when no domain row was selected or ticked earlier in the session.
                bool lastCheckBoxDomState = (bool)Session["curCheckBoxDom"];


                //If the last domain check box state was checked
                //Else nothing to do
                if (lastCheckBoxDomState == true)
                {
                    //Get the current domain by getting the Session["domID"]
                    int curDomID = Convert.ToInt32(Session["domID"]);


                    //Get the domaincomp from the session SortedList
                    DomainComp domComp = (DomainComp)selectedInfo[curDomID];

                    DBSelect dbSel = new DBSelect();

                    if (checkBoxState == true)
                    {
                        //Add this system UNLESS IT IS ALREADY THERE
                        if (domComp.Systems != null)
                        {
                            SystemComp sys = new SystemComp();
                            sys.SystemID = curSystemID;
                            sys.SystemName = curSystemName;
                            // Contains relies on SystemComp's own equality, because sys is a new
                            // instance.
                            if (!domComp.Systems.Contains(sys))
                            {
                                // A newly added system brings all of its use cases from the data
                                // store.
                                sys.Usecases = dbSel.GetUseCases(curSystemID);
                                domComp.Systems.Add(sys);
                            }
                        }
                    }
                    else
                    {

                        // Remove the system from the collection

                        int sysLookUpIndex = domComp.Systems.FindIndex(this.IsSameAsSystemInSession);
                        if (sysLookUpIndex > -1)
                        {
                            domComp.Systems.RemoveAt(sysLookUpIndex);
                        }
                    }

                    //Update the session data
                    Session["selectedInfo"] = this.selectedInfo;

                }
                else
                {//nothing to do}
                }


            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.<br>");

            }


        }

        /// <summary>
        /// Selecting a system row rebinds the use case grid for it and highlights the row.
        /// </summary>
        public void PrettyDataGrid2_SelectItem(object source, DataGridCommandEventArgs e)
        {

            try
            {

                SelectedSystemItem(e, PrettyDataGrid2, PrettyDataGrid3);

                //Keep track of the currently selected item and highlight it
                int index = e.Item.DataSetIndex;

                //Keep the currently selected item highlighted along with its row

                PrettyDataGrid2.SelectedIndex = index;



            }
            catch (Exception ex)
            {
                Session["ErrorMsg"] = ex.ToString();
                Response.Redirect("../ErrorPage.aspx");
            }
        }

        //This takes a single aspx dataGridItem, gets the id of its Cell and binds the 
        //datagrid for the opposite data type to the datagrid of the calling item

        //For example, for a domain selected the systems are bound; and for a system selected the usecases are bound.

        //This also checks the selected and checking boxes for the datagrid item for persistence on the page and selection
        //in the checkbox

        //The corresponding system or usecase or domain DataGrid gets updated because we identify
        //a specific system or domain - then we need to display its related information and associated CheckBoxes
        private void SelectedSystemItem(DataGridCommandEventArgs e, PrettyDataGrid dataGridSys
            , PrettyDataGrid dataGridUC)
        {
            //Id can be used for querying the information in the other datagrids
            int sysID = Convert.ToInt32(e.Item.Cells[0].Text);
            // Set before BindUseCaseGrid, which reads it, and before IsSameAsSystemInSession is
            // used below.
            Session["sysID"] = sysID;
            string sysName = e.Item.Cells[1].Text;

            bool checkBoxSysState = ((CheckBox)(e.Item.Cells[2].FindControl("CheckBoxSys")))
                .Checked;

            // Check_Clicked_Usecase casts this value to bool, so a system row must be selected
            // before any use case checkbox is used.
            Session["curCheckBoxSys"] = checkBoxSysState;

            if (Session["sysID"] != null)
            {
                // Rebinding resets the use case checkboxes, so the enable and tick passes below
                // must come after it.
                BindUseCaseGrid("UCID");

                if (checkBoxSysState == false)
                {
                    foreach (DataGridItem itemUC in dataGridUC.Items)
                    {
                        ((CheckBox)(itemUC.Cells[2].FindControl("CheckBoxUC")))
                                .Checked = false;
                        ((CheckBox)(itemUC.Cells[2].FindControl("CheckBoxUC")))
                                .Enabled = false;
                    }
                }
                else
                {
                    foreach (DataGridItem itemUC in dataGridUC.Items)
                    {
                        ((CheckBox)(itemUC.Cells[2].FindControl("CheckBoxUC")))
                        .Enabled = true;
                    }
                }
            }

            //Check any usecases if they are in memory from previous selection
            if (Session["selectedInfo"] != null)
            {
                //Create a SortedList for easier lookups

                this.selectedInfo = (SortedList)Session["selectedInfo"];

                if (Session["domID"] != null)
                {
                    //If a domain has been previously selected, check it
                    if (selectedInfo.ContainsKey(Convert.ToInt32(Session["domID"])))
                    {

                        DomainComp domComp = (DomainComp)selectedInfo[Convert.ToInt32(Session["domID"])];

                        //If the system is items, recurse and check the boxes
                        //for each usecase
                        int sysLookUpIndex = domComp.Systems.FindIndex(this.IsSameAsSystemInSession);
                        if (sysLookUpIndex > -1)
                            CheckSelectedUsecases(domComp.Systems[sysLookUpIndex], sysID, dataGridUC);
                    }

                }

            }
        }

        //This function takes a System class and determines if the system is inside the collection in the session state
        private bool IsSameAsSystemInSession(SystemComp system)
        {
            if (Session["sysID"] != null)
                if (system.SystemID.Equals(Convert.ToInt32(Session["sysID"])))
                    return true;
                else return false;
            else return false;
        }

        #endregion System Data Control

        #region Usecase Data Control

        /// <summary>
        /// Binds the use case grid for Session["sysID"], or for 0 when none is set, with the same
        /// project manager limit as the other grids.
        /// </summary>
        protected void BindUseCaseGrid(string strSort)
        {
            int sysID = 0;
            if (Session["sysID"] != null)
                sysID = Convert.ToInt32(Session["sysID"]);

            DataSet ds = new DataSet();

            if (HttpContext.Current.User.IsInRole("Project Manager"))
            {
                DBSelect dbSel = new DBSelect("useradmin");
                ds = dbSel.GetAllUsecasesForProjectManagerDS(Membership.GetUser(HttpContext.Current.User.Identity.Name).ProviderUserKey, sysID);
            }
            else //Administrator
            {
                DBSelect dbSel = new DBSelect();
                ds = dbSel.GetAllUseCasesDS(sysID);

            }



            //Make sure there is some data in the DataGrid
            if (ds.Tables.Count == 0)
            {
                ds.Tables.Add(new DataTable());
                // Creates a row that is not added to the table, so the grid binds with no rows.
                ds.Tables[0].NewRow();

                PrettyDataGrid3.Columns[0].Visible = false;
                PrettyDataGrid3.Columns[2].Visible = false;

                PrettyDataGrid3.RowSelectionEnabled = false;
                PrettyDataGrid3.Columns[1].HeaderText = "No use cases for this system!";

                PrettyDataGrid3.DataSource = ds;
                PrettyDataGrid3.DataBind();

            }
            else
            {
                PrettyDataGrid3.Columns[0].Visible = false;
                PrettyDataGrid3.AutoGenerateColumns = false;

                PrettyDataGrid3.DataSource = ds;
                PrettyDataGrid3.DataBind();
            }
        }

        /// <summary>
        /// Adds or removes one use case under the current domain and system, but only when the
        /// system's checkbox was ticked at selection time.
        /// </summary>
        public void Check_Clicked_Usecase(Object sender, EventArgs e)
        {
            try
            {
                //Get the selectedInfo from the session if its been stored
                if (Session["selectedInfo"] != null)
                    this.selectedInfo = (SortedList)Session["selectedInfo"];

                //Get the the CheckBox
                //Get the the row that was "Selected" at the time the CheckBox Checked
                //Get at the cells in the item
                CheckBox cb = (CheckBox)sender;

                DataGridItem dgi = (DataGridItem)cb.NamingContainer;


                //Get the selected checkbox state
                bool checkBoxState = ((CheckBox)(dgi.Cells[2].FindControl("CheckBoxUC")))
                    .Checked;

                int curUCId = Convert.ToInt32(PrettyDataGrid3.DataKeys[dgi.ItemIndex]);
                // Must be set before the FindIndex for IsSameAsUsecaseInSession below.
                Session["ucID"] = curUCId;


                string curUseCaseName = dgi.Cells[1].Text;

                // Throws when no system row was selected earlier in the session.
                bool lastCheckBoxSysState = (bool)Session["curCheckBoxSys"];


                //If the last system check box state was checked
                //Else nothing to do
                if (lastCheckBoxSysState == true)
                {
                    //Get the current domain by getting the Session["domID"]
                    int curDomID = Convert.ToInt32(Session["domID"]);
                    int curSysID = Convert.ToInt32(Session["sysID"]);


                    //Get the domaincomp from the session SortedList
                    DomainComp domComp = (DomainComp)selectedInfo[curDomID];

                    int sysLookUpIndex = domComp.Systems.FindIndex(this.IsSameAsSystemInSession);
                    // An index of -1 (the system is not in the tree) makes this throw, and the
                    // error is written inline.
                    SystemComp sysComp = domComp.Systems[sysLookUpIndex];

                    if (checkBoxState == true)
                    {
                        //Add this use case UNLESS IT IS ALREADY THERE
                        if (sysComp.Usecases != null)
                        {
                            UseCaseComp uc = new UseCaseComp();
                            uc.UseCaseID = curUCId;
                            uc.UseCaseName = curUseCaseName;
                            // Contains relies on UseCaseComp's own equality, because uc is a new
                            // instance.
                            if (!sysComp.Usecases.Contains(uc))
                                sysComp.Usecases.Add(uc);
                        }
                    }
                    else
                    {
                        // Remove the use case from the collection

                        int usecaseLookUpIndex = sysComp.Usecases.FindIndex(this.IsSameAsUsecaseInSession);
                        if (usecaseLookUpIndex > -1)
                            sysComp.Usecases.RemoveAt(usecaseLookUpIndex);
                    }

                    //Update the session data
                    Session["selectedInfo"] = this.selectedInfo;

                }
                else
                { //Do nothing}
                }


            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.<br>");

            }

        }

        //This takes a system and datagrid, recurses through its usecases and marks the checkboxes in the datagrid

        private void CheckSelectedUsecases(SystemComp systemComp, int sysID, PrettyDataGrid dataGrid)
        {
            for (int i = 0; i < systemComp.Usecases.Count; i++)
            {
                CheckUsecase(systemComp.Usecases[i], dataGrid);
            }
        }
        private void CheckUsecase(UseCaseComp usecase, PrettyDataGrid dataGrid)
        {
            string curCheckboxName = "CheckBoxUC";


            foreach (DataGridItem usecase_DataItem in dataGrid.Items)
            {
                int tmpUCId = usecase.UseCaseID;
                if (usecase_DataItem.Cells[0].Text == tmpUCId.ToString())
                {
                    ((CheckBox)(usecase_DataItem.Cells[2].FindControl(curCheckboxName)))
                      .Checked = true;
                }

            }
        }
        //This function takes a UseCase class and determines if the use case is inside the collection in the session state

        private bool IsSameAsUsecaseInSession(UseCaseComp usecase)
        {
            if (Session["ucID"] != null)
                if (usecase.UseCaseID.Equals(Convert.ToInt32(Session["ucID"])))
                    return true;
                else return false;
            else return false;
        }
        #endregion Usecase Data Control

        /// <summary>
        /// Writes the current session selection into the page through print().
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            print();
        }


        #endregion Data Control        

    }

}

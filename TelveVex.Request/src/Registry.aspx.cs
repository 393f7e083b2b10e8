/*
 * Lets the user tick registries in one grid and, for the selected registry, tick its properties in
 * a second grid, keeping the choice in session between postbacks. A SortedList under
 * Session["selectedRegistriesTemp"] maps each registry id to a RegistryComp. That RegistryComp's
 * Properties list grows and shrinks as property check boxes change. Selecting a registry row
 * stores its id and check state in session, and the property handler reads both, so a registry
 * must be selected before property clicks are recorded. Save2 writes the collected selection to
 * the response, and the two buttons tick or clear every registry at once.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using skmDataGrid;

    public class Registry : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
        protected System.Web.UI.WebControls.ImageButton Save2;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Label SavedOK;
        protected System.Web.UI.WebControls.Label SavedFailed;
        protected System.Web.UI.WebControls.Image Image1;
        protected PrettyDataGrid PrettyDataGrid1;
        protected PrettyDataGrid PrettyDataGrid2;
        protected System.Collections.ArrayList selectedRegistries = new System.Collections.ArrayList();
        /// <summary>
        /// The page object is recreated for each request, so this list starts empty every time.
        /// Handlers that need the stored selection reload it from Session["selectedRegistriesTemp"]
        /// first, while Button1 and Button2 work on this fresh list instead.
        /// </summary>
        protected System.Collections.SortedList selectedRegistriesTemp = new SortedList();
        

        #region Page_Load
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Only a first, non-postback request resets the session keys, so selections
                // survive postbacks but not a new visit to the page.
                if (!IsPostBack)
                {
                    if (Session["selectedRegistriesTemp"] != null)
                        Session.Remove("selectedRegistriesTemp");
                    if (Session["Regid"] != null)
                        Session.Remove("Regid");
                    BindGridRegistries();
                    // Regid was removed just above, so this test is false on first load and the
                    // properties grid always gets the "select a registry" prompt.
                    if (Session["Regid"] != null)
                        BindGridRegProperties("PropertyID");
                    else
                    {
                        BindGridRegProperties();
                    }
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred while loading the registries.");
            }
        }
        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PrettyDataGrid1.ItemCommand += new DataGridCommandEventHandler(this.PrettyDataGrid1_SelectItem);
        }
        #endregion

        #region BindGrid
        #region BindGrid Registry

        /// <summary>
        /// Binds every registry to PrettyDataGrid1. The empty case switches the grid to a
        /// message-only layout, and the non-empty case names the table "registry" before binding.
        /// </summary>
        public void BindGridRegistries()
        {
                DBSelect_.DBSelect obj = new DBSelect_.DBSelect();
                DataSet ds = obj.GetAllRegistriesDS();

                if (ds.Tables[0].Rows.Count == 0)
                { // If the dataset is known to be empty, then insert a fake row into it before binding it.
                    for (int i = 0; i < 1; i++)
                    { // This for statement adds one empty row to our data set.
                        DataRow dr = ds.Tables[0].NewRow();
                        ds.Tables[0].Rows.Add(dr);
                    }

                    // The blank row would show nothing in columns 0, 2, 4 and 5, so they are
                    // hidden and row selection is turned off, leaving column 1's header to carry
                    // the message.
                    this.PrettyDataGrid1.Columns[0].Visible = false;
                    this.PrettyDataGrid1.Columns[2].Visible = false;
                    this.PrettyDataGrid1.Columns[4].Visible = false;
                    this.PrettyDataGrid1.Columns[5].Visible = false;
                    
                    this.PrettyDataGrid1.RowSelectionEnabled = false;
                    this.PrettyDataGrid1.Columns[1].Visible = true;
                    this.PrettyDataGrid1.Columns[1].HeaderText = "Currently no registries stored.";

                    PrettyDataGrid1.DataSource = ds;
                    PrettyDataGrid1.DataBind();
                }
                else
                {
                    ds.Tables[0].TableName = "registry";
                    // Columns come from the grid's declared set, not from the fields in the
                    // dataset.
                    PrettyDataGrid1.AutoGenerateColumns = false;
                    PrettyDataGrid1.DataSource = ds;
                    PrettyDataGrid1.DataBind();
                }
        }

        /// <summary>
        /// Binds the properties grid for registry id 0, which shows a prompt to pick a registry
        /// over one blank row.
        /// </summary>
        private void BindGridRegProperties()
        {
            try
            {

                DBSelect_.DBSelect obj = new DBSelect_.DBSelect();

                DataSet ds = obj.GetRegPropertiesDS(0);

                // Registry 0 has no properties, so the returned set is empty and only the prompt
                // shows.
                if (ds != null)
                { // The dataset is known to be empty, so one blank row is added to it before binding it.
                    ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());

                    // Hiding columns 0, 2 and 4 leaves the header of column 1 as the visible
                    // prompt over the blank row.
                    this.PrettyDataGrid2.Columns[0].Visible = false;
                    this.PrettyDataGrid2.Columns[2].Visible = false;
                    this.PrettyDataGrid2.Columns[4].Visible = false;

                    this.PrettyDataGrid2.RowSelectionEnabled = false;
                    this.PrettyDataGrid2.Columns[1].HeaderText = "Please select an registry to view related requirements!";

                    PrettyDataGrid2.DataSource = ds;
                    PrettyDataGrid2.DataBind();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged through Trace and only a generic message reaches the
                // response.
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }

        /// <summary>
        /// Binds the properties of the registry whose id is in Session["Regid"]. Without that key
        /// it falls back to the prompt layout of the parameterless overload.
        /// </summary>
        private void BindGridRegProperties(string strSort)
        {
            DBSelect_.DBSelect obj = new DBSelect_.DBSelect();

            if (Session["Regid"] != null)
            {
                DataSet ds = obj.GetRegPropertiesDS(Convert.ToInt32(Session["Regid"]));

                if (ds == null)
                { // If there is no dataset, an empty one is bound under the message.
                    ds = new DataSet();
                    // Tables.Add() creates an empty table with no columns, so the grid binds zero
                    // rows and shows only the header message.
                    ds.Tables.Add();

                    this.PrettyDataGrid2.Columns[0].Visible = false;
                    this.PrettyDataGrid2.Columns[2].Visible = false;
                    this.PrettyDataGrid2.Columns[4].Visible = false;

                    this.PrettyDataGrid2.RowSelectionEnabled = false;
                    this.PrettyDataGrid2.Columns[1].HeaderText = "Currently no properties for this registry type.";

                    PrettyDataGrid2.DataSource = ds;
                    PrettyDataGrid2.DataBind();
                }
                else
                {
                    // Turns back on the columns that an earlier prompt or empty binding hid,
                    // before the real properties are shown.
                    this.PrettyDataGrid2.Columns[1].Visible = true;
                    this.PrettyDataGrid2.Columns[2].Visible = true;
                    this.PrettyDataGrid2.Columns[4].Visible = true;
                    PrettyDataGrid2.AutoGenerateColumns = false;
                    PrettyDataGrid2.DataSource = ds;
                    PrettyDataGrid2.DataBind();
                    // Column 0 is hidden only after binding. CheckRegProperty still compares each
                    // row's Cells[0].Text with a property id.
                    this.PrettyDataGrid2.Columns[0].Visible = false;
                }
            }
            else
                if (Session["Regid"] == null)
                {
                    // Reached only when Session["Regid"] is null, so the prompt layout is bound
                    // instead.
                    BindGridRegProperties();
                }
        }
        #endregion BindGrid Registry
        #endregion

        #region PrettyDataGrid1_SelectItem
        /// <summary>
        /// Handles ItemCommand on the registry grid, wired in InitializeComponent, so any command
        /// raised by a registry row arrives here.
        /// </summary>
        public void PrettyDataGrid1_SelectItem(Object source, DataGridCommandEventArgs e)
        {
            try
            {
                DBSelect_.DBSelect obj = new DBSelect_.DBSelect();
                // The registry id is read twice: from DataKeys for Regid and the selected index,
                // and from cell 0's text for curRegID and the selection key. The two must match,
                // because Check_Clicked_Property looks up curRegID in the list that
                // Check_Clicked_Registry keys by cell 0 text.
                int id = Convert.ToInt32(PrettyDataGrid1.DataKeys[e.Item.ItemIndex]);
                int reg_id = Convert.ToInt32(e.Item.Cells[0].Text);          
                Session["curRegID"] = reg_id;
                // The registry row's check state is saved so later property clicks know whether to
                // record anything.
                bool checked1 = ((CheckBox)e.Item.Cells[5].FindControl("CheckBox1")).Checked;
                Session["curCheckBoxReg"] = checked1;

                // The highlighted index is derived from the key; for example, key 3 selects the
                // row at index 2, which lines up with the clicked row when keys run 1, 2, 3 in row
                // order.
                this.PrettyDataGrid1.SelectedIndex = id - 1;
                // Regid is what BindGridRegProperties(string) reads to choose which registry's
                // properties to load.
                Session["Regid"] = id;

                // Always true right after the assignment above.
                if (Session["Regid"] != null)
                {
                    BindGridRegProperties("PropertyID");
                    // Property boxes under an unticked registry are cleared and disabled, so
                    // properties can only be picked under a ticked registry, which gets them
                    // enabled.
                    if (checked1 == false)
                    {
                        foreach (DataGridItem item in PrettyDataGrid2.Items)
                        {
                            ((CheckBox)item.Cells[4].FindControl("cbSelectDelete")).Checked = false;
                            ((CheckBox)item.Cells[4].FindControl("cbSelectDelete")).Enabled = false;
                        }
                    }
                    else
                    {
                        foreach (DataGridItem item in PrettyDataGrid2.Items)
                        {
                            ((CheckBox)item.Cells[4].FindControl("cbSelectDelete")).Enabled = true;
                        }
                    }
                } //end if Session["Regid"]

                #region collect query properties
                // The rebind above recreated the property rows, so this restores ticks for the
                // properties already stored for this registry, matched by property id.
                if (Session["selectedRegistriesTemp"] != null)
                {
                    selectedRegistriesTemp = (SortedList)Session["selectedRegistriesTemp"];
                    if (selectedRegistriesTemp.ContainsKey(reg_id))
                        CheckSelectedRegProperties(selectedRegistriesTemp, reg_id, PrettyDataGrid2);
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Failure details travel through session to ErrorPage.aspx instead of being
                // written onto this page.
                Session["ErrorMsg"] = ex.ToString();
                Response.Redirect("ErrorPage.aspx");
            }
        }
        #endregion PrettyDataGrid1_SelectItem

        #region events
        #region Check_Clicked_Registry
        /// <summary>
        /// Runs when a registry check box changes. Ticking stores a RegistryComp with an empty
        /// property list under the row's id if no entry exists yet. Unticking removes the entry
        /// together with its properties and rebinds the properties grid.
        /// </summary>
        public void Check_Clicked_Registry(Object sender, EventArgs e)
        {

            CheckBox CheckBox1 = (CheckBox)sender;
            //Determine the Item
            //Pulls information about the item that's clicked.
            DataGridItem dgi = (DataGridItem)CheckBox1.NamingContainer;

            //See if the checkbox is checked. 
            bool IsChecked = ((CheckBox)dgi.Cells[5].FindControl("CheckBox1")).Checked;
            // Cell 0's text is the key for the session list, the same value that
            // PrettyDataGrid1_SelectItem stores in curRegID.
            int Registryid = Convert.ToInt32(dgi.Cells[0].Text);
            string RegistryType = dgi.Cells[1].Text;
            // The box's state is what Check_Clicked_Property reads for the current registry.
            if (Registryid.Equals(Session["curRegID"]))
                Session["curCheckBoxReg"] = IsChecked;

            // Without a stored list, this request's empty field is used, and it reaches session
            // only once an entry is added.
            if (Session["selectedRegistriesTemp"] != null)
                selectedRegistriesTemp = (SortedList)Session["selectedRegistriesTemp"];

            if (IsChecked)
            {
                //Determine if the registry has already been added. If not then add it!
                if (!(selectedRegistriesTemp.ContainsKey(Registryid)))
                {
                    ClassComponents.RegistryComp reg = new ClassComponents.RegistryComp();
                    reg.RegistryID = Registryid;
                    reg.RegistryType = RegistryType;
                    reg.Properties = new System.Collections.Generic.List<ClassComponents.RegistryPropertyComp>();

                    selectedRegistriesTemp.Add(Registryid, reg);
                    Session["selectedRegistriesTemp"] = selectedRegistriesTemp;
                } //end if(!(selectedRegistriesTemp.ContainsKey(Registryid)))
            } //end if (IsChecked)
            else
            {
                // SortedList.Remove does nothing for a missing key, so unticking a registry that
                // was never stored leaves the list unchanged.
                selectedRegistriesTemp.Remove(Registryid);

                // Rebinding recreates the property rows, so the ticks shown for them are cleared.
                if (Session["Regid"] != null)
                    BindGridRegProperties("PropertyID");
                else
                {
                    BindGridRegProperties();
                }
            }  //end else

        }  //end Check_Clicked
        #endregion Check_Clicked_Registry

        #region Check_Clicked_Property
        /// <summary>
        /// Records or drops one property of the current registry (Session["curRegID"]) as its box
        /// changes, but only when Session["curCheckBoxReg"] says that registry is ticked. The
        /// updated list is then written back to session.
        /// </summary>
        public void Check_Clicked_Property(Object sender, EventArgs e)
        {
            if (Session["selectedRegistriesTemp"] != null)
                selectedRegistriesTemp = (SortedList)Session["selectedRegistriesTemp"];
            CheckBox CheckBox1 = (CheckBox)sender;
            //Determine the Item
            //Pulls information about the item that's clicked.
            DataGridItem dgi = (DataGridItem)CheckBox1.NamingContainer;

            //See if the checkbox is checked. 
            bool IsChecked = ((CheckBox)dgi.Cells[4].FindControl("cbSelectDelete")).Checked;
            // The property id comes from the grid's DataKeys, while name and value are the
            // displayed text of cells 1 and 2.
            int propID = Convert.ToInt32(PrettyDataGrid2.DataKeys[dgi.ItemIndex]);
            string propName = (dgi.Cells[1].Text);
            string propValue = (dgi.Cells[2].Text);
            bool isRegSelected = (bool)Session["curCheckBoxReg"];

            if (isRegSelected)
            {
                int regID = Convert.ToInt32(Session["curRegID"]);
                ClassComponents.RegistryComp reg1 = (ClassComponents.RegistryComp)selectedRegistriesTemp[regID];

                ClassComponents.RegistryPropertyComp regProperty = new ClassComponents.RegistryPropertyComp();
                regProperty.PropertyID = propID;
                regProperty.PropertyName = propName;
                regProperty.PropertyValue = propValue;

                if (IsChecked)
                {
                    if (reg1.Properties != null)
                    {
                        // List.Contains uses RegistryPropertyComp's Equals, so whether this newly
                        // built object matches an earlier entry depends on how that type defines
                        // equality.
                        if (!(reg1.Properties.Contains(regProperty)))
                        {
                            reg1.Properties.Add(regProperty);
                        }
                    }
                }//end if (IsChecked)
                else
                {
                    if (reg1.Properties.Contains(regProperty))
                    {
                        reg1.Properties.Remove(regProperty);
                    }
                }
                Session["selectedRegistriesTemp"] = selectedRegistriesTemp;
            }//end if(isRegSelected)
            else
            {
                // The message goes to the failure label and nothing is stored.
                SavedFailed.Text = "Please select a registry first!";
            }//end else
        }  //end Check_Clicked
        #endregion Check_Clicked_Property

        #region CheckSelectedQueryProperties
        /// <summary>
        /// Ticks, in the given grid, the row of each property stored for regID. The work grows with
        /// the number of stored properties times the number of grid rows.
        /// </summary>
        private void CheckSelectedRegProperties(SortedList selectedRegistriesLocal, int regID, PrettyDataGrid dataGrid)
        {
            ClassComponents.RegistryComp p1 = (ClassComponents.RegistryComp)selectedRegistriesLocal[regID];

            for (int i = 0; i < p1.Properties.Count; i++)
            {
                CheckRegProperty(p1.Properties[i], dataGrid);
            }
        }
        #endregion CheckSelectedQueryProperties

        #region CheckRegProperty
        private void CheckRegProperty(ClassComponents.RegistryPropertyComp reqProperty, PrettyDataGrid dataGrid)
        {
            string chkId = "cbSelectDelete";
            foreach (System.Web.UI.WebControls.DataGridItem dgi in dataGrid.Items)
            {
                int propID = reqProperty.PropertyID;
                // Matching is by exact text; for example, PropertyID 7 matches only a cell reading
                // "7". Rows are only ever ticked here, never unticked.
                if (dgi.Cells[0].Text == propID.ToString())
                {
                    ((CheckBox)dgi.Cells[4].FindControl(chkId)).Checked = true;
                }
            } //end foreach
        }//end CheckRegProperty
        #endregion

        #region CheckRegistries
        /// <summary>
        /// Ticks every registry box without changing the session list.
        /// </summary>
        private void CheckRegistries()
        {
            foreach (DataGridItem item in PrettyDataGrid1.Items)
            {
                ((CheckBox)item.Cells[5].FindControl("CheckBox1")).Checked = true;
            }
        }
        #endregion
        #endregion events

        #region Buttons
        /// <summary>
        /// Writes the stored selection to the response, one line per registry followed by one per
        /// property. SortedList enumerates keys in ascending order, so registries 5 and 2 print as
        /// 2, then 5. With nothing stored, nothing is written.
        /// </summary>
        protected void Save2_Click(object sender, ImageClickEventArgs e)
        {
            if (Page.IsValid)
            {
                selectedRegistriesTemp = (SortedList)Session["selectedRegistriesTemp"];

                if (selectedRegistriesTemp != null)
                {
                    foreach (int qid in selectedRegistriesTemp.Keys)
                    {
                        ClassComponents.RegistryComp reg = (ClassComponents.RegistryComp)selectedRegistriesTemp[qid];
                        Response.Write("RegistryID: " + reg.RegistryID.ToString() + ", RegistryType: " + reg.RegistryType + "<br>");

                        if (reg.Properties != null)
                        {
                            foreach (ClassComponents.RegistryPropertyComp reqp in reg.Properties)
                            {
                                Response.Write("PropertyID: " + reqp.PropertyID.ToString() + ", PropertyName: " + reqp.PropertyName + ", PropertyValue: " + reqp.PropertyValue  + "<br>");
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Ticks every registry and stores each with its full property list from the database.
        /// Since the field starts empty on each request, the session list is replaced by one built
        /// only from the grid rows.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        { //select all
            int propID; string propName;

            ClassComponents.RegistryComp reg;
            DBSelect_.DBSelect dbs;
            //extract the information from the DataGrid Item
            //and add it to the selected registries

            foreach (DataGridItem dgi in PrettyDataGrid1.Items)
            {
                ((CheckBox)dgi.Cells[5].FindControl("CheckBox1")).Checked = true;

                propID = Convert.ToInt32(dgi.Cells[0].Text);
                propName = dgi.Cells[1].Text;

                reg = new ClassComponents.RegistryComp();
                reg.RegistryID = propID;
                reg.RegistryType = propName;
                reg.Properties = new System.Collections.Generic.List<ClassComponents.RegistryPropertyComp>();
                dbs = new DBSelect_.DBSelect();
                // Replaces the empty list assigned just above with this registry's properties from
                // the database.
                reg.Properties = dbs.GetRegProperties(propID);

                // SortedList.Add throws on a duplicate key, so two rows with the same cell 0 text
                // stop the loop with an exception.
                selectedRegistriesTemp.Add(propID, reg);
            }
            Session["selectedRegistriesTemp"] = selectedRegistriesTemp;
        }
        
        /// <summary>
        /// Unticks every registry and stores an empty list. The field is new on this request, so
        /// the removals act on an empty list and the session ends up holding no selections.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        { //clear select
            int propID;
            foreach (DataGridItem dgi in PrettyDataGrid1.Items)
            {
                ((CheckBox)dgi.Cells[5].FindControl("CheckBox1")).Checked = false;

                propID = Convert.ToInt32(dgi.Cells[0].Text);

                selectedRegistriesTemp.Remove(propID);
            }
            Session["selectedRegistriesTemp"] = selectedRegistriesTemp;
            // Both grids are rebound, and the properties grid keeps showing the registry in
            // Session["Regid"] if one was selected.
            BindGridRegistries();
            BindGridRegProperties("PropertyID");
        }
        #endregion Buttons

    }

/*
 * Runs a popup page that lists and edits the glossary of a domain, a system or a use case. The
 * current level and its ID are kept in session under GlossFor and GlossForID. On first load,
 * DetermineGlossFor fills the level dropdown and sets GlossForID; BindGrid then loads that
 * glossary with the enclosing levels' glossaries merged in, and CheckUsersRole hides delete and
 * edit for restricted roles. Adding a term spans several postbacks: BtnAddTerm_Click rejects
 * duplicates and calls DefineTerm, which asks WordNet for a part of speech and lists numbered
 * definitions; BtnAddTermPos_Click can switch to an alternative part of speech;
 * BtnAddTermGloss_Click inserts either the chosen WordNet definition or a typed one. The candidate
 * word and tag travel between those postbacks in session keys, and the grid's edit and delete
 * commands act on the term ID held in its first column.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ClassComponents;
using System.Data.Odbc;

namespace TelveVex
{
    public class LocalGlossary : System.Web.UI.Page
    {
        protected bool isWordNet; //used to check whether a certain wordnet usage is possible
        protected string newTermValue; //used to keep track of new term to be inserted into table or some cases updated
        protected string newTermDefinition; //used to keep track of new definition to be inserted into table or some cases updated
        protected string newTermPos; //used to indicate word type 
        protected HtmlInputCheckBox checkAll; //used to reference checkAll checkbox for deselecting or selecting all terms as well as deleting selected terms
        protected int newTermSense;//used to get specific definition for certain word
        protected HtmlForm Form1;
        protected Label GlossForName;
        protected DropDownList GlossFor;
        protected skmDataGrid.PrettyDataGrid GlossaryDataGrid;
        protected Label lblNewTerm;
        protected TextBox tbNewTerm;
        protected ImageButton BtnAddTerm;
        protected Label CheckTerm;
        protected Label lblPos;
        protected DropDownList ddPos;
        protected ImageButton BtnAddTermPos;
        protected Label lblDefinition;
        protected DropDownList ddGloss;
        protected TextBox tbxDefinition;
        protected ImageButton BtnAddTermGloss2;
        protected Label LblAddNewDefinition;
        protected ImageButton BtnAddNewDefinition;
        protected Label LblAddTerm;
        protected ImageButton BtnAddTermGloss;
        protected Label LblEditTerm;
        protected ImageButton BtnEditTermGloss;
        protected Button Save2;
        protected Label SavedOK;
        protected Label SavedFailed;
        /// <summary>
        /// One WordNet gloss extractor per page instance, shared by DefineTerm and
        /// BtnAddTermPos_Click to fetch every definition of a word for a given part of speech.
        /// </summary>
        protected WordNet.ExtractGloss extractGloss = new WordNet.ExtractGloss();

        /// <summary>
        /// Handlers are wired during initialisation so they are attached before the postback events
        /// for these controls are raised later in the page lifecycle.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Attaches the three add buttons, the edit-save button and the grid's edit and delete
        /// commands; the Edit command name that BindGrid gives row clicks is what routes a clicked
        /// row to the edit handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.BtnAddTerm.Click += new ImageClickEventHandler(this.BtnAddTerm_Click);
            this.BtnAddTermPos.Click += new ImageClickEventHandler(this.BtnAddTermPos_Click);
            this.BtnAddTermGloss.Click += new ImageClickEventHandler(this.BtnAddTermGloss_Click);
            this.BtnEditTermGloss.Click += new ImageClickEventHandler(this.BtnEditTermGloss_Click);
            this.GlossaryDataGrid.EditCommand += new DataGridCommandEventHandler(this.GlossaryDataGrid_EditCommand_1);
            this.GlossaryDataGrid.DeleteCommand += new DataGridCommandEventHandler(this.GlossaryDataGrid_DeleteCommand_1);
        }


        /// <summary>
        /// Setup runs only on the first request; later postbacks keep control state through view
        /// state and rely on the handlers to rebind the grid.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // DetermineGlossFor must run before BindGrid because it writes
                // Session["GlossForID"], which BindGrid reads; a missing GlossForName key throws
                // on the first line and lands in the catch below.
                if (!(this.Page.IsPostBack))
                {
                    //retrieve Glossary for information from session
                    GlossForName.Text = Session["GlossForName"].ToString();
                    //change controls to inivisble 
                    ChangeToInvisible();

                    //Get Glossary for information from session and add to dropdown control
                    DetermineGlossFor();

                    //bind grid accordingly
                    BindGrid("TermID");

                    //determine users role
                    CheckUsersRole();
                }
            }
            catch (Exception ex)
            {
                // Any failure during setup, such as a missing session key, is written to the trace
                // log and replaced by a generic message in the response.
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred while loading the glossary.");
               
            }


        }

        /// <summary>
        /// Matches roles by exact name through IsInRole; a user in none of the listed roles keeps
        /// both the delete column and row editing.
        /// </summary>
        private void CheckUsersRole()
        {
            // Column 5 holds the delete command. Read & Write, Read & Write (TelveVex only) and
            // Read & Write (UC & Reqts only) appear only in this test, so they lose delete but can
            // still edit terms.
            if (HttpContext.Current.User.IsInRole("Read & Write") || HttpContext.Current.User.IsInRole("Read & Write (TelveVex only)")
                || HttpContext.Current.User.IsInRole("Reqts only") || HttpContext.Current.User.IsInRole("Read (Guest)")
                || HttpContext.Current.User.IsInRole("Read (TelveVex only)") || HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)")
                || HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)") || HttpContext.Current.User.IsInRole("Read & Write (UC & Reqts only)"))
            {
                //disable deletecommand button
                GlossaryDataGrid.Columns[5].Visible = false;
            }

            // For these five roles, row selection is turned off, which removes the row click that
            // BindGrid maps to the Edit command, so terms cannot be opened for editing.
            if (HttpContext.Current.User.IsInRole("Reqts only") || HttpContext.Current.User.IsInRole("Read (Guest)")
                || HttpContext.Current.User.IsInRole("Read (TelveVex only)")|| HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)")
                || HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)"))
            {
                //disable editcommand
                this.GlossaryDataGrid.RowSelectionEnabled = false;
            }
        }

        /// <summary>
        /// Resets the add/edit panel to its start state: part-of-speech and definition controls
        /// hidden, definition text cleared, helper labels given their text. The "none" item added
        /// to ddGloss is what BtnAddTermGloss_Click reads as "no WordNet definition was offered".
        /// </summary>
        private void ChangeToInvisible()
        {
            lblPos.Visible = false;
            ddPos.Visible = false;
            BtnAddTermPos.Visible = false;
            ddPos.Items.Add("none");
            lblDefinition.Visible = false;
            tbxDefinition.Visible = false;
            tbxDefinition.Text = "";
            ddGloss.Visible = false;
            BtnAddTermGloss.Visible = false;
            BtnEditTermGloss.Visible = false;
            BtnAddNewDefinition.Visible = false;
            ddGloss.Items.Add("none");
            LblAddTerm.Visible = false;
            LblAddTerm.Text = "add Term to Glossary...  ";
            LblEditTerm.Visible = false;
            LblEditTerm.Text = "edit Term...  ";
            LblAddNewDefinition.Visible = false;
            LblAddNewDefinition.Text = "add own defintion... ";
        }

        /// <summary>
        /// Binds correspondng glossary terms to datagrid based on glossFor
        /// </summary>
        /// <param name="strSort"></param>
        private void BindGrid(string strSort)
        {
            try
            {
                DBSelect_.DBSelect dbSelector = new DBSelect_.DBSelect();
                //these variables will be needed to determin UC SG IDs
                int domID = 0;
                int sysID = 0;
                DataSet glossDataSet = null;
                DataSet glossDataSetDom = null;
                DataSet glossDataSetSys = null;
                DataSet glossDataSetUC = null;


                // Session["GlossFor"] picks what is shown: "Dom" loads the domain's terms alone,
                // "Sys" merges the domain's terms into the system's, and "UC" merges both into the
                // use case's. Any other value leaves glossDataSet null, so the row count check
                // throws and the catch writes the error.
                if ((Session["GlossFor"] != null) && (Session["GlossFor"].ToString() == "Dom"))
                {
                    // For "Dom", the session ID is the domain ID itself, as set by
                    // DetermineGlossFor or GlossFor_SelectedIndexChanged.
                    domID = Convert.ToInt32(Session["GlossForID"]);
                    glossDataSet = dbSelector.GetGlossaryForDomDS(domID);
                    
                }
                else if ((Session["GlossFor"] != null) && (Session["GlossFor"].ToString() == "Sys"))
                {
                    // Only the system ID is in session; the enclosing domain is resolved from the
                    // name in Session["DomainName"].
                    sysID = Convert.ToInt32(Session["GlossForID"]);
                    domID = dbSelector.GetDomainID(Session["DomainName"].ToString());
                    glossDataSetDom = dbSelector.GetGlossaryForDomDS(domID);
                    glossDataSetSys = dbSelector.GetGlossaryForSysDS(sysID);
                    // Merging into the system's dataset lists system and domain terms together;
                    // for example, 4 system rows and 6 domain rows give 10 rows if no rows are
                    // matched by a primary key.
                    glossDataSetSys.Merge(glossDataSetDom);
                    glossDataSet = glossDataSetSys;
                }
                else if ((Session["GlossFor"] != null) && (Session["GlossFor"].ToString() == "UC"))
                {
                    // The use case ID comes from session, while the system and domain IDs are
                    // resolved from the stored names, so all three levels are loaded and the wider
                    // two are merged into the use case's dataset.
                    int ucID = Convert.ToInt32(Session["GlossForID"]);
                    sysID = dbSelector.GetSystemID(Session["SystemName"].ToString());
                    domID = dbSelector.GetDomainID(Session["DomainName"].ToString());
                    glossDataSetDom = dbSelector.GetGlossaryForDomDS(domID);
                    glossDataSetSys = dbSelector.GetGlossaryForSysDS(sysID);
                    glossDataSetUC = dbSelector.GetGlossaryForUCDS(ucID);
                    glossDataSetUC.Merge(glossDataSetSys);
                    glossDataSetUC.Merge(glossDataSetDom);
                    glossDataSet = glossDataSetUC;
                }

                //glossary is empty
                if (glossDataSet.Tables[0].Rows.Count == 0)
                {
                    // Exactly one blank row is added so the grid still renders a row under the
                    // header that carries the empty-glossary message. All columns but the term
                    // column are hidden and row clicks are disabled, since there is no term to act
                    // on.
                    for (int i = 0; i < 1; i++)
                    {
                        DataRow dr = glossDataSet.Tables[0].NewRow();
                        glossDataSet.Tables[0].Rows.Add(dr);
                    }
                    GlossaryDataGrid.Columns[0].Visible = false;
                    GlossaryDataGrid.Columns[2].Visible = false;
                    GlossaryDataGrid.Columns[3].Visible = false;
                    GlossaryDataGrid.Columns[4].Visible = false;
                    GlossaryDataGrid.Columns[5].Visible = false;
                    this.GlossaryDataGrid.RowSelectionEnabled = false;
                    GlossaryDataGrid.Columns[1].HeaderText = "Currently no terms stored. Please use the textbox below to add terms!";
                    GlossaryDataGrid.DataSource = glossDataSet;
                    GlossaryDataGrid.DataBind();
                }
                else //glossary not empty
                {
                    //bind dataset to datagrid
                    GlossaryDataGrid.AutoGenerateColumns = false;
                    // Columns are switched back on after binding because an earlier empty-glossary
                    // bind may have hidden them in view state. Column 0 stays hidden because it
                    // carries the term ID that the edit and delete handlers read from the row's
                    // cells.
                    GlossaryDataGrid.DataSource = glossDataSet;
                    GlossaryDataGrid.DataBind();
                    GlossaryDataGrid.Columns[0].Visible = false;
                    GlossaryDataGrid.Columns[1].HeaderText = "Term";
                    GlossaryDataGrid.Columns[2].Visible = true;
                    GlossaryDataGrid.Columns[3].Visible = true;
                    GlossaryDataGrid.Columns[4].Visible = true;
                    GlossaryDataGrid.Columns[5].Visible = true;
                    this.GlossaryDataGrid.RowSelectionEnabled = true;
                    // Role checks run last, so the restrictions override the visibility just
                    // restored.
                    CheckUsersRole();
                }
                // Edit is the command name the grid's EditCommand event answers to, so a row click
                // reaches GlossaryDataGrid_EditCommand_1.
                this.GlossaryDataGrid.RowClickEventCommandName = "Edit";

             
                
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }

        /// <summary>
        /// Get SGlossaryID based on whether glossary is for Domain, System, UC
        /// </summary>
        /// <param name="glossID"></param>
        /// <param name="glossFor"></param>
        /// <returns></returns>
        private int GetGlossaryID(int glossID, string glossFor)
        {
            DBSelect_.DBSelect dbSelector = new DBSelect_.DBSelect();
            int returnValue = 0;
            // Maps a domain, system or use case ID to the ID of its glossary; a glossFor other
            // than "Dom", "Sys" or "UC" returns 0.
            if (glossFor == "Dom")
                returnValue = dbSelector.GetGlossaryIDForDom(glossID);
            else if (glossFor == "Sys")
                returnValue = dbSelector.GetGlossaryIDForSys(glossID);
            else if (glossFor == "UC")
                returnValue = dbSelector.GetGlossaryIDForUC(glossID);
            return returnValue;
        }
        /// <summary>
        /// Fills GlossFor drop down box
        /// </summary>
        private void DetermineGlossFor()
        {
            DBSelect_.DBSelect dbSelector = new DBSelect_.DBSelect();


            // Fills the dropdown with the current level and the levels enclosing it, and stores
            // the matching ID in Session["GlossForID"]. For "Dom", the system option appears only
            // when Session["SystemSelected"] is the string "true".
            if ((Session["GlossFor"] != null) && (Session["GlossFor"].ToString() == "Dom"))
            {
                GlossFor.Items.Add("Whole Domain");
                if ((Session["SystemSelected"] != null) && (Session["SystemSelected"].ToString() == "true"))
                    GlossFor.Items.Add("Whole System");

                GlossFor.SelectedValue = "Whole Domain";
                // The domain ID is looked up by the name in Session["DomainName"] and replaces
                // whatever GlossForID held before.
                int domID = dbSelector.GetDomainID(Session["DomainName"].ToString());
                Session["GlossForID"] = domID;
               
            }
            else if ((Session["GlossFor"] != null) && (Session["GlossFor"].ToString() == "Sys"))
            {

                GlossFor.Items.Add("Whole Domain");
                GlossFor.Items.Add("Whole System");
                GlossFor.SelectedValue = "Whole System";
                int sysID = dbSelector.GetSystemID(Session["SystemName"].ToString());
                Session["GlossForID"] = sysID;
                
            }
            else if ((Session["GlossFor"] != null) && (Session["GlossFor"].ToString() == "UC"))
            {
                GlossFor.Items.Add("Whole Domain");
                GlossFor.Items.Add("Whole System");
                GlossFor.Items.Add("Whole Use Case");
                GlossFor.SelectedValue = "Whole Use Case";
                // Both keys may be set; UCID is checked second and so wins. For example,
                // CurrentUCID 7 and UCID 12 leave GlossForID at 12. With neither set, GlossForID
                // keeps its earlier value.
                if (Session["CurrentUCID"] != null)
                    Session["GlossForID"] = Session["CurrentUCID"];
                if (Session["UCID"] != null)
                    Session["GlossForID"] = Session["UCID"];

            }
        }
        /// <summary>
        /// Checks if termName already exists in current glossary
        /// </summary>
        /// <param name="termValue"></param>
        /// <param name="glossForID">ID of the domain, system or use case</param>
        /// <param name="glossFor">Dom, Sys or UC</param>
        /// <returns></returns>
        private bool CheckTermNameExists(string termValue, int glossForID, string glossFor)
        {
            // Loads only the given level's glossary, without the enclosing levels that BindGrid
            // merges in, so a term that exists only in the domain is not reported when adding at
            // system or use case level. Any glossFor other than "Sys" or "UC" is treated as a
            // domain.
            DBSelect_.DBSelect dbSelector = new DBSelect_.DBSelect();
            DataSet terms;
            if (glossFor == "Sys")
                terms = dbSelector.GetGlossaryForSysDS(glossForID);
            else if (glossFor == "UC")
                terms = dbSelector.GetGlossaryForUCDS(glossForID);
            else
                terms = dbSelector.GetGlossaryForDomDS(glossForID);
            bool returnValue = false;
            // Both sides are lowercased, so "Order" matches an existing "order". The loop scans
            // every row rather than stopping at the first match, and an empty glossary returns
            // false.
            foreach (DataRow row in terms.Tables[0].Rows)
            {
                string currentValue = row["TermValue"].ToString().ToLower();
                string newValue = termValue.ToLower();
                if (newValue == currentValue)
                    returnValue = true;
            }
            return returnValue;
        }
        /// <summary>
        /// Puts new term to be defined in ArrayList to check whether in wordnet,
        /// if not in wordnet, pos tagging works well,determines which pos via wordnet
        /// if term not in wordnet, user has option
        /// </summary>
        /// <param name="newTerm"></param>
        private void DefineTerm(string newTerm)
        {
            // Each space-separated word becomes its own SingleTerm, so "purchase order" yields two
            // entries and a double space yields an empty one.
            ArrayList arLst = new ArrayList();
            ArrayList arLst2 = new ArrayList();
            arLst2.AddRange(newTerm.Split(' '));
            for (int i = 0; i < arLst2.Count; i++)
            {
                SingleTerm sT = new SingleTerm();
                sT.TermValue = arLst2[i].ToString();
                arLst.Add(sT);
            }
            //check if entered word is in wordnet database
            NLP.StringProc strProc = new NLP.StringProc();
            // After the last two entries of the returned list are removed, only a list of exactly
            // one entry goes on to the WordNet lookup; multi-word input falls through to the
            // typed-definition branch at the end.
            ArrayList arr = strProc.CheckTermsInWordNet(arLst);
            //delete the saved periods
            arr.RemoveAt(arr.Count - 1);
            arr.RemoveAt(arr.Count - 1);
            //only check for term when term is single phrase
            if (arr.Count == 1)
            {
                // The tag is mapped to the part-of-speech name that the WordNet calls take; for
                // example, NN becomes noun. Tags other than NN, VB, JJ and RB become none, which
                // skips WordNet and asks for a typed definition.
                SingleTerm sTE = (SingleTerm)arr[0];
                string pos = sTE.Pos;
                string strPos = "";
                if (pos.Equals("NN"))
                    strPos = "noun";
                else if (pos.Equals("VB"))
                    strPos = "verb";
                else if (pos.Equals("JJ"))
                    strPos = "adj";
                else if (pos.Equals("RB"))
                    strPos = "adv";
                else
                    strPos = "none";
                if (strPos != "none")
                {
                    // WordNet stems the word for the tag found. The stem and tag go into session
                    // because the insert happens on a later postback in BtnAddTermGloss_Click.
                    WordNet.WNProc wnProc = new WordNet.WNProc();
                    ArrayList arrr = wnProc.CheckAndGetStemsForAll(arr, strPos);
                    SingleTerm sTerm = (SingleTerm)arrr[0];

                    //insert value in session
                    Session["CurrentTermValue"] = sTerm.TermValue;
                    Session["CurrentTermPos"] = pos;
                    // If WordNet knows a second part of speech for the word, the user is asked to
                    // choose between the two; "none" means only the first applies, and its
                    // definitions are listed at once.
                    String pOSmore = strProc.CheckTermsForAdditionalPosInWordNet(arLst, strPos);
                    if (pOSmore != "none")
                    {
                        // get alternative word/pos
                        String strPosMore = "";

                        // Same mapping as above; a tag outside the four leaves strPosMore empty,
                        // and that empty name is still passed to the stemmer and added as a
                        // dropdown option.
                        if (pOSmore.Equals("NN"))
                            strPosMore = "noun";
                        else if (pOSmore.Equals("VB"))
                            strPosMore = "verb";
                        else if (pOSmore.Equals("JJ"))
                            strPosMore = "adj";
                        else if (pOSmore.Equals("RB"))
                            strPosMore = "adv";

                        //get stem word
                        ArrayList arrrMR = wnProc.CheckAndGetStemsForAll(arr, strPosMore);
                        // The alternative stem and tag are kept apart from the primary ones;
                        // BtnAddTermPos_Click swaps them in if the user picks the second part of
                        // speech.
                        SingleTerm sTermMore = (SingleTerm)arrrMR[0];


                        //insert value in session
                        Session["CurrentTermValueAdditional"] = sTermMore.TermValue;
                        Session["CurrentTermPosAdditional"] = pOSmore;
                        //show positions
                        BtnAddTermPos.Visible = true;
                        lblPos.Visible = true;
                        ddPos.Visible = true;
                        // Clearing first leaves exactly the two options for this word, with the
                        // primary one first.
                        ddPos.Items.Clear();
                        ddPos.Items.Add(strPos);
                        ddPos.Items.Add(strPosMore);
                        lblPos.Text = "Choose a Part of Speech:";
                    }
                    else
                    {
                        //show glossary terms and definitions
                        lblDefinition.Visible = true;
                        BtnAddTermGloss.Visible = true;
                        BtnAddNewDefinition.Visible = true;
                        LblAddTerm.Visible = true;
                        LblAddNewDefinition.Visible = true;
                        ddGloss.Visible = true;

                        // Clearing removes the "none" placeholder from ChangeToInvisible, so the
                        // first definition is selected by default.
                        ddGloss.Items.Clear();
                        lblDefinition.Text = "Choose a definition:";
                        ArrayList arrDef = new ArrayList();
                        arrDef = this.extractGloss.RetrieveGlossForOneTermsAllSynSet(sTerm.TermValue, strPos);
                        // Each definition becomes an item "n: text", where n is its 1-based
                        // position; BtnAddTermGloss_Click later splits at the first ": " to
                        // recover the sense and the text. Only the text before the first double
                        // quote is kept, minus its last two characters, so each definition needs
                        // at least two characters before any quote.
                        for (int i = 0; i < arrDef.Count; i++)
                        {
                            //sense
                            int counter = i + 1;
                            string tempdef = arrDef[i].ToString();
                            ArrayList tempdefArr2 = new ArrayList();
                            tempdefArr2.AddRange(tempdef.Split(('"')));
                            string temporaryDef = counter.ToString() + ": " + tempdefArr2[0].ToString().Substring(0, (tempdefArr2[0].ToString().Length - 2));
                            ddGloss.Items.Add(temporaryDef);
                        }
                    }

                }
                else
                {
                    //pos not found, show glossary terms and definitions
                    lblDefinition.Visible = true;
                    // No usable tag: the typed-definition box is shown instead of a WordNet list,
                    // and ddGloss stays hidden, which routes BtnAddTermGloss_Click to its
                    // typed-definition branch.
                    BtnAddTermGloss.Visible = true;
                    BtnAddNewDefinition.Visible = true;
                    LblAddTerm.Visible = true;
                    LblAddNewDefinition.Visible = true;
                    lblDefinition.Text = "Definition:";
                    tbxDefinition.Visible = true;
                    this.isWordNet = false;

                }
            }
            else //user needs to enter own definition
            {
                //pos not found, show glossary terms and definitions
                lblDefinition.Visible = true;
                // Multi-word input lands here and gets the same controls as the unknown-tag case.
                BtnAddTermGloss.Visible = true;
                BtnAddNewDefinition.Visible = true;
                LblAddTerm.Visible = true;
                LblAddNewDefinition.Visible = true;
                lblDefinition.Text = "Definition:";
                tbxDefinition.Visible = true;
                this.isWordNet = false;

            }
        }

        /// <summary>
        /// Adds new term to database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddTerm_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                // Each attempt starts from a reset panel and a cleared message, so no controls
                // from an earlier attempt stay visible.
                ChangeToInvisible();
                CheckTerm.Text = "";
                //check if field is empty
                if (!(tbNewTerm.Text.Equals(String.Empty)))
                {
                    //remove whitespaces
                    string newTerm = tbNewTerm.Text.Trim();

                    //check if termName already exists
                    bool termNameExists = CheckTermNameExists(newTerm, Convert.ToInt32(Session["GlossForID"]), Convert.ToString(Session["GlossFor"]));
                    // The trimmed text is checked against the current level's glossary only; text
                    // made only of spaces passes the empty test above and arrives here as an empty
                    // string.
                    if (!termNameExists)
                    {
                        DefineTerm(newTerm);
                    }
                    else
                    {
                        CheckTerm.Text = "Term already exists!";
                    }
                }
                else //user did not enter a term
                {
                    CheckTerm.Text = "Please enter a term!";
                }
            }
            catch (Exception ex)
            {
              
            System.Diagnostics.Trace.TraceError(ex.ToString());
            Response.Write("An error occurred.");
            }
        }
        /// <summary>
        /// Gets alternative definitions based on alternative pos
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddTermPos_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                //Add as new term with POS and definition selected
                string pos = ddPos.SelectedItem.Value;
                //convert pos to readable form for databse
                string tempPos = "";
                // The dropdown holds readable names, so the choice is turned back into a tag for
                // comparison with the primary tag that DefineTerm stored.
                if (pos.Equals("noun"))
                    tempPos = "NN";
                else if (pos.Equals("verb"))
                    tempPos = "VB";
                else if (pos.Equals("adj"))
                    tempPos = "JJ";
                else if (pos.Equals("adv"))
                    tempPos = "RB";
                // For example, with primary NN and alternative VB, choosing verb gives VB, which
                // differs from NN, so the alternative stem and tag replace the primary ones in
                // session.
                if(!tempPos.Equals(Session["CurrentTermPos"].ToString()))
                {
                    Session["CurrentTermPos"] = Session["CurrentTermPosAdditional"].ToString();
                    Session["CurrentTermValue"] = Session["CurrentTermValueAdditional"].ToString();
                }

                //at this point we should have updated the term and pos

                //show glossary terms and definitions
                lblDefinition.Visible = true;
                BtnAddTermGloss.Visible = true;
                BtnAddNewDefinition.Visible = true;
                LblAddTerm.Visible = true;
                LblAddNewDefinition.Visible = true;
                ddGloss.Visible = true;

                ddGloss.Items.Clear();
                lblDefinition.Text = "Choose a definition:";
                // The typed-definition box is hidden, so the now-visible ddGloss decides which
                // branch BtnAddTermGloss_Click takes.
                tbxDefinition.Visible = false;
                //get definitions
                ArrayList arrDef = new ArrayList();
                // Same "n: text" numbering as in DefineTerm, here driven by the term value in
                // session and the readable part of speech just chosen.
                arrDef = this.extractGloss.RetrieveGlossForOneTermsAllSynSet(Session["CurrentTermValue"].ToString(), pos);
                for (int i = 0; i < arrDef.Count; i++)
                {
                    //sense
                    int counter = i + 1;
                    string tempdef = arrDef[i].ToString();
                    ArrayList tempdefArr2 = new ArrayList();
                    tempdefArr2.AddRange(tempdef.Split(('"')));
                    string temporaryDef = counter.ToString() + ": " + tempdefArr2[0].ToString().Substring(0, (tempdefArr2[0].ToString().Length - 2));
                    ddGloss.Items.Add(temporaryDef);
                }


            }
            catch (Exception ex)
            {

                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }

        /// <summary>
        /// Adds new term with new definition to database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddTermGloss_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                // GlossForID is read as belonging to whichever level the dropdown shows, then
                // turned into that level's glossary ID; if no option matches, glossID stays 0 and
                // is passed to the insert as is.
                int glossID = 0;
                if (GlossFor.SelectedValue == "Whole Domain")
                    glossID = GetGlossaryID(Convert.ToInt32(Session["GlossForID"]), "Dom");
                else if (GlossFor.SelectedValue == "Whole System")
                    glossID = GetGlossaryID(Convert.ToInt32(Session["GlossForID"]), "Sys");
                else if (GlossFor.SelectedValue == "Whole Use Case")
                    glossID = GetGlossaryID(Convert.ToInt32(Session["GlossForID"]), "UC");


                //add term and definition to database
                DBInsert_.DBInsert dbInsert = new DBInsert_.DBInsert();

                // A visible ddGloss with a real definition selected means a WordNet list was
                // offered; otherwise the typed-definition path runs. View state carries
                // ddGloss.Visible over from the postback that showed it.
                if((ddGloss.SelectedItem.Value != "none")&& (ddGloss.Visible))
                {
                    //the text before ": " contains a number to represent different senses
                    string selectedGloss = ddGloss.SelectedItem.Value;
                    // For "3: text", the separator is at index 1, so the definition starts at
                    // index 3 and the sense parses as 3.
                    int separatorIndex = selectedGloss.IndexOf(": ");
                    string newTermDefinition = selectedGloss.Substring(separatorIndex + 2);
                    int newTermSense = Convert.ToInt16(selectedGloss.Substring(0, separatorIndex));
                    string newTermPos = Session["CurrentTermPos"].ToString();
                    string newTermValue = Session["CurrentTermValue"].ToString();
                    // InsertTerm signals success with an empty string; any other return is shown
                    // as a failure.
                    string valueToInsert = dbInsert.InsertTerm(newTermValue, newTermSense, newTermDefinition, newTermPos, glossID);
                    if (valueToInsert == "")
                        SavedOK.Text = "The new term has been added successfully.";
                    else
                        SavedFailed.Text = "The new term has not been added - please contact systems administrator.";
                    tbNewTerm.Text = "";
                    // The temporary term keys are dropped so a later add starts without stale
                    // values, and the redirect reloads the page so it binds afresh as a first
                    // request.
                    Session.Remove("CurrentTermValue");
                    Session.Remove("CurrentTermValueAdditional");
                    Session.Remove("CurrentTermPos");
                    Session.Remove("CurrentTermPosAdditional");
                    Response.Redirect("LocalGlossary.aspx");
                }
                else
                {
                    string valueToInsert = "";
                    //there was a problem with the wordnet access, user now enters own definition
                    string newTermValue = tbNewTerm.Text.Trim();
                    // Typed definitions are saved with sense -1 and tag "nA", and an empty box is
                    // stored as the text "none". The term comes straight from the textbox rather
                    // than session, so no stem is applied.
                    if (tbxDefinition.Text == string.Empty)
                        valueToInsert = dbInsert.InsertTerm(newTermValue, -1, "none", "nA", glossID);
                    else
                        valueToInsert = dbInsert.InsertTerm(newTermValue, -1, tbxDefinition.Text, "nA", glossID);
                    if (valueToInsert == "")
                        SavedOK.Text = "The new term has been added successfully.";
                    else
                        SavedFailed.Text = "The new term has not been added - please contact systems administrator.";
                    tbNewTerm.Text = "";
                    Response.Redirect("LocalGlossary.aspx");
                }
            }
            catch (Exception ex)
            {

                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }

        /// <summary>
        /// Changes Glossary for when GlossFor is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GlossFor_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DBSelect_.DBSelect dbSelector = new DBSelect_.DBSelect();

                // Switching level rewrites the shown name, GlossForID and GlossFor in session
                // before rebinding, so later adds and duplicate checks use the new level.
                if (GlossFor.SelectedValue == "Whole Domain")
                {
                    GlossForName.Text = Session["DomainName"].ToString();
                    int domID = dbSelector.GetDomainID(Session["DomainName"].ToString());
                    Session["GlossForID"] = domID;
                    Session["GlossFor"] = "Dom";
                }
                else if (GlossFor.SelectedValue == "Whole System")
                {
                    GlossForName.Text = Session["SystemName"].ToString();
                    int sysID = dbSelector.GetSystemID(Session["SystemName"].ToString());
                    Session["GlossForID"] = sysID;
                    Session["GlossFor"] = "Sys";
                }
                else if (GlossFor.SelectedValue == "Whole Use Case")
                {
                    string ucName = "";
                    // As in DetermineGlossFor, UCID is read after CurrentUCID and overrides it;
                    // with neither set, the name is empty and GlossForID keeps its previous value.
                    if (Session["CurrentUCID"] != null)
                    {
                        ucName = dbSelector.GetUseCaseName(Convert.ToInt32(Session["CurrentUCID"]));
                        Session["GlossForID"] = Convert.ToInt32(Session["CurrentUCID"]);
                    }
                    if (Session["UCID"] != null)
                    {
                        ucName = dbSelector.GetUseCaseName(Convert.ToInt32(Session["UCID"]));
                        Session["GlossForID"] = Convert.ToInt32(Session["UCID"]);
                    }
                    GlossForName.Text = ucName;
                    Session["GlossFor"] ="UC";
                }
                BindGrid("TermID");
            }
            catch (Exception ex)
            {

                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }

        /// <summary>
        /// sorts Glossary datagrid
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void GlossaryDataGrid_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Sort column and direction persist in view state across postbacks. Clicking the same
            // column flips the direction, and a new column starts ascending; for example, clicking
            // column Term twice gives "Term asc" and then "Term desc".
            string sortExp = (string)this.ViewState["Sort"];
            string sortDir = (string)this.ViewState["Direction"];
            if (sortExp != e.SortExpression)
            {
                sortExp = e.SortExpression;
                sortDir = "asc";
            }
            else
            {
                if (sortDir == "asc")
                    sortDir = "desc";
                else
                    sortDir = "asc";
            }
            this.ViewState["Sort"] = sortExp;
            this.ViewState["Direction"] = sortDir;
            BindGrid(sortExp + " " + sortDir);
        }
        /// <summary>
        /// deletes terms from datagrid
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void GlossaryDataGrid_DeleteCommand_1(object source, DataGridCommandEventArgs e)
        {
            try
            {
                // The term ID is read from the hidden first cell of the clicked row. After
                // deleting, any pending edit is cancelled and the add/edit controls are reset
                // before rebinding, so the removed row disappears from the grid.
                DBDelete_.DBDelete dbDelete = new DBDelete_.DBDelete();
                //get term id
                int termID = Convert.ToInt32(e.Item.Cells[0].Text);
                //delete from table
                dbDelete.DeleteTerm(termID);
                Session.Remove("CurrentTermID");
                lblDefinition.Visible = false;
                tbxDefinition.Visible = false;
                BtnEditTermGloss.Visible = false;
                tbNewTerm.Text = "";
                LblAddTerm.Visible = false;
                LblAddNewDefinition.Visible = false;
                LblEditTerm.Visible = false;
                lblPos.Visible = false;
                BtnAddTermPos.Visible = false;
                ddPos.Visible = false;
                ddGloss.Visible = false;
                tbNewTerm.ReadOnly = false;
                BindGrid("TermID");
                this.GlossaryDataGrid.RowClickEventCommandName = "Edit";
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }

        protected void GlossaryDataGrid_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// changes label text when term is being edited
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void GlossaryDataGrid_EditCommand_1(object source, DataGridCommandEventArgs e)
        {
            try
            {
                // Opens the definition editor for the clicked row, taking the term from cell 1 and
                // the definition from cell 2. The term box is made read-only so only the
                // definition can change, and the term ID goes into Session["CurrentTermID"] for
                // BtnEditTermGloss_Click on the next postback.
                tbxDefinition.Visible = true;
                lblDefinition.Visible = true;
                LblEditTerm.Visible = true;
                BtnEditTermGloss.Visible = true;
                BtnAddTermGloss.Visible = false;
                BtnAddNewDefinition.Visible = false;
                LblAddTerm.Visible = false;
                LblAddNewDefinition.Visible = false;
                lblPos.Visible = false;
                BtnAddTermPos.Visible = false;
                ddPos.Visible = false;
                ddGloss.Visible = false;
                tbNewTerm.ReadOnly = true;
                lblDefinition.Text = "Definition:";
                //get current values to be edited
                tbNewTerm.Text = e.Item.Cells[1].Text;
                tbxDefinition.Text = e.Item.Cells[2].Text;
                Session["CurrentTermID"] = Convert.ToInt32(e.Item.Cells[0].Text);

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }

        }

        private void BtnEditTermGloss_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                //update table with new value
                DBUpdate_.DBUpdate dbUpdate = new DBUpdate_.DBUpdate();
                // Saves only the definition text, against the term ID stored by the edit handler;
                // if no row was opened first, the missing key converts to 0.
                dbUpdate.UpdateGlossaryTerm(Convert.ToInt32(Session["CurrentTermID"]), tbxDefinition.Text);

                // Clearing the ID and restoring the panel ends the edit, so the next save needs a
                // new row click.
                Session.Remove("CurrentTermID");
                //close any opened divs
                lblDefinition.Visible = false;
                tbxDefinition.Visible = false;
                BtnEditTermGloss.Visible = false;
                tbNewTerm.Text = "";
                LblAddTerm.Visible = false;
                LblAddNewDefinition.Visible = false;
                LblEditTerm.Visible = false;
                tbNewTerm.ReadOnly = false;
                BindGrid("TermID");
                this.GlossaryDataGrid.RowClickEventCommandName = "Edit";
            }
            catch (Exception ex)
            {

                System.Diagnostics.Trace.TraceError(ex.ToString());
                Response.Write("An error occurred.");
            }
        }
        /// <summary>
        /// initiates user entered definition
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnAddNewDefinition_Click(object sender, ImageClickEventArgs e)
        {
            //show glossary terms and user can enter own definition
            lblDefinition.Visible = true;
            // Swaps the WordNet list for the typed-definition box; hiding ddGloss is what sends
            // the following BtnAddTermGloss_Click down its typed-definition branch.
            BtnAddTermGloss.Visible = true;
            BtnAddNewDefinition.Visible = true;
            LblAddTerm.Visible = true;
            LblAddNewDefinition.Visible = true;
            lblDefinition.Text = "Definition:";
            tbxDefinition.Visible = true;
            this.isWordNet = false;
            ddGloss.Visible = false;
        }
        /// <summary>
        /// closes window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save2_Click(object sender, EventArgs e)
        {
            // The script reloads the window that opened this popup, so it picks up the changed
            // glossary, and then closes the popup.
            Response.Write("<script language=JavaScript> var sLocation=opener.location.href;window.opener.location.href=sLocation;void(window.close()); </script>");
        }
    }
}

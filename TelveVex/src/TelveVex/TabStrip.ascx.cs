/*
 * Renders a two-level tab strip: a Repeater of top tabs fed by TabText, and sub-tab labels looked
 * up in a Hashtable keyed by top-tab index. All colors and both selected indices live in
 * ViewState, so they survive postbacks. TabText and SubTabTextCol are plain fields, so the host
 * must set them again on every request. A click on a tab item raises ItemCommand, which records
 * the index, rebinds the Repeater and raises SelectionChanged with both positions. The Set…Color
 * helpers compare a RepeaterItem's index with the current index to choose the selected or normal
 * color.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;


namespace TelveVex
{
    public class TabStrip : System.Web.UI.UserControl
    {

        /// <summary>
        /// Carries both positions to SelectionChanged handlers; SubTabPosition stays 0 unless the
        /// raising method sets it.
        /// </summary>
        public class SelectionChangedEventArgs : EventArgs
        {
            public int TabPosition;
            public int SubTabPosition = 0;
        }

        public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

        protected System.Web.UI.HtmlControls.HtmlTable TabStripTable;
        protected System.Web.UI.HtmlControls.HtmlTableCell TabStripTD;
        protected System.Web.UI.WebControls.Repeater __theTabStrip;
        protected System.Web.UI.HtmlControls.HtmlTableCell SubTabStripTD;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;

        /// <summary>
        /// Starts as an empty list, so TabText is not null until a caller assigns null; it is not
        /// kept in ViewState.
        /// </summary>
        private ArrayList _TabText = new ArrayList();
        /// <summary>
        /// Maps a top-tab index to an ArrayList of sub-tab labels; it starts null and must be
        /// assigned before SubTabText is read.
        /// </summary>
        Hashtable _SubTabTextCol;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The Repeater is bound only on the first request; after that it rebinds only when
            // SelectTab or SelectSubTab runs. The two strip background colors must already be set,
            // because their getters unbox from ViewState.
            if (!IsPostBack) BindData();
            //** Set the table background color.
            ((HtmlTableCell)this.FindControl("TabStripTD")).BgColor = ColorTranslator.ToHtml(TabStripBackColor);
            ((HtmlTableCell)this.FindControl("SubTabStripTD")).BgColor = ColorTranslator.ToHtml(SubTabStripBackColor);
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Seeding both indices with 0 means CurrentTabIndex and CurrentSubTabIndex always have
            // a value to unbox. On a postback, the saved view state is loaded after Init and
            // replaces these defaults.
            base.OnInit(e);

            //** Set the current index.
            if (this.ViewState["CurrentTabIndex"] == null)
                this.ViewState["CurrentTabIndex"] = 0;
            if (this.ViewState["CurrentSubTabIndex"] == null)
                this.ViewState["CurrentSubTabIndex"] = 0;
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.__theTabStrip.ItemCommand += new System.Web.UI.WebControls.RepeaterCommandEventHandler(this.__theTabStrip_ItemCommand);

        }


        /// <summary>
        /// Rebinds only __theTabStrip, which re-runs the color helpers for every item so the new
        /// selection is highlighted.
        /// </summary>
        private void BindData()
        {
            __theTabStrip.DataBind();
        }

        /// <summary>
        /// Raised after each SelectTab or SelectSubTab call, even when the index is the same as
        /// before.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;

        public ArrayList TabText
        {
            get
            {
                return _TabText;
            }
            set
            {
                _TabText = value;
            }
        }

        /// <summary>
        /// Each color property unboxes straight from ViewState, so it must be assigned before it is
        /// read or rendered.
        /// </summary>
        public Color TabBackColor
        {
            get
            {
                return (Color)this.ViewState["TabBackColor"];
            }
            set
            {
                ViewState["TabBackColor"] = value;
            }
        }

        public Color TabForeColor
        {
            get
            {
                return (Color)this.ViewState["TabForeColor"];
            }
            set
            {
                ViewState["TabForeColor"] = value;
            }
        }

        public Color SelectedTabBackColor
        {
            get
            {
                return (Color)this.ViewState["SelectedTabBackColor"];
            }
            set
            {
                ViewState["SelectedTabBackColor"] = value;
            }
        }

        public Color SelectedTabForeColor
        {
            get
            {
                return (Color)this.ViewState["SelectedTabForeColor"];
            }
            set
            {
                ViewState["SelectedTabForeColor"] = value;
            }
        }

        public Color TabStripBackColor
        {
            get
            {
                return (Color)this.ViewState["TabStripBackColor"];
            }
            set
            {
                ViewState["TabStripBackColor"] = value;
            }
        }

        /// <summary>
        /// Read-only; it changes only through SelectTab, which writes the ViewState entry.
        /// </summary>
        public int CurrentTabIndex
        {
            get
            {
                return (int)this.ViewState["CurrentTabIndex"];
            }
        }

        /// <summary>
        /// With CurrentTabIndex 2, item 2 gets SelectedTabBackColor and items 0, 1 and 3 get
        /// TabBackColor.
        /// </summary>
        protected System.Drawing.Color SetTabBackColor(object elem)
        {
            System.Web.UI.WebControls.RepeaterItem Item = (System.Web.UI.WebControls.RepeaterItem)elem;
            if (Item.ItemIndex == CurrentTabIndex) return SelectedTabBackColor;
            else return TabBackColor;
        }


        protected System.Drawing.Color SetTabForeColor(object elem)
        {
            System.Web.UI.WebControls.RepeaterItem Item = (System.Web.UI.WebControls.RepeaterItem)elem;
            if (Item.ItemIndex == CurrentTabIndex) return SelectedTabForeColor;
            else return TabForeColor;
        }

        public void SelectTab(int index)
        {
            // A negative index, or one above TabText.Count, falls back to the first tab; for
            // example, -1 with three tabs becomes 0.
            if (index < 0 || index > TabText.Count) index = 0;
            this.ViewState["CurrentTabIndex"] = index;
            BindData();
            SelectionChangedEventArgs e = new SelectionChangedEventArgs();
            e.TabPosition = index;
            // The current sub-tab position is passed along unchanged, so choosing a top tab does
            // not reset it.
            e.SubTabPosition = (int)this.ViewState["CurrentSubTabIndex"];
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        /// <summary>
        /// The clicked Repeater item's ItemIndex is used directly as the tab position.
        /// </summary>
        private void __theTabStrip_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
        {
            SelectTab(e.Item.ItemIndex);
        }

        public Hashtable SubTabTextCol
        {
            get
            {
                return _SubTabTextCol;
            }
            set
            {
                _SubTabTextCol = value;
            }
        }

        public ArrayList SubTabText
        {
            get
            {
                // A top tab with no entry in SubTabTextCol gets a one-item list holding an empty
                // label, so the sub-tab strip still has one item.
                ArrayList list = (ArrayList)_SubTabTextCol[CurrentTabIndex];
                if (list == null)
                {
                    list = new ArrayList();
                    list.Add("");
                }
                return list;
            }
        }

        public Color SubTabBackColor
        {
            get
            {
                return (Color)this.ViewState["SubTabBackColor"];
            }
            set
            {
                ViewState["SubTabBackColor"] = value;
            }
        }

        public Color SubTabForeColor
        {
            get
            {
                return (Color)this.ViewState["SubTabForeColor"];
            }
            set
            {
                ViewState["SubTabForeColor"] = value;
            }
        }

        public Color SelectedSubTabBackColor
        {
            get
            {
                return (Color)this.ViewState["SelectedSubTabBackColor"];
            }
            set
            {
                ViewState["SelectedSubTabBackColor"] = value;
            }
        }

        public Color SelectedSubTabForeColor
        {
            get
            {
                return (Color)this.ViewState["SelectedSubTabForeColor"];
            }
            set
            {
                ViewState["SelectedSubTabForeColor"] = value;
            }
        }

        public Color SubTabStripBackColor
        {
            get
            {
                return (Color)this.ViewState["SubTabStripBackColor"];
            }
            set
            {
                ViewState["SubTabStripBackColor"] = value;
            }
        }

        public int CurrentSubTabIndex
        {
            get
            {
                return (int)this.ViewState["CurrentSubTabIndex"];
            }
        }

        protected System.Drawing.Color SetSubTabBackColor(object elem)
        {
            System.Web.UI.WebControls.RepeaterItem Item = (System.Web.UI.WebControls.RepeaterItem)elem;
            if (Item.ItemIndex == CurrentSubTabIndex) return SelectedSubTabBackColor;
            else return SubTabBackColor;
        }


        protected System.Drawing.Color SetSubTabForeColor(object elem)
        {
            System.Web.UI.WebControls.RepeaterItem Item = (System.Web.UI.WebControls.RepeaterItem)elem;
            if (Item.ItemIndex == CurrentSubTabIndex) return SelectedSubTabForeColor;
            else return SubTabForeColor;
        }

        public void SelectSubTab(int index)
        {
            // The bound comes from the current tab's list, so for a tab without an entry
            // SubTabText.Count is 1.
            if (index < 0 || index > SubTabText.Count) index = 0;
            this.ViewState["CurrentSubTabIndex"] = index;
            BindData();
            SelectionChangedEventArgs e = new SelectionChangedEventArgs();
            // The current top tab is kept, so only the sub-tab position changes in the event.
            e.TabPosition = (int)this.ViewState["CurrentTabIndex"];
            e.SubTabPosition = index;
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        protected void __theSubTabStrip_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
        {
            SelectSubTab(e.Item.ItemIndex);
        }

}

}

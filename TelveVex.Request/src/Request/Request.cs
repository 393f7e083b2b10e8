/*
 * Holds two pieces of page code: a user control that draws a two-level tab strip, and a page that
 * only redirects. The tab strip keeps the selected tab index, the selected sub-tab index and all
 * colors in ViewState. Whenever a selection changes it rebinds both repeaters so each item's color
 * is worked out again, then raises SelectionChanged with both indexes. Sub-tab captions come from
 * a table keyed by the current tab index. The redirect page sends the user to a URL stored in
 * session or, failing that, to a query page chosen by the requested service type.
 */
namespace Request {
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Runtime.CompilerServices;

	using skmDataGrid;

	using ClassComponents;

	using NLP;
	using XMLProc;
	using QueryPreparation;
	using WSD;
	using QueryExpansion;
	using QueryMatching;
	using WordsMatching;
	using System.Linq;
	using DBDelete_;
	using DBInsert_;

	#region oldTabStrip
	public class TabStrip : System.Web.UI.UserControl {
		protected System.Web.UI.HtmlControls.HtmlTable TabStripTable;
		protected System.Web.UI.HtmlControls.HtmlTableCell TabStripTD; 
		protected System.Web.UI.WebControls.Repeater __theTabStrip;
		protected System.Web.UI.HtmlControls.HtmlTableCell SubTabStripTD;
		protected System.Web.UI.WebControls.Repeater __theSubTabStrip;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
	
		/// <summary>
		/// Repeaters are bound only on the first request; later selection changes rebind through
		/// SelectTab and SelectSubTab. The strip cell colors are set on every request, so
		/// TabStripBackColor and SubTabStripBackColor must already be in ViewState, because
		/// unboxing a missing entry throws.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e) {
			if (!IsPostBack)
				BindData();
		
			// Update the table's background color
			((HtmlTableCell) FindControl("TabStripTD")).BgColor = ColorTranslator.ToHtml(TabStripBackColor);
			((HtmlTableCell) FindControl("SubTabStripTD")).BgColor = ColorTranslator.ToHtml(SubTabStripBackColor);
		}

		/// <summary>
		/// Event wiring comes first so that repeater commands reach the selection methods.
		/// ViewState is restored after Init, so on a postback these zero defaults give way to the
		/// saved indexes.
		/// </summary>
		protected override void OnInit(EventArgs e) {
			InitializeComponent();
			base.OnInit(e);

			// Initialize the CurrentTabIndex property if it isn't yet
			if (this.ViewState["CurrentTabIndex"] == null)
				this.ViewState["CurrentTabIndex"] = 0;
			if (this.ViewState["CurrentSubTabIndex"] == null)
				this.ViewState["CurrentSubTabIndex"] = 0;
		}
		
		/// <summary>
		/// Wires the ItemCommand events of both the main strip and the sub-tab strip.
		/// </summary>
		void InitializeComponent() {    
			__theTabStrip.ItemCommand +=  new System.Web.UI.WebControls.RepeaterCommandEventHandler(__theTabStrip_ItemCommand);
			__theSubTabStrip.ItemCommand +=  new System.Web.UI.WebControls.RepeaterCommandEventHandler(__theSubTabStrip_ItemCommand);
		}

		void BindData() {
			__theTabStrip.DataBind();
			__theSubTabStrip.DataBind();
		}

		// Allows this control to rise an event when the user changes the tab strip
		public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
		/// <summary>
		/// Backing delegate for SelectionChanged; the accessors below are synchronized, so adding
		/// and removing a handler locks on this control.
		/// </summary>
		SelectionChangedEventHandler _SelectionChanged;

		public event SelectionChangedEventHandler SelectionChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
				add {_SelectionChanged += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
				remove {_SelectionChanged -= value;}
		}

		/// <summary>
		/// Carries both indexes. SelectTab passes the stored sub-tab index and SelectSubTab passes
		/// the stored tab index, so a handler always sees the full selection.
		/// </summary>
		public class SelectionChangedEventArgs : System.EventArgs {
			public int TabPosition;
			public int SubTabPosition = 0;
		}

		ArrayList _TabText = new ArrayList();
		public ArrayList TabText {
			get { return _TabText; }
			set { _TabText = value; }
		}
		/// <summary>
		/// Every color property unboxes from ViewState, so reading one that was never set throws
		/// instead of returning a default.
		/// </summary>
		public System.Drawing.Color TabBackColor {
			get { return (Color) ViewState["TabBackColor"]; }
			set { ViewState["TabBackColor"] = value; }
		}
		public System.Drawing.Color TabForeColor {
			get { return (Color) ViewState["TabForeColor"]; }
			set { ViewState["TabForeColor"] = value; }
		}
		public System.Drawing.Color SelectedTabBackColor{
			get { return (Color) ViewState["SelectedTabBackColor"]; }
			set { ViewState["SelectedTabBackColor"] = value; }
		}
		public System.Drawing.Color SelectedTabForeColor {
			get { return (Color) ViewState["SelectedTabForeColor"]; }
			set { ViewState["SelectedTabForeColor"] = value; }
		}
		public System.Drawing.Color TabStripBackColor {
			get { return (Color) ViewState["TabStripBackColor"]; }
			set { ViewState["TabStripBackColor"] = value; }
		}
		public int CurrentTabIndex {
			get { return (int) ViewState["CurrentTabIndex"]; }
		}
	
		/// <summary>
		/// Returns the selected color for the repeater item whose ItemIndex equals CurrentTabIndex:
		/// with index 2 stored, item 2 gets SelectedTabBackColor and every other item gets
		/// TabBackColor.
		/// </summary>
		protected Color SetTabBackColor(object elem) {
			RepeaterItem item = (RepeaterItem) elem;
			if (item.ItemIndex == CurrentTabIndex)
				return SelectedTabBackColor;
			else
				return TabBackColor;
		}

		protected Color SetTabForeColor(object elem) {
			RepeaterItem item = (RepeaterItem) elem;
			if (item.ItemIndex == CurrentTabIndex)
				return SelectedTabForeColor;
			else
				return TabForeColor;
		}
	
		/// <summary>
		/// Indexes below zero or above TabText.Count fall back to 0; for example, -1 with three
		/// captions becomes tab 0. After the index is stored, both repeaters are rebound so the
		/// color methods see it, and then listeners get the new tab with the unchanged sub-tab
		/// index.
		/// </summary>
		public void SelectTab(int index) {
			if (index < 0 || index > TabText.Count)
				index = 0;

			// Save the new index and rebind the control
			this.ViewState["CurrentTabIndex"] = index;
			BindData();
    
			// Raise the SelectionChanged event.
			SelectionChangedEventArgs args = new SelectionChangedEventArgs();
			args.TabPosition = index;
			args.SubTabPosition = (int) ViewState["CurrentSubTabIndex"];
			if (_SelectionChanged != null)
				_SelectionChanged(this, args);
		}

		private void __theTabStrip_ItemCommand(object source, RepeaterCommandEventArgs e) {
			SelectTab(e.Item.ItemIndex);
		}

		private Hashtable _SubTabTextCol;
		public Hashtable SubTabTextCol {
			get { return (_SubTabTextCol); }
			set { _SubTabTextCol = value; }
		}

		/// <summary>
		/// Looks up the caption list for the current tab. When none is stored, it returns a list
		/// holding one empty string, so the sub strip shows a single blank item and SelectSubTab's
		/// range check sees a count of 1.
		/// </summary>
		public ArrayList SubTabText {
			get {
				ArrayList A = (ArrayList) _SubTabTextCol[CurrentTabIndex];
				if (A == null) {
					A = new ArrayList();
					A.Add("");
				}
				return (A);
			}
		}
		public System.Drawing.Color SubTabBackColor {
			get { return (Color) ViewState["SubTabBackColor"]; }
			set { ViewState["SubTabBackColor"] = value; }
		}
		public System.Drawing.Color SubTabForeColor {
			get { return (Color) ViewState["SubTabForeColor"]; }
			set { ViewState["SubTabForeColor"] = value; }
		}
		public System.Drawing.Color SelectedSubTabBackColor{
			get { return (Color) ViewState["SelectedSubTabBackColor"]; }
			set { ViewState["SelectedSubTabBackColor"] = value; }
		}
		public System.Drawing.Color SelectedSubTabForeColor {
			get { return (Color) ViewState["SelectedSubTabForeColor"]; }
			set { ViewState["SelectedSubTabForeColor"] = value; }
		}
		public System.Drawing.Color SubTabStripBackColor {
			get { return (Color) ViewState["SubTabStripBackColor"]; }
			set { ViewState["SubTabStripBackColor"] = value; }
		}
		public int CurrentSubTabIndex {
			get { return (int) ViewState["CurrentSubTabIndex"]; }
		}
	
		protected Color SetSubTabBackColor(object elem) {
			RepeaterItem item = (RepeaterItem) elem;
			if (item.ItemIndex == CurrentSubTabIndex)
				return SelectedSubTabBackColor;
			else
				return SubTabBackColor;
		}

		protected Color SetSubTabForeColor(object elem) {
			RepeaterItem item = (RepeaterItem) elem;
			if (item.ItemIndex == CurrentSubTabIndex)
				return SelectedSubTabForeColor;
			else
				return SubTabForeColor;
		}
	
		/// <summary>
		/// Works like SelectTab for the second level: the range check uses the current tab's
		/// caption count, and the event reports the stored tab index with the new sub-tab.
		/// </summary>
		public void SelectSubTab(int index) {
			if (index < 0 || index > SubTabText.Count)
				index = 0;

			// Save the new index and rebind the control
			this.ViewState["CurrentSubTabIndex"] = index;
			BindData();
    
			// Raise the SelectionChanged event.
			SelectionChangedEventArgs args = new SelectionChangedEventArgs();
			args.TabPosition = (int) ViewState["CurrentTabIndex"];
			args.SubTabPosition = index;
			if (_SelectionChanged != null)
				_SelectionChanged(this, args);
		}

		private void __theSubTabStrip_ItemCommand(object source, RepeaterCommandEventArgs e) {
			SelectSubTab(e.Item.ItemIndex);
		}
	}
	#endregion	
	
	public class Content :System.Web.UI.Page {
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		
	
		/// <summary>
		/// A destination already stored under src in session takes priority over the service type
		/// lookup.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e) {
			try{
				string destURL = (string)Session["src"];

				//Route to appropriate page
				if (destURL == null ){
					// Throws when ServiceRequestType is absent. If it matches none of the three
					// types, destURL stays null and Redirect fails; either way the catch traces
					// the exception.
					string ServiceRequestType = Session["ServiceRequestType"].ToString();
					if (ServiceRequestType ==  "SystemComp")
						destURL = "ConstructQuerySystem.aspx" ;
					else if (ServiceRequestType ==  "UseCaseComp")
						destURL = "ConstructQueryUC.aspx" ;
					else if (ServiceRequestType ==  "ActionComp")
						destURL = "ConstructQueryAction.aspx" ;
				}
				Response.Redirect(destURL);
			}catch (Exception ex){
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred.");
			}
		}

		protected override void OnInit(EventArgs e) {
			InitializeComponent();
			base.OnInit(e);
		}
		
		void InitializeComponent() {    
		}
	}


}

/*
 * Hosts a two-tab strip for service matching, along with logout and back-to-services buttons. Each
 * request rebuilds the tab labels, assigns an empty sub-tab collection and subscribes to tab
 * selection. Selecting a tab stores the name of the page for that tab in Session["src"]. Logout
 * clears query and use-case session keys, signs out and redirects to login. The service view
 * button goes to a discovered-services page chosen by whether a range of query IDs is in session.
 */
using System;
using System.Web;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Request;


namespace TelveVex
{
	/// <summary>
	/// Zusammenfassung für ViewServiceMatching.
	/// </summary>
	public class ViewServiceMatching : System.Web.UI.Page
	{
		/// <summary>
		/// Starts as an external login address and is replaced when tab 0 or 1 is selected.
		/// </summary>
		private string src = "http://scenarios.example/mmscenariopresenter/login.asp";
		
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton ServiceView;
		protected System.Web.UI.WebControls.ImageButton Logout;
		protected Request.TabStrip TabStrip1;
		protected System.Web.UI.WebControls.ImageButton Menu;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				ArrayList arrListTabText = new ArrayList();
				//Upper Tabs
				arrListTabText.Add("  B a s i c s ");
				arrListTabText.Add("  R e q u i r e m e n t s ");

				// The handler is subscribed on every request, postbacks included, so it is
				// attached before the tab strip can raise SelectionChanged.
				Request.TabStrip ts = (Request.TabStrip)this.FindControl("TabStrip1");
				ts.TabText = arrListTabText;

				Hashtable colArts = new Hashtable();
				arrListTabText = new ArrayList();

				// An empty Hashtable gives the tabs no sub-tabs.
				ts.SubTabTextCol = colArts;
				ts.SelectionChanged += new global::Request.TabStrip.SelectionChangedEventHandler(ts_SelectionChangedAdd);
			}
			catch (Exception ex)
			{
				// On failure the message goes into session and ErrorPage.aspx opens in a popup
				// window.
				Session["ErrorMsg"] = ex.Message;
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>"); 		

			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: Dieser Aufruf ist für den ASP.NET Web Form-Designer erforderlich.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf 
		///		nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ServiceView.Click += new System.Web.UI.ImageClickEventHandler(this.ServiceView_Click);
			this.Logout.Click += new System.Web.UI.ImageClickEventHandler(this.Logout_Click);

		}

		private void ts_SelectionChangedAdd(object sender, global::Request.TabStrip.SelectionChangedEventArgs e)
		{	
			int tabNo = e.TabPosition;
			int subtabNo = e.SubTabPosition;

			// Any position other than 0 or 1 leaves src at its initial value, which is then
			// written to session.
			switch ( tabNo )
			{

				case 0 :
					src = "ServiceMatching_Basics.aspx";				
					break;

				case 1 :
					src = "ViewRequirementsMatching.aspx";
					break; 
				
			}
			Session["src"] = src;
		}


		private void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Removes only these keys; any other session entries remain after sign-out.
			if (Session["Edit"] != null) Session.Remove("Edit");
			if (Session["UCID"] != null) Session.Remove("UCID");
			if (Session["DomName"] != null) Session.Remove("DomName");
			if (Session["ExistingUC"] != null) Session.Remove("ExistingUC");
			if (Session["CurrentUCID"] != null) Session.Remove("CurrentUCID");
			if (Session["CurrentQueryID"] != null) Session.Remove("CurrentQueryID");
			if (Session["CurrentRangeOfQueryIDs"] != null) Session.Remove("CurrentRangeOfQueryIDs");
			
			System.Web.Security.FormsAuthentication.SignOut();
			// Passes the current path, URL-encoded, as ReturnUrl.
			Response.Redirect("../login.aspx?ReturnUrl=" + Server.UrlEncode(Request.Path));
		}

		private void PreEDDiE_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// Passing false keeps the request running after the redirect, so the UCID check
				// below is still evaluated.
				if (Session["CurrentUCID"] != null) Response.Redirect("../PreEDDiE/StartForm.aspx?ucid=" + Convert.ToInt32(Session["CurrentUCID"]),false);
				if (Session["UCID"] != null) Response.Redirect("../PreEDDiE/StartForm.aspx?ucid=" + Convert.ToInt32(Session["UCID"]),false);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred.");
			}
		}
		/// <summary>
		/// Setzen der Fenstergröße
		/// </summary>
		/// <param name="currentWindow">Aktuellesd UC_Fenster</param>
		private void SetWindowSizes(string currentWindow)
		{
			string startupScript = "";
			startupScript += "<script language=JavaScript id='SetWindowSizes'>\n";
			startupScript += System.Environment.NewLine;
			startupScript += "var currentWindow = '" + currentWindow + "';";
			startupScript += "\n</script>";
			// Registers once under the key SetWindowSizes. The script defines currentWindow with
			// the argument inserted unescaped between quotes.
			if (!IsStartupScriptRegistered("SetWindowSizes"))
			{
				RegisterStartupScript("SetWindowSizes", startupScript);
			}
		}

		protected void ServiceView_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A range of query IDs selects the multiple-services page; otherwise the
			// single-services page is used.
			if (Session["CurrentRangeOfQueryIDs"] != null) Response.Redirect("DiscoveredMultipleServices.aspx");
			else Response.Redirect("DiscoveredServices.aspx");
		}



	}
}

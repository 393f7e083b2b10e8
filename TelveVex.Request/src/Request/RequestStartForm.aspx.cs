/*
 * Sets up the request page's tab strip and picks one of four query-building pages from
 * Session["ServiceRequestType"]: SystemComp, IStar, UseCaseComp or ActionComp. Page_Load stores
 * the chosen page in Session["src"], emits a small script that names the window layout, and
 * attaches the matching tab handler, which stores the same page again when tab 0 is picked. For
 * use case and action requests it first copies the selected use case's fields and actor names from
 * the database into session keys. The three image buttons clear query state and go to the
 * pre-request page, sign out, or open the discovered services pages.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security; //login

using ClassComponents;

namespace Request
{
	public class RequestStartForm : System.Web.UI.Page
	{

		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton Services;
		protected System.Web.UI.WebControls.ImageButton PreQuery;
		protected System.Web.UI.WebControls.ImageButton Logout;
		
		/// <summary>
		/// Fallback value that a tab handler writes into Session["src"] when the clicked tab
		/// position has no case; since the page object is rebuilt on each request, it holds this
		/// value at the start of every request.
		/// </summary>
		private string src = "http://presenter.example/mmscenariopresenter/login.asp"; //default page
		protected TabStrip TabStrip1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				//Set tab text
				ArrayList subTab = new ArrayList();
				// Looked up by ID although the TabStrip1 field refers to the same control.
				TabStrip MyTab = (TabStrip)this.FindControl("TabStrip1");
 
				subTab.Add("  R e q u e s t  ");
				// A single main tab, so its position is 0, the only position the selection
				// handlers act on.
				MyTab.TabText = subTab;

				//Set sub-tab text
				System.Collections.Hashtable subTabText = new Hashtable();
				subTab = new ArrayList();
				
				MyTab.SubTabTextCol = subTabText;

				// With no request type in session the tab strip gets no selection handler and
				// Session["src"] keeps whatever it held before.
				if(Session["ServiceRequestType"] != null)
				{
					if (Session["ServiceRequestType"].ToString().Equals("SystemComp"))
					{
						SetWindowSizes("System");

						//Add stuff to select the tabs
						MyTab.SelectionChanged += new TabStrip.SelectionChangedEventHandler(ts_SelectionChangedSystem);
						Session["src"] = "ConstructQuerySystem.aspx";
					}
					else if (Session["ServiceRequestType"].ToString().Equals("IStar"))
					{
						SetWindowSizes("System");

						//Add stuff to select the tabs
						MyTab.SelectionChanged += new TabStrip.SelectionChangedEventHandler(ts_SelectionChangedIStar);
						Session["src"] = "ConstructQueryIStar.aspx";
					}
					else if(Session["ServiceRequestType"].ToString().Equals("UseCaseComp") || Session["ServiceRequestType"].ToString().Equals("ActionComp"))
					{
						// UseCaseComp and ActionComp share this use case lookup and only differ in
						// the page and layout chosen below.
						DBSelect_.DBSelect newDbSelect = new DBSelect_.DBSelect();
						
						// A missing SelectedUCID becomes 0.
						int currentUCID = Convert.ToInt32(Session["SelectedUCID"]);
						//Usecase details					
						UseCase newUseCase=new UseCase();
						newUseCase=newDbSelect.GetUseCase(currentUCID);
						// Each null field removes its key from session, so no earlier use case's
						// value stays there.
						if (newUseCase.Precis != null)			Session["UseCasePrecis"] = newUseCase.Precis; else Session.Remove("UseCasePrecis");
						if (newUseCase.UseCaseName != null)		Session["ucName"] =  newUseCase.UseCaseName; else Session.Remove("ucName");
						if (newUseCase.ProblemStmt != null)		Session["probS"] =  newUseCase.ProblemStmt; else Session.Remove("probS");
						if (newUseCase.Assumptions != null)		Session["assumption"] = newUseCase.Assumptions; else Session.Remove("assumption");
						if (newUseCase.Preconditions != null)	Session["precondition"] = newUseCase.Preconditions; else Session.Remove("precondition");
						if (newUseCase.SuccessEnd != null)		Session["succEnd"] =  newUseCase.SuccessEnd; else Session.Remove("succEnd");
						if (newUseCase.Other != null)			Session["others"] = newUseCase.Other; else Session.Remove("others");

						//then for actors
						string actorName = "";
						// GetActors returns an empty string rather than null when the use case has
						// no actors, so this key is set in every use case or action request.
						actorName = GetActors( currentUCID);
						if (actorName != null)					Session["actors"] = actorName;
						
						if(Session["ServiceRequestType"].ToString().Equals("UseCaseComp"))
						{
							SetWindowSizes("UC");

							//Add stuff to select the tabs
							MyTab.SelectionChanged += new TabStrip.SelectionChangedEventHandler(ts_SelectionChangedUseCase);
							Session["src"] = "ConstructQueryUC.aspx";
						}
						else if(Session["ServiceRequestType"].ToString().Equals("ActionComp"))
						{
							SetWindowSizes("Action");

							//Add stuff to select the tabs
							MyTab.SelectionChanged += new TabStrip.SelectionChangedEventHandler(ts_SelectionChangedAction);
							Session["src"] = "ConstructQueryAction.aspx";
						}
					}
				}
			}
			catch (System.Exception exceptMessage)
			{
				System.Diagnostics.Trace.TraceError(exceptMessage.ToString());
				Response.Write("An error occurred.");
			}
		}

		#region Web Form Designer generated code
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
			this.Services.Click += new System.Web.UI.ImageClickEventHandler(this.Services_Click);
			this.PreQuery.Click += new System.Web.UI.ImageClickEventHandler(this.PreQuery_Click);
			this.Logout.Click += new System.Web.UI.ImageClickEventHandler(this.Logout_Click);

		}
		#endregion

		//Set position of main request window
		private void SetWindowSizes(string currentWindow)
		{
			// The script only declares currentWindow with the given layout name, for example var
			// currentWindow = 'UC'; script elsewhere in the page can read it.
			string windowSizesScript = "";

			windowSizesScript += "<script language=JavaScript id='SetWindowSizes'>\n";
			windowSizesScript += System.Environment.NewLine;
			windowSizesScript += "var currentWindow = '" + currentWindow + "';";
			windowSizesScript += "\n</script>";

			// The key keeps the block to one copy per response even when both Page_Load and a tab
			// handler call this method.
			if (this.IsStartupScriptRegistered("SetWindowSizes") == false)
			{
				this.RegisterStartupScript("SetWindowSizes", windowSizesScript);
			}
		}
		
		//Event triggered when other tabs are clicked
		private void ts_SelectionChangedSystem(Object sender, TabStrip.SelectionChangedEventArgs e)
		{
			// subTbPosn is read but unused, since the tab strip is given an empty sub-tab
			// collection.
			int tbPosn = e.TabPosition;
			int subTbPosn = e.SubTabPosition;
			switch (tbPosn)
			{

				case 0:        			
					// Matches the page Page_Load chose for this request type, so clicking the tab
					// keeps the same query page.
					src = "ConstructQuerySystem.aspx";
					SetWindowSizes("System");
					break;
			
			}
			// Runs even when no case matched, in which case the default page held in src is
			// stored.
			Session["src"] = src;			
		}

		//For I* Frameworks
		private void ts_SelectionChangedIStar(Object sender, TabStrip.SelectionChangedEventArgs e)
		{
			int tbPosn = e.TabPosition;
			int subTbPosn = e.SubTabPosition;
			switch (tbPosn)
			{

				case 0:        			
					src = "ConstructQueryIStar.aspx";
					SetWindowSizes("System");
					break;
			
			}
			Session["src"] = src;			
		}
		
		
		/// <summary>
		/// Same pattern as the system handler, for use case requests with the UC layout.
		/// </summary>
		private void ts_SelectionChangedUseCase(Object sender, TabStrip.SelectionChangedEventArgs e)
		{
			int tbPosn = e.TabPosition;
			int subTbPosn = e.SubTabPosition;
			switch (tbPosn)
			{

				case 0:        			
					src = "ConstructQueryUC.aspx";
					SetWindowSizes("UC");
					break;
			
			}
			Session["src"] = src;			
		}

		/// <summary>
		/// Same pattern as the system handler, for action requests with the Action layout.
		/// </summary>
		private void ts_SelectionChangedAction(Object sender, TabStrip.SelectionChangedEventArgs e)
		{
			int tbPosn = e.TabPosition;
			int subTbPosn = e.SubTabPosition;
			switch (tbPosn)
			{

				case 0:        			
					src = "ConstructQueryAction.aspx";
					SetWindowSizes("Action");
					break;
			
			}
			Session["src"] = src;			
		}

		//Get Actors back
		private string GetActors(int currentUCID)
		{
			DBSelect_.DBSelect newDbSelect = new DBSelect_.DBSelect();
			// Only the first table of the returned set is read, and each of its rows must have an
			// ActorName column.
			System.Data.DataSet ds = newDbSelect.GetAllActorsWithinUC(currentUCID);
			//Retrieve dataset
			System.Data.DataTable dt = ds.Tables[0];	

			string actorName = "";
			foreach(System.Data.DataRow dr in dt.Rows)
			{	
				// Each actor is followed by a period and a newline; rows Clerk and Manager give
				// "Clerk.\nManager.\n".
				actorName += dr["ActorName"].ToString();
				actorName += ".";
				actorName += "\n";
 
 			}
			return(actorName);
		}

		protected void PreQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//Clear these to ensure a new query generation process works properly.
			if(Session["DomName"] != null) Session.Remove("DomName");
			// Removing these keys means the pre-request page starts without a previously chosen
			// domain, use case, grid selection, patterns or query range.
			if(Session["ExistingUC"] != null) Session.Remove("ExistingUC");
			if(Session["CurrentUCID"] != null) Session.Remove("CurrentUCID");
			if(Session["DataGridSelected"] != null) Session.Remove("DataGridSelected");
			if(Session["SelectedPatterns"] != null) Session.Remove("SelectedPatterns");
			if(Session["selectedRequestHistory"] != null) Session.Remove("selectedRequestHistory");			
			if(Session["CurrentRangeOfQueryIDs"] != null) Session.Remove("CurrentRangeOfQueryIDs");			
			// Maps the request type to the TriggerForPreEddie value; any other type leaves that
			// key as it was.
			if (Session["ServiceRequestType"].ToString() == "ActionComp")
				Session["TriggerForPreEddie"] = "UseCase_Action";
			else if (Session["ServiceRequestType"].ToString() == "UseCaseComp")
				Session["TriggerForPreEddie"] = "UseCase";	
			else if (Session["ServiceRequestType"].ToString() == "SystemComp")
				Session["TriggerForPreEddie"] = "System";	
			else if (Session["ServiceRequestType"].ToString() == "IStar")
				Session["TriggerForPreEddie"] = "IStar";	

			Response.Redirect("../PreRequest/StartForm.aspx");
		}

		protected void Logout_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Session is abandoned before the forms ticket and role cookie are cleared, so nothing
			// from this user's session is carried to the login page.
			Session.Abandon();
			// Log out
			FormsAuthentication.SignOut();
			// Clear authentication cookie
			Roles.DeleteCookie();
			//Redirect to login page
			Response.Redirect("../login.aspx");
		}

		protected void Services_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			string message = string.Empty; 

			try
			{	
				//To make sure that WSDL services were generated before user could view.
				if (Session["CurrentQueryID"]  == null) 
				{
					message = "Please generate a service request first by pressing 'Save' button!";
					Session["FailedQueryMessage"] = message;
					Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedViewServices.aspx','big','width=670,height=385,resizable=yes,position=middle','true');</script>");
				}
				else
				{
					// A stored range of query IDs selects the page that lists services for several
					// queries; otherwise the single-query page is used.
					if (Session["CurrentRangeOfQueryIDs"] != null)
						Response.Redirect("DiscoveredMultipleServices.aspx");
					else
						Response.Redirect("DiscoveredServices.aspx");
				}


				if (Session["DataGridSelected"] != null) Session.Remove("DataGridSelected");


			}
			catch (System.Exception  ex)
			{

				//Not discovered any service

				if (ex.ToString().Contains("System.IO.FileNotFoundException: Could not find file"))
					message = "The current Service Request failed to discover services successfully. Please select or generate a new Service Request.";				
				else
					message = ex.Message;
				
				Session["FailedQueryMessage"] = message;
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedViewServices.aspx','big','width=670,height=385,resizable=yes,position=middle','true');</script>");
			}
		}
	}
}

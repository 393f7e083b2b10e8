/*
 * Shows a use case's fields beside the matching fields of one service and highlights the words
 * that were paired between the two. On the first request, Page_Load reads the query and service
 * IDs from session. It then fills the use-case column from session text and the service column
 * from the detailed matched-services XML for that query, in that order, because each service field
 * is coloured by searching its use-case label. Every term helper reloads the same XML file into
 * the shared xmlDoc and runs an XPath keyed by Session["CurrentServiceID"]. Each one returns
 * either the service words (MatchTerm text) or the use-case words (QueryTerm attributes) of one
 * field, as single or compound terms. Each image button sets one session flag naming its field,
 * clears the other flags and opens TermsMatching.aspx in a pop-up.
 */
using System; 
using System.Collections; 
using System.Web;

using System.Web.UI;

using ClassComponents;
using QueryPreparation;
using QueryMatching;
using QueryExpansion;
using WordsMatching;
using WSD;
using WordNet;
using System.Web.UI.WebControls;
using XMLProc;
using System.Xml;
using System.Data.OleDb;
using skmDataGrid;

namespace TelveVex
{
	/// <summary>
	/// Runs as the code-behind of a Web Forms page. The protected control fields are bound by their
	/// IDs in the markup, and every request, including each image-button postback, gets a new
	/// instance whose state lives only in Session and view state.
	/// </summary>
	public class ServiceMatching_Basics : System.Web.UI.Page
	{
		/// <summary>
		/// Shared by all the helpers. Each helper reloads it from disk through GetXmlDoc before its
		/// own XPath query, so no helper depends on what another one left in it.
		/// </summary>
		private System.Xml.XmlDocument xmlDoc = new XmlDocument();

		/// <summary>
		/// A new page instance is created for every request, so these flags start false each time.
		/// They reach other pages only through Session.
		/// </summary>
		public bool ucName = false; 
		/// <summary>
		/// Each flag is set to true by one button handler and then stored under its own session
		/// key, for example thisprecis as precisClicked and others as othersClicked.
		/// </summary>
		public bool thisprecis = false;
		public bool thisactor = false; 
		public bool thisprobS = false; 
		public bool assumpUC = false; 
		public bool preC = false; 
		public bool thissuccEnd = false; 
		public bool others = false;  

		protected System.Web.UI.WebControls.ListBox ListBox1;
		protected System.Web.UI.WebControls.Label BAssumService;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		/// <summary>
		/// QueryID, ServiceID and ServiceName show the session values CurrentQueryID,
		/// CurrentServiceID and CurrentServiceName on the first load.
		/// </summary>
		protected System.Web.UI.WebControls.Label QueryID;
		protected System.Web.UI.WebControls.Label ServiceID;
		protected System.Web.UI.WebControls.Label ServiceName;
		/// <summary>
		/// Controls come in rows. Each row has a use-case label (usecaseName, actor, precis, probS,
		/// AssumUC, ucPreC, succEnd, other) and its service counterpart (serviceGoal,
		/// serviceConsumer, shortDes, rational, AssumService with TAssumService, sPreC, postCon,
		/// miscel). The L-prefixed labels are captions, and the b-prefixed image buttons open the
		/// term window.
		/// </summary>
		protected System.Web.UI.WebControls.Label LusecaseName;
		protected System.Web.UI.WebControls.ImageButton busecaseName;
		protected System.Web.UI.WebControls.Label LserviceGoal;
		protected System.Web.UI.WebControls.Label usecaseName;
		protected System.Web.UI.WebControls.Label serviceGoal;
		protected System.Web.UI.WebControls.Label Lactor;
		protected System.Web.UI.WebControls.ImageButton bactor;
		protected System.Web.UI.WebControls.Label LserviceConsumer;
		protected System.Web.UI.WebControls.Label actor;
		protected System.Web.UI.WebControls.Label serviceConsumer;
		protected System.Web.UI.WebControls.Label Lprecis;
		protected System.Web.UI.WebControls.ImageButton bprecis;
		protected System.Web.UI.WebControls.Label LshortDes;
		protected System.Web.UI.WebControls.Label precis;
		protected System.Web.UI.WebControls.Label shortDes;
		protected System.Web.UI.WebControls.Label LprobS;
		protected System.Web.UI.WebControls.ImageButton bprobS;
		protected System.Web.UI.WebControls.Label Lrational;
		protected System.Web.UI.WebControls.Label probS;
		protected System.Web.UI.WebControls.Label rational;
		protected System.Web.UI.WebControls.Label LAssumUC;
		protected System.Web.UI.WebControls.ImageButton bAssumUC;
		protected System.Web.UI.WebControls.Label LAssumService;
		protected System.Web.UI.WebControls.Label AssumUC;
		/// <summary>
		/// LBAssum and LTAssum caption the business and technical service assumptions, which share
		/// one row with the single use-case assumption in AssumUC.
		/// </summary>
		protected System.Web.UI.WebControls.Label LBAssum;
		protected System.Web.UI.WebControls.Label AssumService;
		protected System.Web.UI.WebControls.Label LTAssum;
		protected System.Web.UI.WebControls.Label TAssumService;
		protected System.Web.UI.WebControls.Label LucPreC;
		protected System.Web.UI.WebControls.ImageButton bucPreC;
		protected System.Web.UI.WebControls.Label LsPreC;
		protected System.Web.UI.WebControls.Label ucPreC;
		protected System.Web.UI.WebControls.Label sPreC;
		protected System.Web.UI.WebControls.Label LsuccEnd;
		protected System.Web.UI.WebControls.ImageButton bsuccEnd;
		protected System.Web.UI.WebControls.Label LpostCon;
		protected System.Web.UI.WebControls.Label succEnd;
		protected System.Web.UI.WebControls.Label postCon;
		protected System.Web.UI.WebControls.Label Lother;
		protected System.Web.UI.WebControls.ImageButton bother;
		protected System.Web.UI.WebControls.Label Lmiscel;
		protected System.Web.UI.WebControls.Label other;
		protected System.Web.UI.WebControls.Label miscel;
		protected System.Web.UI.WebControls.ImageButton submit;
		protected System.Web.UI.WebControls.Label SavedOK; 
		protected System.Web.UI.WebControls.Label SavedFailed;

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent wires the button handlers before base.OnInit runs.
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
			this.busecaseName.Click += new System.Web.UI.ImageClickEventHandler(this.busecaseName_Click);
			this.bactor.Click += new System.Web.UI.ImageClickEventHandler(this.actors_Click);
			this.bprecis.Click += new System.Web.UI.ImageClickEventHandler(this.bprecis_Click);
			this.bprobS.Click += new System.Web.UI.ImageClickEventHandler(this.proS_Click);
			this.bAssumUC.Click += new System.Web.UI.ImageClickEventHandler(this.assump_Click);
			this.bucPreC.Click += new System.Web.UI.ImageClickEventHandler(this.preCon_Click);
			this.bsuccEnd.Click += new System.Web.UI.ImageClickEventHandler(this.sucState_Click);
			this.bother.Click += new System.Web.UI.ImageClickEventHandler(this.others_Click);
		
		}
		#endregion

		/// <summary>
		/// Writes a script ahead of the page output that opens TermsMatching.aspx in the window
		/// named big, so repeated clicks reuse one window. The session flag tells that page which
		/// field to show, and the removals leave one flag set.
		/// </summary>
		private void others_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Response.Write in a click handler sends the script ahead of the rendered page, so
            // the browser runs it as soon as the page returned for this postback starts loading.
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('TermsMatching.aspx','big','width=670,height=425,resizable=yes','true');</script>");
            // Only the presence of the key matters to the removals in the other handlers, which
            // test for null and never read the stored value.
            others = true;
			Session["othersClicked"] = others;
			// Remove session variables of the data fields that were previously clicked.
			if(Session["ucNameClicked"] != null) Session.Remove("ucNameClicked"); 
			if(Session["actorClicked"] != null) Session.Remove("actorClicked");
			if(Session["precisClicked"] != null) Session.Remove("precisClicked");
			if(Session["probSClicked"] != null) Session.Remove("probSClicked");
			if(Session["assumpUCClicked"] != null) Session.Remove("assumpUCClicked");
			if(Session["preCClicked"] != null) Session.Remove("preCClicked");
			if(Session["succEndClicked"] != null) Session.Remove("succEndClicked");
		}

		/// <summary>
		/// Same steps as others_Click for the success-end row. It is wired to bsuccEnd, opens the
		/// same window, sets succEndClicked and clears the other seven flags.
		/// </summary>
		private void sucState_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('TermsMatching.aspx','big','width=670,height=425,resizable=yes','true');</script>");
			thissuccEnd = true;
			Session["succEndClicked"] = thissuccEnd;
			// Remove session variables of the data fields that were previously clicked.
			if(Session["ucNameClicked"] != null) Session.Remove("ucNameClicked");
			if(Session["actorClicked"] != null) Session.Remove("actorClicked");
			if(Session["precisClicked"] != null) Session.Remove("precisClicked");
			if(Session["probSClicked"] != null) Session.Remove("probSClicked");
			if(Session["assumpUCClicked"] != null) Session.Remove("assumpUCClicked");
			if(Session["preCClicked"] != null) Session.Remove("preCClicked");
			if(Session["othersClicked"] != null) Session.Remove("othersClicked");
		}

		/// <summary>
		/// Wired to bucPreC. It sets preCClicked for the precondition row and clears the other
		/// seven flags.
		/// </summary>
		private void preCon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('TermsMatching.aspx','big','width=670,height=425,resizable=yes','true');</script>");
			preC = true;
			Session["preCClicked"] = preC; 
			// Remove session variables of the data fields that were previously clicked.
			if(Session["ucNameClicked"] != null) Session.Remove("ucNameClicked"); 
			if(Session["actorClicked"] != null) Session.Remove("actorClicked");
			if(Session["precisClicked"] != null) Session.Remove("precisClicked");
			if(Session["probSClicked"] != null) Session.Remove("probSClicked");
			if(Session["assumpUCClicked"] != null) Session.Remove("assumpUCClicked");
			if(Session["succEndClicked"] != null) Session.Remove("succEndClicked");
			if(Session["othersClicked"] != null) Session.Remove("othersClicked");
		}

		/// <summary>
		/// Wired to bAssumUC. It sets assumpUCClicked for the assumption row, which covers both the
		/// business and technical service texts, and clears the other seven flags.
		/// </summary>
		private void assump_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('TermsMatching.aspx','big','width=670,height=425,resizable=yes','true');</script>");
			assumpUC = true;
			Session["assumpUCClicked"] = assumpUC;
			// Remove session variables of the data fields that were previously clicked.
			if(Session["ucNameClicked"] != null) Session.Remove("ucNameClicked"); 
			if(Session["actorClicked"] != null) Session.Remove("actorClicked");
			if(Session["precisClicked"] != null) Session.Remove("precisClicked");
			if(Session["probSClicked"] != null) Session.Remove("probSClicked");
			if(Session["preCClicked"] != null) Session.Remove("preCClicked");
			if(Session["succEndClicked"] != null) Session.Remove("succEndClicked");
			if(Session["othersClicked"] != null) Session.Remove("othersClicked");
		}

		/// <summary>
		/// Wired to bprobS. It sets probSClicked for the problem-statement row, which is shown
		/// against the service rationale, and clears the other seven flags.
		/// </summary>
		private void proS_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('TermsMatching.aspx','big','width=670,height=425,resizable=yes','true');</script>");
			thisprobS = true;
			Session["probSClicked"] = thisprobS; 
			// Remove session variables of the data fields that were previously clicked.
			if(Session["ucNameClicked"] != null) Session.Remove("ucNameClicked"); 
			if(Session["actorClicked"] != null) Session.Remove("actorClicked");
			if(Session["precisClicked"] != null) Session.Remove("precisClicked");
			if(Session["assumpUCClicked"] != null) Session.Remove("assumpUCClicked");
			if(Session["preCClicked"] != null) Session.Remove("preCClicked");
			if(Session["succEndClicked"] != null) Session.Remove("succEndClicked");
			if(Session["othersClicked"] != null) Session.Remove("othersClicked");
		}

		/// <summary>
		/// Wired to bactor. It sets actorClicked for the actor and consumer row and clears the
		/// other seven flags.
		/// </summary>
		private void actors_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('TermsMatching.aspx','big','width=670,height=425,resizable=yes','true');</script>");
			thisactor = true;
			Session["actorClicked"] = thisactor; 
			// Remove session variables of the data fields that were previously clicked.
			if(Session["ucNameClicked"] != null) Session.Remove("ucNameClicked"); 
			if(Session["probSClicked"] != null) Session.Remove("probSClicked");
			if(Session["precisClicked"] != null) Session.Remove("precisClicked");
			if(Session["assumpUCClicked"] != null) Session.Remove("assumpUCClicked");
			if(Session["preCClicked"] != null) Session.Remove("preCClicked");
			if(Session["succEndClicked"] != null) Session.Remove("succEndClicked");
			if(Session["othersClicked"] != null) Session.Remove("othersClicked");
		}

		/// <summary>
		/// Wired to bprecis. It sets precisClicked for the precis and short description row and
		/// clears the other seven flags.
		/// </summary>
		private void bprecis_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('TermsMatching.aspx','big','width=670,height=425,resizable=yes','true');</script>");
			thisprecis = true;
			Session["precisClicked"] = thisprecis; 
			// Remove session variables of the data fields that were previously clicked.
			if(Session["ucNameClicked"] != null) Session.Remove("ucNameClicked"); 
			if(Session["probSClicked"] != null) Session.Remove("probSClicked");
			if(Session["actorClicked"] != null) Session.Remove("actorClicked");
			if(Session["assumpUCClicked"] != null) Session.Remove("assumpUCClicked");
			if(Session["preCClicked"] != null) Session.Remove("preCClicked");
			if(Session["succEndClicked"] != null) Session.Remove("succEndClicked");
			if(Session["othersClicked"] != null) Session.Remove("othersClicked");
		}

		/// <summary>
		/// Wired to busecaseName. It sets ucNameClicked for the name and goal row and clears the
		/// other seven flags.
		/// </summary>
		private void busecaseName_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('TermsMatching.aspx','big','width=670,height=425,resizable=yes','true');</script>");
			ucName = true;
			Session["ucNameClicked"] = ucName; 
			// Remove session variables of the data fields that were previously clicked.
			if(Session["precisClicked"] != null) Session.Remove("precisClicked");
			if(Session["actorClicked"] != null) Session.Remove("actorClicked");
			if(Session["probSClicked"] != null) Session.Remove("probSClicked");
			if(Session["precisClicked"] != null) Session.Remove("precisClicked");
			if(Session["assumpUCClicked"] != null) Session.Remove("assumpUCClicked");
			if(Session["preCClicked"] != null) Session.Remove("preCClicked");
			if(Session["succEndClicked"] != null) Session.Remove("succEndClicked");
			if(Session["othersClicked"] != null) Session.Remove("othersClicked");
		}

		/// <summary>
		/// The fields are filled only on the first request. Image-button postbacks rely on view
		/// state to keep the highlighted labels.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Any exception from the loaders, such as a missing XML file or a null
			// CurrentServiceID, is logged and replaced by a generic message. Fields filled before
			// the failure keep their text, so the page can show a partly filled table.
			try
			{
				if(!Page.IsPostBack)
				{
					// HtmlEncode makes the label show session text literally, so a character such
					// as < in a service name is displayed rather than parsed as markup.
					if (Session["CurrentServiceID"] != null) ServiceID.Text = HttpUtility.HtmlEncode(Session["CurrentServiceID"].ToString());
					if (Session["CurrentServiceName"] != null) ServiceName.Text = HttpUtility.HtmlEncode(Session["CurrentServiceName"].ToString());
					// CurrentQueryID is shown as text here and converted to a number below to pick
					// the XML file.
					if (Session["CurrentQueryID"] != null) QueryID.Text = HttpUtility.HtmlEncode(Session["CurrentQueryID"].ToString());

					// Convert.ToInt32 gives 0 when the session value is null, which loads
					// MatchedServices_0.xml.
					int qid = 0;
					qid = Convert.ToInt32(Session["CurrentQueryID"]);
        
					// The use-case labels come from session text, but their term helpers already
					// load this query's XML file. A missing file therefore fails here, as soon as
					// one use-case field is present, before the service column is touched.
					GetUseCase(qid);
					GetMatchedServices(qid);
				}	
			}
			catch(Exception e1)
			{
				// The full exception goes to the trace listeners, and the page shows only the
				// generic text written below.
				System.Diagnostics.Trace.TraceError(e1.ToString());
				Response.Write("An error occurred while loading the service.");
			}
		}

		/// <summary>
		/// Loads the matched-services file for this query into the shared xmlDoc, replacing
		/// whatever it held. For example, qid 12 reads
		/// &lt;XmlFilePath&gt;MatchedServices\Detailed\MatchedServices_12.xml. Every helper calls
		/// this again, so the file is re-read many times per page load.
		/// </summary>
		private XmlDocument GetXmlDoc(int qid)
		{
			// The setting must end with a path separator, because the relative path is appended
			// without one. XmlDocument.Load replaces the previous contents, and a missing or
			// malformed file throws, which Page_Load catches.
			xmlDoc.Load(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed\\MatchedServices_" + qid + ".xml");
			// Returns the field itself, so the callers' xmlDoc = GetXmlDoc(qid) assignments keep
			// the same object.
			return xmlDoc;
		}

		/// <summary>
		/// Terms are HTML-encoded the same way as the field text they are searched in, so a term
		/// such as a&amp;b still matches the encoded a&amp;amp;b in the label. Empty terms are left
		/// out, since String.Replace throws on an empty search string.
		/// </summary>
		private static ArrayList EncodeTerms(ArrayList terms)
		{
			// Sized to the input count as an upper bound. The result keeps the input order and
			// keeps duplicates, which then just repeat the same Replace.
			ArrayList encoded = new ArrayList(terms.Count);
			// Convert.ToString gives an empty string for a null entry, so null entries are dropped
			// along with empty ones instead of throwing.
			foreach (object term in terms)
				if (Convert.ToString(term) != "") encoded.Add(HttpUtility.HtmlEncode(Convert.ToString(term)));
			return encoded;
		}

		/// <summary>
		/// Fills the use-case column. It must run before GetMatchedServices, because the
		/// service-side colours are chosen by searching the label text set here.
		/// </summary>
		private void GetUseCase(int qid)
		{
			// Each getter reads one session key and either shows its text encoded and highlighted
			// or hides the whole row when the key is null. A hidden row also hides the matching
			// service label, so the service getter can still set that label's text without it
			// being rendered.
			GetUseCaseName(qid);
			GetActor(qid);
			GetUseCasePrecis(qid);
			GetProblemStatement(qid);
			GetUseCaseAssumption(qid);
			GetUseCasePreCondition(qid);
			GetUseCaseSuccEnd(qid);
			GetUseCaseOther(qid);
		}

		/// <summary>
		/// Fills the service column for the service in Session["CurrentServiceID"]. Each field is
		/// compared with its use-case counterpart: green if the term also appears in the use-case
		/// label, red if not.
		/// </summary>
		private void GetMatchedServices(int qid)
		{
			// When a service field is present, its getter loads the XML once for the text and once
			// more for each of its two term lists. That is three reads per field, and up to five
			// for assumptions.
			GetServiceGoal(qid);
			GetServiceConsumers(qid);
			GetShortDesFromXml(qid);
			GetRational(qid);
			GetServiceAssumption(qid);
			GetServicePreCondition(qid);
			GetServicePostCondition(qid);
			GetMiscellanous(qid);
		}

		/// <summary>
		/// Pairs the use-case name from Session["ucName"] with the service goal. Its query terms
		/// come from the ServiceGoal element of the current service, so only words the matcher
		/// linked to the goal are highlighted.
		/// </summary>
		private void GetUseCaseName(int qid)
		{
			// Query terms, the use-case words, are highlighted here. Match terms, the service
			// words, are highlighted in the service column.
			if(Session["ucName"] != null)
			{
				string temp = HttpUtility.HtmlEncode(Session["ucName"].ToString());
				// The encoded plain text is set first and is overwritten with the highlighted
				// version once both loops finish.
				usecaseName.Text = temp;
				
				ArrayList strTerms = new ArrayList();
				ArrayList comTerms = new ArrayList();

				strTerms = EncodeTerms(GetGoalQueryTermsFromXml(qid));
				comTerms = EncodeTerms(GetGoalComQueryTermsFromXml(qid));
				
			    // For example, with ucName "Pay bill" and the single term "bill", tempStr becomes
			    // Pay <font color = green ><b>bill</b></font>. Replace is case-sensitive, so the
			    // term "pay" would leave "Pay" unchanged.
			    string tempStr = temp; 
			    
				// Each Replace works on the result of the previous ones, so later terms are also
				// searched in the tags already inserted.
				for (int i = 0; i < strTerms.Count; i++)
				{
                    // String.Replace throws ArgumentException on an empty search string, so empty
                    // terms are skipped.
                    if (strTerms[i].ToString() != "")
                        tempStr = tempStr.Replace(strTerms[i].ToString(), "<font color = green ><b>" + strTerms[i].ToString() + "</b></font>");
				}
                    
                //'Here to find compound terms.......	
                for (int j = 0; j < comTerms.Count; j++)
				{
					// Compound terms are searched in text that the single-term loop has already
					// changed. So once the single term "bill" is wrapped, the compound term "Pay
					// bill" no longer finds its words side by side and is not wrapped.
					if(comTerms[j].ToString()!= "")
						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = green ><b>"+comTerms[j]+"</b></font>");
				}
				usecaseName.Text = tempStr;
			}
			else
			{
				// When the use case has no name, both sides of this row and its terms button are
				// hidden.
				usecaseName.Visible = false;
				serviceGoal.Visible = false;
				LusecaseName.Visible = false;
				LserviceGoal.Visible = false;
				busecaseName.Visible = false; 
			}
		}

		/// <summary>
		/// Pairs Session["actors"] with the service's consumers, using the query terms of every
		/// Consumer element of the current service.
		/// </summary>
		private void GetActor(int qid)
		{
			if(Session["actors"] != null)
			{
				string strActor = HttpUtility.HtmlEncode(Session["actors"].ToString());
				actor.Text = strActor;

				ArrayList strTerms = new ArrayList();
				ArrayList comTerms = new ArrayList();

				strTerms = EncodeTerms(GetConsumerQueryTermsFromXml(qid));
				comTerms = EncodeTerms(GetConsumerComQueryTermsFromXml(qid));

				string tempStr = strActor; 

				for (int i = 0; i < strTerms.Count; i++)
				{
					if(strTerms[i].ToString()!= "")
						tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = green ><b>"+strTerms[i].ToString()+"</b></font>");
				}

				//'Here to find compound terms.......	
				for (int j = 0; j < comTerms.Count; j++)
				{
					if(comTerms[j].ToString()!= "")
						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = green ><b>"+comTerms[j]+"</b></font>");
				}
				actor.Text = tempStr;
			}
			else
			{
				// As with the name row, both texts, both captions and the terms button are hidden
				// together.
				actor.Visible = false;
				serviceConsumer.Visible = false;
				Lactor.Visible = false;
				LserviceConsumer.Visible = false;
				bactor.Visible = false;
			}
		}

		/// <summary>
		/// Pairs Session["UseCasePrecis"] with the ShortServiceDescription element. Its query-term
		/// helpers turn the service ID into a string rather than a number, so a null
		/// CurrentServiceID throws here instead of selecting ServiceId 0.
		/// </summary>
		private void GetUseCasePrecis(int qid)
		{
			if(Session["UseCasePrecis"] != null)
			{
				string strPrecis = HttpUtility.HtmlEncode(Session["UseCasePrecis"].ToString());
				precis.Text = strPrecis;

				ArrayList strTerms = new ArrayList();
				ArrayList comTerms = new ArrayList();

				strTerms = EncodeTerms(GetShortQueryTermsFromXml(qid));
				comTerms = EncodeTerms(GetShortComQueryTermsFromXml(qid));

				string tempStr = strPrecis; 
			    
				for (int i = 0; i < strTerms.Count; i++)
				{
					if(strTerms[i].ToString() != "")
						tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = green ><b>"+strTerms[i].ToString()+"</b></font>");
				}

				//'Here to find compound terms.......	
				for (int j = 0; j < comTerms.Count; j++)
				{
					if(comTerms[j].ToString()!= "")
						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = green ><b>"+comTerms[j]+"</b></font>");
				}
				precis.Text = tempStr;
			}
			else
			{
				precis.Visible = false;
				shortDes.Visible = false;
				Lprecis.Visible = false;
				LshortDes.Visible = false;
				bprecis.Visible = false;
			}
		}

		/// <summary>
		/// Pairs Session["probS"] with the ServiceRationale element. The highlighted probS label
		/// set here is what GetRational later searches to colour the rationale.
		/// </summary>
		private void GetProblemStatement(int qid)
		{
			if(Session["probS"] != null)
			{
				string strProbS = HttpUtility.HtmlEncode(Session["probS"].ToString());
				probS.Text = strProbS;

				ArrayList strTerms = new ArrayList();
				ArrayList comTerms = new ArrayList();

				strTerms = EncodeTerms(GetRationalQueryTermsFromXml(qid));
				comTerms = EncodeTerms(GetRationalComQueryTermsFromXml(qid));

				string tempStr = strProbS; 
			    
				for (int i = 0; i < strTerms.Count; i++)
				{
					if(strTerms[i].ToString()!= "")
							tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = green ><b>"+strTerms[i].ToString()+"</b></font>");
				}

				//'Here to find compound terms.......	
				for (int j = 0; j < comTerms.Count; j++)
				{
					if(comTerms[j].ToString()!= "")
						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = green ><b>"+comTerms[j]+"</b></font>");
				}
				probS.Text = tempStr;
			}
			else
			{
				probS.Visible = false;
				rational.Visible = false;
				LprobS.Visible = false;
				Lrational.Visible = false;
				bprobS.Visible = false;
			}
		}

		/// <summary>
		/// Pairs Session["assumption"] with the Assumptions element. This one label is later
		/// searched for both the business and the technical service terms.
		/// </summary>
		private void GetUseCaseAssumption(int qid)
		{
			if(Session["assumption"] != null)
			{
				string strBussAssum = HttpUtility.HtmlEncode(Session["assumption"].ToString());
				AssumUC.Text = strBussAssum;

				ArrayList strTerms	= new ArrayList();
				ArrayList comTerms	= new ArrayList();
				strTerms			= EncodeTerms(GetAssumpQueryTermsFromXml(qid));
				comTerms			= EncodeTerms(GetAssumpComQueryTermsFromXml(qid));
			     
				string tempStr = strBussAssum; 

				for (int i = 0; i < strTerms.Count; i++)
				{
					if(strTerms[i].ToString() != "")
						tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = green ><b>"+strTerms[i].ToString()+"</b></font>");
				}

				//'Here to find compound terms.......	
				for (int j = 0; j < comTerms.Count; j++)
				{
					if(comTerms[j].ToString()!= "")
						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = green ><b>"+comTerms[j]+"</b></font>");
				}

				AssumUC.Text = tempStr;
			}
			else
			{
				// The assumption row includes the business and technical service labels, so all of
				// them are hidden together.
				AssumUC.Visible = false;
				AssumService.Visible = false;
				LAssumUC.Visible = false;
				LAssumService.Visible = false;
				bAssumUC.Visible = false;
				TAssumService.Visible = false;
				LBAssum.Visible = false;
				LTAssum.Visible = false;
			}
		}

		/// <summary>
		/// Pairs Session["precondition"] with the PreConditions element. GetServicePreCondition
		/// later searches the ucPreC label set here.
		/// </summary>
		private void GetUseCasePreCondition(int qid)
		{
			if(Session["precondition"] != null)
			{
				string strPreCon = HttpUtility.HtmlEncode(Session["precondition"].ToString());
				ucPreC.Text = strPreCon;

				ArrayList strTerms = new ArrayList();
				ArrayList comTerms = new ArrayList();

				strTerms = EncodeTerms(GetPreConQueryTermsFromXml(qid));
				comTerms = EncodeTerms(GetPreConComQueryTermsFromXml(qid));

				string tempStr = strPreCon; 
			    
				for (int i = 0; i < strTerms.Count; i++)
				{
					if(strTerms[i].ToString()!= "")
							tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = green ><b>"+strTerms[i].ToString()+"</b></font>");
				}

				//'Here to find compound terms.......	
				for (int j = 0; j < comTerms.Count; j++)
				{
					if(comTerms[j].ToString()!= "")
						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = green ><b>"+comTerms[j]+"</b></font>");
				}
				ucPreC.Text = tempStr;
			}
			else
			{
				ucPreC.Visible = false;
				sPreC.Visible = false;
				LucPreC.Visible = false;
				LsPreC.Visible = false;
				bucPreC.Visible = false;
			}
		}

		/// <summary>
		/// Pairs Session["succEnd"] with the PostConditions element, so a success end is compared
		/// with the service postconditions in GetServicePostCondition.
		/// </summary>
		private void GetUseCaseSuccEnd(int qid)
		{
			if(Session["succEnd"] != null)
			{
				string strSucc = HttpUtility.HtmlEncode(Session["succEnd"].ToString());
				succEnd.Text = strSucc;

				ArrayList strTerms = new ArrayList();
				ArrayList comTerms = new ArrayList();

				strTerms = EncodeTerms(GetPostConQueryTermsFromXml(qid));
				comTerms = EncodeTerms(GetPostConComQueryTermsFromXml(qid));

				string tempStr = strSucc; 
			    
				for (int i = 0; i < strTerms.Count; i++)
				{
					if(strTerms[i].ToString()!= "")
							tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = green ><b>"+strTerms[i].ToString()+"</b></font>");
				}

				//'Here to find compound terms.......	
				for (int j = 0; j < comTerms.Count; j++)
				{
					if(comTerms[j].ToString()!= "")
						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = green ><b>"+comTerms[j]+"</b></font>");
				}
				succEnd.Text = tempStr;
			}
			else
			{
				succEnd.Visible = false;
				postCon.Visible = false;
				LsuccEnd.Visible = false;
				LpostCon.Visible = false;
				bsuccEnd.Visible = false;
			}
		}

		/// <summary>
		/// Pairs Session["others"] with the Miscellanous element. GetMiscellanous later searches
		/// the other label set here.
		/// </summary>
		private void GetUseCaseOther(int qid)
		{
			if(Session["others"] != null)
			{
				string strOther = HttpUtility.HtmlEncode(Session["others"].ToString());
				other.Text = strOther;

				ArrayList strTerms = new ArrayList();
				ArrayList comTerms = new ArrayList();

				strTerms = EncodeTerms(GetMiscelQueryTermsFromXml(qid));
				comTerms = EncodeTerms(GetMiscelComQueryTermsFromXml(qid));

				string tempStr = strOther; 
			    
				for (int i = 0; i < strTerms.Count; i++)
				{
					if(strTerms[i].ToString()!= "")
							tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = green ><b>"+strTerms[i].ToString()+"</b></font>");
				}

				//'Here to find compound terms.......	
				for (int j = 0; j < comTerms.Count; j++)
				{
					if(comTerms[j].ToString()!= "")
						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = green ><b>"+comTerms[j]+"</b></font>");
				}
				other.Text = tempStr;
			}
			else
			{
				other.Visible = false;
				miscel.Visible = false;
				Lother.Visible = false;
				Lmiscel.Visible = false;
				bother.Visible = false;
			}
		}

		/// <summary>
		/// Shows the service goal in serviceGoal. Each service-side match term is coloured by
		/// whether it also appears in usecaseName.Text as GetUseCaseName left it.
		/// </summary>
		private void GetServiceGoal(int qid)
		{ 
			xmlDoc = GetXmlDoc(qid);
			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);
			// EncodeTerms has already removed empty terms, so every term reaches the Contains test
			// and gets its own colour. The initial green is only a default.
			string color = "green"; 
			ArrayList strTerms = new ArrayList();
			ArrayList comTerms = new ArrayList();
			// serviceId is put into the XPath unquoted, so it is compared as a number against the
			// ServiceId attribute. Convert.ToInt64 throws if the session value is not numeric.
			XmlNode node = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceGoal");

			// If the service has no ServiceGoal element, serviceGoal keeps its markup default.
			if(node != null)
			{
				// The match terms are the service's words, not the use-case words. For example, if
				// the matcher paired the use-case word "bill" with the service word "invoice", the
				// code searches the use-case label for "invoice", which turns red unless that
				// label also contains it.
				strTerms = EncodeTerms(GetGoalMatchTermsFromXml(qid));
				comTerms = EncodeTerms(GetGoalComMatchTermsFromXml(qid));

				string tempStr = "";
				
				if(node.FirstChild != null)
				{
					// Only the first child's text is used, which is the element's own text when it
					// comes before its SingleTerm and CompoundTerm children.
					tempStr  = HttpUtility.HtmlEncode(node.FirstChild.InnerText.ToString());

					for (int i = 0; i < strTerms.Count; i++)
					{
						// The Contains test searches the already-highlighted use-case label, markup
						// included.
						if(strTerms[i].ToString()!= "")
							if (usecaseName.Text.Contains(strTerms[i].ToString()))
								color = "green"; 
							else
								color = "red"; 

						// Replace wraps every occurrence of the term, so one colour applies to all
						// of them in this field.
						tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = "+color +" ><b>"+strTerms[i].ToString()+"</b></font>");
					}

					//'Here to find compound terms.......	
					for (int j = 0; j < comTerms.Count; j++)
					{
						if(comTerms[j].ToString()!= "")
							if (usecaseName.Text.Contains(comTerms[j].ToString()))
								color = "green"; 
							else
								color = "red"; 

						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = "+color +" ><b>"+comTerms[j]+"</b></font>");
					}
					serviceGoal.Text = tempStr;
				}
			}
		}

		/// <summary>
		/// Joins the text of every Consumer of the current service and colours its match terms
		/// against actor.Text. Unlike the other service getters it has no parent node test: with no
		/// Consumer elements, the label is set to an empty string.
		/// </summary>
		private void GetServiceConsumers(int qid)
		{ 
			xmlDoc = GetXmlDoc(qid);

			// Convert.ToInt64 of a null session value gives 0, and the XPath then asks for
			// ServiceId=0.
			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);
			string color = "green"; 
			ArrayList strTerms = new ArrayList();
			ArrayList comTerms = new ArrayList();
			
			strTerms = EncodeTerms(GetConsumerMatchTermsFromXml(qid));
			comTerms = EncodeTerms(GetConsumerComMatchTermsFromXml(qid));

			// All consumers are joined into one string before highlighting. For example, Clerk and
			// Manager give "Clerk. Manager. ".
			string strCon = ""; 
			XmlNodeList nodeCon = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceConsumers/Consumer");
			foreach(XmlNode node in nodeCon)
			{
				if(node != null)
				{
					// A Consumer element without children adds nothing, not even the ". "
					// separator.
					if(node.FirstChild != null)
					{
						strCon = strCon + HttpUtility.HtmlEncode(node.FirstChild.InnerText.ToString()) + ". " ;
					}
				
				}
			}
			// For example, with "Clerk. Manager. " joined and only "Clerk" present in actor.Text,
			// the match term Clerk is wrapped in green and Manager in red.
			for (int i = 0; i < strTerms.Count; i++)
			{
				if(strTerms[i].ToString()!= "")
					if (actor.Text.Contains(strTerms[i].ToString()))
						color = "green"; 
					else
						color = "red";  
				
				strCon = strCon.Replace(strTerms[i].ToString(),"<font color = "+color +" ><b>"+strTerms[i].ToString()+"</b></font>");
			}

			//'Here to find compound terms.......	
			for (int j = 0; j < comTerms.Count; j++)
			{
				if(comTerms[j].ToString()!= "")
					if (actor.Text.Contains(comTerms[j].ToString()))
						color = "green"; 
					else
						color = "red";  
				
				strCon = strCon.Replace(comTerms[j].ToString(),"<font color = "+color +" ><b>"+comTerms[j]+"</b></font>");
			}

			// Assigned even when nothing was found, which replaces any text the markup gave the
			// label.
			serviceConsumer.Text = strCon; 
		}

		/// <summary>
		/// Shows the short service description in shortDes, coloured against precis.Text. Here the
		/// empty-term test covers both the colour choice and the Replace.
		/// </summary>
		private void GetShortDesFromXml(int qid)
		{		
			xmlDoc = GetXmlDoc(qid);

			// serviceId is used as the raw session string here, not converted to a number. A null
			// session value throws NullReferenceException.
			string serviceId = Session["CurrentServiceID"].ToString();
			string color = "green"; 
			ArrayList strTerms = new ArrayList();
			ArrayList comTerms = new ArrayList();

			XmlNode node = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ShortServiceDescription");

			if(node != null)
			{
				strTerms = EncodeTerms(GetShortMatchTermsFromXml(qid));
				comTerms = EncodeTerms(GetShortComMatchTermsFromXml(qid));

				string tempStr = "";
				
				if(node.FirstChild != null)
				{
					tempStr = HttpUtility.HtmlEncode(node.FirstChild.InnerText.ToString());
					for (int i = 0; i < strTerms.Count; i++)
					{
						if(strTerms[i].ToString()!= "")
						{
							// For example, if precis.Text is "Customer <font color = green
							// ><b>pays</b></font> bill" and the match term is "pays", Contains
							// finds it and pays is shown in green in the service text.
							if (precis.Text.Contains(strTerms[i].ToString()))
								color = "green"; 
							else
								color = "red";  

							tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = "+color +" ><b>"+strTerms[i].ToString()+"</b></font>");
						}
					}
					//'Here to find compound terms.......	
					for (int j = 0; j < comTerms.Count; j++)
					{
						if(comTerms[j].ToString()!= "")
						{
							if (precis.Text.Contains(comTerms[j].ToString()))
								color = "green"; 
							else
								color = "red";  
						
							tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = "+color +" ><b>"+comTerms[j]+"</b></font>");
						}
					}
					shortDes.Text = tempStr;
				}
			}
		}

		/// <summary>
		/// Shows ServiceRationale in rational, colouring its match terms against the highlighted
		/// problem statement in probS.Text.
		/// </summary>
		private void GetRational(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);
			// XPath compares the ServiceId attribute with the unquoted number numerically, so
			// attribute values 12 and 012 both match a service ID of 12.
			XmlNode node = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceRationale");
			string color = "green"; 
			ArrayList strTerms = new ArrayList();
			ArrayList comTerms = new ArrayList();

			if(node != null)
			{
				strTerms = EncodeTerms(GetRationalMatchTermsFromXml(qid));
				comTerms = EncodeTerms(GetRationalComMatchTermsFromXml(qid));

				string tempStr = "";

				if(node.FirstChild != null)
				{
					tempStr = HttpUtility.HtmlEncode(node.FirstChild.InnerText.ToString());

					for (int i = 0; i < strTerms.Count; i++)
					{
						if(strTerms[i].ToString()!= "")
						{
							if (probS.Text.Contains(strTerms[i].ToString()))
								color = "green"; 
							else
								color = "red";  
						
							tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = "+color +" ><b>"+strTerms[i].ToString()+"</b></font>");
						}
					}
					//'Here to find compound terms.......	
					for (int j = 0; j < comTerms.Count; j++)
					{
						if(comTerms[j].ToString()!= "")
							if (probS.Text.Contains(comTerms[j].ToString()))
								color = "green"; 
							else
								color = "red";  
						
						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = "+color +" ><b>"+comTerms[j]+"</b></font>");
					}
				}
				// rational is assigned even when the element has no first child, so the label is
				// then set to empty.
				rational.Text = tempStr;
			}
		}

		/// <summary>
		/// Business and technical assumptions are highlighted separately, each against the same
		/// use-case assumption text in AssumUC.
		/// </summary>
		private void GetServiceAssumption(int qid)
		{ 
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);
			// color is shared by both blocks. The technical block's first term sets it again, so
			// the business block's last colour is not reused.
			string color = "green"; 

			ArrayList strTerms = new ArrayList();
			ArrayList comTerms = new ArrayList();

			// The two nodes are looked up independently, so a service can show business text,
			// technical text, both or neither.
			XmlNode BAssumNode = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Assumptions/Business");
			XmlNode TAssumNode = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Assumptions/Technical");

			string strBAss = "";
			string strTAss = "";

			// The flag chooses which term list the helpers return: true for Business, false for
			// Technical.
			bool IsBAssump = false;

			if(BAssumNode != null)
			{
				IsBAssump = true; 

				// The term lists are fetched even when the node has no first child, in which case
				// they go unused.
				strTerms = EncodeTerms(GetAssumpMatchTermsFromXml(qid, IsBAssump));
				comTerms = EncodeTerms(GetAssumpComMatchTermsFromXml(qid, IsBAssump));

				if(BAssumNode.FirstChild != null)
				{
					strBAss = HttpUtility.HtmlEncode(BAssumNode.FirstChild.InnerText.ToString());

					for (int i = 0; i < strTerms.Count; i++)
					{
						if(strTerms[i].ToString()!= "")
							if (AssumUC.Text.Contains(strTerms[i].ToString()))
								color = "green"; 
							else
								color = "red";  
						
						strBAss = strBAss.Replace(strTerms[i].ToString(),"<font color = "+color +" ><b>"+strTerms[i].ToString()+"</b></font>");
					}

					//'Here to find compound terms.......	
					for (int j = 0; j < comTerms.Count; j++)
					{
						if(comTerms[j].ToString()!= "")
							if (AssumUC.Text.Contains(comTerms[j].ToString()))
								color = "green"; 
							else
								color = "red";  
						
						strBAss = strBAss.Replace(comTerms[j].ToString(),"<font color = "+color +" ><b>"+comTerms[j]+"</b></font>");
					}
					// AssumService gets the business text and TAssumService, below, the technical
					// text. Each is set only when its element has a first child.
					AssumService.Text = strBAss;
				}
			}

			if(TAssumNode != null)
			{
				IsBAssump = false;

				// Separate lists for the technical terms, so nothing from the business lists above
				// is reused.
				ArrayList strTerms1 = new ArrayList();
				ArrayList comTerms1 = new ArrayList();

				strTerms1 = EncodeTerms(GetAssumpMatchTermsFromXml(qid, IsBAssump));
				comTerms1 = EncodeTerms(GetAssumpComMatchTermsFromXml(qid, IsBAssump));

				if(TAssumNode.FirstChild != null)
				{
					strTAss = HttpUtility.HtmlEncode(TAssumNode.FirstChild.InnerText.ToString());

					for (int i = 0; i < strTerms1.Count; i++)
					{
						if(strTerms1[i].ToString()!= "")
							if (AssumUC.Text.Contains(strTerms1[i].ToString()))
								color = "green"; 
							else
								color = "red";  
						
						strTAss = strTAss.Replace(strTerms1[i].ToString(),"<font color = "+color +" ><b>"+strTerms1[i].ToString()+"</b></font>");
					}

					//'Here to find compound terms.......	
					for (int j = 0; j < comTerms1.Count; j++)
					{
						if(comTerms1[j].ToString()!= "")
							if (AssumUC.Text.Contains(comTerms1[j].ToString()))
								color = "green"; 
							else
								color = "red";  
						
						strTAss = strTAss.Replace(comTerms1[j].ToString(),"<font color = "+color +" ><b>"+comTerms1[j]+"</b></font>");
					}
					TAssumService.Text = strTAss;
				}
			}
		}

		/// <summary>
		/// Shows PreConditions in sPreC, colouring the match terms against ucPreC.Text.
		/// </summary>
		private void GetServicePreCondition(int qid)
		{ 
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);
			string color = "green"; 
			ArrayList strTerms = new ArrayList();
			ArrayList comTerms = new ArrayList();

			XmlNode node = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/PreConditions");

			if(node != null)
			{
				strTerms = EncodeTerms(GetPreConMatchTermsFromXml(qid));
				comTerms = EncodeTerms(GetPreConComMatchTermsFromXml(qid));

				string tempStr = "";
				
				if(node.FirstChild != null)
				{
					tempStr = HttpUtility.HtmlEncode(node.FirstChild.InnerText.ToString());

					for (int i = 0; i < strTerms.Count; i++)
					{
						if(strTerms[i].ToString()!= "")
							if (ucPreC.Text.Contains(strTerms[i].ToString()))
								color = "green"; 
							else
								color = "red"; 

						tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = "+color +" ><b>"+strTerms[i].ToString()+"</b></font>");
					}

					//'Here to find compound terms.......	
					for (int j = 0; j < comTerms.Count; j++)
					{
						if(comTerms[j].ToString()!= "")
							if (ucPreC.Text.Contains(comTerms[j].ToString()))
								color = "green"; 
							else
								color = "red"; 

						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = "+color +" ><b>"+comTerms[j]+"</b></font>");
					}
					sPreC.Text = tempStr;
				}
			}
		}

		/// <summary>
		/// Shows PostConditions in postCon, colouring the match terms against succEnd.Text, the
		/// use-case success end.
		/// </summary>
		private void GetServicePostCondition(int qid)
		{ 
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);
			string color = "green"; 
			ArrayList strTerms = new ArrayList();
			ArrayList comTerms = new ArrayList();

			XmlNode node = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/PostConditions");

			if(node != null)
			{
				strTerms = EncodeTerms(GetPostConMatchTermsFromXml(qid));
				comTerms = EncodeTerms(GetPostConComMatchTermsFromXml(qid));

				string tempStr = "";
				
				if(node.FirstChild != null)
				{
					tempStr = HttpUtility.HtmlEncode(node.FirstChild.InnerText.ToString());

					for (int i = 0; i < strTerms.Count; i++)
					{
						if(strTerms[i].ToString()!= "")
							if (succEnd.Text.Contains(strTerms[i].ToString()))
								color = "green"; 
							else
								color = "red"; 

						tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = "+color +" ><b>"+strTerms[i].ToString()+"</b></font>");
					}

					//'Here to find compound terms.......	
					for (int j = 0; j < comTerms.Count; j++)
					{
						if(comTerms[j].ToString()!= "")
							if (succEnd.Text.Contains(comTerms[j].ToString()))
								color = "green"; 
							else
								color = "red"; 

						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = "+color +" ><b>"+comTerms[j]+"</b></font>");
					}
					postCon.Text = tempStr;
				}
			}
		}

		/// <summary>
		/// Shows the Miscellanous element in miscel, colouring the match terms against other.Text.
		/// </summary>
		private void GetMiscellanous(int qid)
		{ 
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);
			string color = "green"; 
			ArrayList strTerms = new ArrayList();
			ArrayList comTerms = new ArrayList();

			// The element name is spelled Miscellanous and must match the XML exactly, since XPath
			// element names are compared character by character.
			XmlNode node = xmlDoc.SelectSingleNode("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Miscellanous");

			if(node != null)
			{
				strTerms = EncodeTerms(GetMiscelMatchTermsFromXml(qid));
				comTerms = EncodeTerms(GetMiscelComMatchTermsFromXml(qid));

				string tempStr = "";
				
				if(node.FirstChild != null)
				{
					tempStr = HttpUtility.HtmlEncode(node.FirstChild.InnerText.ToString());

					for (int i = 0; i < strTerms.Count; i++)
					{
						if(strTerms[i].ToString()!= "")
							if (other.Text.Contains(strTerms[i].ToString()))
								color = "green"; 
							else
								color = "red";  

						tempStr = tempStr.Replace(strTerms[i].ToString(),"<font color = "+color +" ><b>"+strTerms[i].ToString()+"</b></font>");
					}

					//'Here to find compound terms.......	
					for (int j = 0; j < comTerms.Count; j++)
					{
						if(comTerms[j].ToString()!= "")
							if (other.Text.Contains(comTerms[j].ToString()))
								color = "green"; 
							else
								color = "red";  

						tempStr = tempStr.Replace(comTerms[j].ToString(),"<font color = "+color +" ><b>"+comTerms[j]+"</b></font>");
					}
					miscel.Text = tempStr;
				}
			}
		}

		/// <summary>
		/// Public, as is GetShortQueryTermsFromXml; all the other term helpers are private. Each
		/// helper reloads the file and returns a new list, so callers may change the result freely.
		/// </summary>
		public ArrayList GetShortMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			// ToString on a null session value throws NullReferenceException, unlike the
			// Convert.ToInt64 used by most other helpers.
			string serviceId = Session["CurrentServiceID"].ToString();

			ArrayList strTerms = new ArrayList();

			// Returns the service-side words that matched query terms, one entry per MatchTerm
			// element, duplicates included.
			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ShortServiceDescription/SingleTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					// InnerText joins all the text inside MatchTerm, so a MatchTerm with child
					// elements yields their text run together.
					strTerms.Add (node.InnerText.ToString());
				}
			}  
			return strTerms;
		}

		public ArrayList GetShortQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			string serviceId = Session["CurrentServiceID"].ToString();

			ArrayList strTerms = new ArrayList();

			// Returns the QueryTerm attribute values, the use-case words, for the same field.
			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ShortServiceDescription/SingleTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					// The [@QueryTerm] predicate selects only QueryTerm elements that carry the
					// attribute, so Attributes["QueryTerm"] is not null here.
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}  
			return strTerms;
		}

		/// <summary>
		/// Compound helpers read CompoundTerm instead of SingleTerm and otherwise follow the same
		/// element layout. This holds for every Com helper in the class.
		/// </summary>
		private ArrayList GetShortComMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ShortServiceDescription/CompoundTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}  
			return strTerms;
		}

		private ArrayList GetShortComQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			// Uses the raw session string, like GetShortQueryTermsFromXml. The precis row's two
			// query-term lists are therefore selected by text, while GetShortComMatchTermsFromXml
			// selects its match terms by number.
			string serviceId = Session["CurrentServiceID"].ToString();

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ShortServiceDescription/CompoundTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}  
			return strTerms;
		}

		/// <summary>
		/// The goal helpers read ServiceGoal. GetUseCaseName uses the QueryTerm lists and
		/// GetServiceGoal uses the MatchTerm lists.
		/// </summary>
		private ArrayList GetGoalMatchTermsFromXml(int qid)
		{
            xmlDoc = GetXmlDoc(qid);

            Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

            ArrayList strTerms = new ArrayList();

            // For example, <QueryTerm QueryTerm="bill"><MatchTerm>invoice</MatchTerm></QueryTerm>
            // under SingleTerm gives "invoice" here and "bill" from GetGoalQueryTermsFromXml.
            XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceGoal/SingleTerm/QueryTerm/MatchTerm");

            foreach (XmlNode node in nodelist)
            {
                if (node != null)
                {
                    strTerms.Add (node.InnerText.ToString());
                }
            }
			return strTerms;
		}

		private ArrayList GetGoalQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

            Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

            ArrayList strTerms = new ArrayList();

            XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceGoal/SingleTerm/QueryTerm[@QueryTerm]");

            foreach (XmlNode node in nodelist)
            {
                if (node != null)
                {
                    strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
                }
            }
			return strTerms;
		}

		private ArrayList GetGoalComMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceGoal/CompoundTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetGoalComQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceGoal/CompoundTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}

		/// <summary>
		/// Selects under every Consumer element, so the terms of all consumers come back in one
		/// list in document order.
		/// </summary>
		private ArrayList GetConsumerMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceConsumers/Consumer/SingleTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetConsumerQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceConsumers/Consumer/SingleTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetConsumerComMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceConsumers/Consumer/CompoundTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetConsumerComQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceConsumers/Consumer/CompoundTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}
	
		/// <summary>
		/// The rationale helpers give GetProblemStatement its query terms and GetRational its match
		/// terms.
		/// </summary>
		private ArrayList GetRationalMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceRationale/SingleTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetRationalQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceRationale/SingleTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetRationalComMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceRationale/CompoundTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetRationalComQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/ServiceRationale/CompoundTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}
		
		/// <summary>
		/// Both the Business and Technical match-term lists are queried, and IsBAssump picks the
		/// one returned.
		/// </summary>
		private ArrayList GetAssumpMatchTermsFromXml(int qid, bool IsBAssump)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Assumptions/Business/SingleTerm/QueryTerm/MatchTerm");
			XmlNodeList TAssumNodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Assumptions/Technical/SingleTerm/QueryTerm/MatchTerm");

			// A section without MatchTerm elements gives an empty list, and the caller then shows
			// that text encoded but uncoloured.
			if(IsBAssump)
			{
				foreach (XmlNode node in nodelist)
				{
					if(node != null)
					{
						strTerms.Add (node.InnerText.ToString());
					}
				}
			}
			else if(!IsBAssump)
			{
				foreach (XmlNode node in TAssumNodelist)
				{
					if(node != null)
					{
						strTerms.Add (node.InnerText.ToString());
					}
				}
			}

			return strTerms;
		}

		/// <summary>
		/// Query terms come from the Business section only; there is no query-term helper for
		/// Technical. GetUseCaseAssumption therefore highlights only the use-case words that the
		/// matcher linked to business assumptions.
		/// </summary>
		private ArrayList GetAssumpQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Assumptions/Business/SingleTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}

		/// <summary>
		/// Compound counterpart of GetAssumpMatchTermsFromXml, with the same flag choosing Business
		/// or Technical.
		/// </summary>
		private ArrayList GetAssumpComMatchTermsFromXml(int qid, bool IsBAssump)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Assumptions/Business/CompoundTerm/QueryTerm/MatchTerm");
			XmlNodeList TAssumNodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Assumptions/Technical/CompoundTerm/QueryTerm/MatchTerm");

			if(IsBAssump)
			{
				foreach (XmlNode node in nodelist)
				{
					if(node != null)
					{
						strTerms.Add (node.InnerText.ToString());
					}
				}
			}
			else if(!IsBAssump)
			{
				foreach (XmlNode node in TAssumNodelist)
				{
					if(node != null)
					{
						strTerms.Add (node.InnerText.ToString());
					}
				}
			}
			return strTerms;
		}

		/// <summary>
		/// Business only, like GetAssumpQueryTermsFromXml.
		/// </summary>
		private ArrayList GetAssumpComQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Assumptions/Business/CompoundTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}

		/// <summary>
		/// The precondition helpers give GetUseCasePreCondition its query terms and
		/// GetServicePreCondition its match terms.
		/// </summary>
		private ArrayList GetPreConMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/PreConditions/SingleTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetPreConQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/PreConditions/SingleTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetPreConComMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/PreConditions/CompoundTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetPreConComQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/PreConditions/CompoundTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}

		/// <summary>
		/// The postcondition helpers give GetUseCaseSuccEnd its query terms and
		/// GetServicePostCondition its match terms.
		/// </summary>
		private ArrayList GetPostConMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/PostConditions/SingleTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetPostConQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/PostConditions/SingleTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetPostConComMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/PostConditions/CompoundTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetPostConComQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/PostConditions/CompoundTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}

		/// <summary>
		/// The Miscellanous helpers give GetUseCaseOther its query terms and GetMiscellanous its
		/// match terms.
		/// </summary>
		private ArrayList GetMiscelMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Miscellanous/SingleTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetMiscelQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Miscellanous/SingleTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetMiscelComMatchTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Miscellanous/CompoundTerm/QueryTerm/MatchTerm");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.InnerText.ToString());
				}
			}
			return strTerms;
		}

		private ArrayList GetMiscelComQueryTermsFromXml(int qid)
		{
			xmlDoc = GetXmlDoc(qid);

			Int64 serviceId = Convert.ToInt64(Session["CurrentServiceID"]);

			ArrayList strTerms = new ArrayList();

			XmlNodeList nodelist = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceId + "]/Facet/FacetSpecificationData/Description/Miscellanous/CompoundTerm/QueryTerm[@QueryTerm]");

			foreach (XmlNode node in nodelist)
			{
				if(node != null)
				{
					strTerms.Add (node.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return strTerms;
		}
	}

}

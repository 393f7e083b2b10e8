/*
 * Loads one use case's normal course (trigger, preconditions, successful and unsuccessful end)
 * into four text boxes and writes them back through DBUpdate. The use case ID comes from session
 * state, where GetUseCaseID copies SelectedUCID into UCID. On the first request the boxes are
 * filled and a startup script is registered that attaches glossary-term autocompletion to each box
 * and to a text field inside the action grid. Saving happens in two ways: the Save2 image button
 * opens a success or failure popup, and any TextChanged event saves silently. Users in certain
 * read-only roles get the four boxes disabled on every request.
 */
using System;
using System.Data;
using DBSelect_;
using DBUpdate_;
using ClassComponents;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TelveVex 
{
	public class EditNormalCourse : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.TextBox TriggerEvent;
		protected System.Web.UI.WebControls.TextBox Preconditions;
		protected ActionDataGrid1 ActionDataGrid1;
		protected System.Web.UI.WebControls.TextBox Successful;
		protected System.Web.UI.WebControls.TextBox Unsuccessful;
		protected System.Web.UI.WebControls.ImageButton Save2;
		protected System.Web.UI.WebControls.Button Save;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// On postbacks the boxes keep their posted text, and the autocomplete script is
			// registered again only by AttributeTextChanged.
			if(!this.Page.IsPostBack)
			{
				int ucID = GetUseCaseID();
				GetUseCaseInfo(ucID);
				EnableAutoComplete();
			}

			// Runs on every request, so the restriction also holds after postbacks.
			CheckUsersRole();
			
		}
	
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Save2 click handler is attached
		/// before postback events are raised.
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
			this.Save2.Click += new System.Web.UI.ImageClickEventHandler(this.Save2_Click);
		}
		#endregion

		private System.Collections.ArrayList GetActorsForAutoCompl(int currentUCID)
		{
			DBSelect getActors = new DBSelect();
			
			DataSet actorsDS = getActors.GetAllActorsWithinUC(currentUCID);
			DataTable actorsTable = actorsDS.Tables[0];
			
			System.Collections.ArrayList mylist = new System.Collections.ArrayList();
			foreach (DataRow oRow in actorsTable.Rows)
			{
				mylist.Add(oRow["ActorName"].ToString());
			}
			return mylist;
		}

		private System.Collections.ArrayList GetGlossaryTermsForAutoCompl(int domainID, int systemID, int ucID)
		{
			DBSelect getTerms = new DBSelect();
			
			DataSet termsDS = getTerms.GetAllTermsWithinGlossaryDS(domainID, systemID, ucID);
			DataTable termsTable = termsDS.Tables[0];
		
			System.Collections.ArrayList mylist = new System.Collections.ArrayList();
			foreach (DataRow oRow in termsTable.Rows)
			{
				mylist.Add(oRow["TermValue"].ToString());
			}
			return mylist;		
		}

		private void EnableAutoComplete()
		{
			DBSelect dbs = new DBSelect();
			// If SystemName is missing from session, ToString throws here.
			int systemID = dbs.GetSystemID(Session["SystemName"].ToString());
			int currentUCID = GetUseCaseID();
			int domainID = GetDomainID();

			System.Collections.ArrayList actorsOfUC = GetActorsForAutoCompl(currentUCID);
			System.Collections.ArrayList glossaryTerms = GetGlossaryTermsForAutoCompl(domainID, systemID, currentUCID);
			
			String js = "";

			js += "<script language=javascript src=javascript/actb.js></script>\n";
			js += "<script language=javascript src=javascript/common.js></script>\n";
			
			js += "<script language=JavaScript id='AutoComplete'>\n";
			// Example: terms "order" and "item" give new Array('order ','item ',''); each term
			// keeps a trailing space inside its quotes.
			js += "var customarray=new Array(";

			for(int i=0; i< glossaryTerms.Count; i++)
			{
				js = js + "'" + EncodeJsString(glossaryTerms[i].ToString()) + " ',";
			}
			// The final empty string closes the list, so the comma after the last term still gives
			// valid JavaScript.
			js += "'');";
			js += Environment.NewLine;
			
			js += "var obj1 = actb(document.getElementById('TriggerEvent'),customarray);";
			js += Environment.NewLine;
			js += "var obj2 = actb(document.getElementById('Preconditions'),customarray);";
			js += Environment.NewLine;
			js += "var obj3 = actb(document.getElementById('Successful'),customarray);";
			js += Environment.NewLine;
			js += "var obj4 = actb(document.getElementById('Unsuccessful'),customarray);";
			js += Environment.NewLine;
			// The grid's inner text field is looked up by its form name, which joins the grid id
			// and the inner control id with a colon.
			js += "var obj5 = actb(document.forms[0]['ActionDataGrid1:Actxt'],customarray);";
				
			js += "\n</script>";
			//If startup script has not been registered then register it now
			if (! IsStartupScriptRegistered("AutoComplete"))
			{
				RegisterStartupScript("AutoComplete",js);
			}

		}

		internal static string EncodeJsString(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.AppendFormat("\\u{0:x4}", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		private void CheckUsersRole()
		{
			// A user in any one of these five roles gets the four text boxes disabled; the action
			// grid is not changed here.
			if(HttpContext.Current.User.IsInRole("Reqts only") || HttpContext.Current.User.IsInRole("Read (Guest)") ||
				HttpContext.Current.User.IsInRole("Read (TelveVex only)") || HttpContext.Current.User.IsInRole("Read & Write (Service Discovery only)") ||
				HttpContext.Current.User.IsInRole("Full Control (Service Discovery only)"))
			{
				TriggerEvent.Enabled = false;
				Preconditions.Enabled = false;
				Successful.Enabled = false;
				Unsuccessful.Enabled = false;
			}
		}

		private int GetUseCaseID()
		{
			// A present SelectedUCID overwrites UCID, so later calls and the null check in
			// Save2_Click see the newly selected use case.
			if(Session["SelectedUCID"] != null)
				Session["UCID"] = Session["SelectedUCID"];
			// A missing UCID gives 0.
			int ucid = System.Convert.ToInt32(Session["UCID"]);
			return ucid;
		}
		
		private int GetDomainID()
		{
			DBSelect getDomain = new DBSelect();
			String txtDomainName = "";
			
			// Without a DomainName in session, an empty name is passed to the lookup.
			if((Session["DomainName"] != null))
				txtDomainName = Session["DomainName"].ToString();
			int domainId = getDomain.GetDomainID(txtDomainName);

			return domainId;
		}
		
		private void GetUseCaseInfo(int currentUCID)
		{
			DBSelect getUseCase = new DBSelect();
			UseCase useCase = getUseCase.GetUseCase(currentUCID);
						
			TriggerEvent.Text = useCase.Trigger;
			Preconditions.Text = useCase.Preconditions;
			Successful.Text = useCase.SuccessEnd;
			Unsuccessful.Text = useCase.FailedEnd;
		}
		
		/// <summary>
		/// Builds a new UseCase from the four boxes and saves it.
		/// </summary>
		private bool UpdateUseCase(int currentUCID)
		{
			UseCase useCase = new UseCase();
			useCase.Trigger = TriggerEvent.Text;
			useCase.Preconditions = Preconditions.Text;
			useCase.SuccessEnd = Successful.Text;
			useCase.FailedEnd = Unsuccessful.Text;
			
			DBUpdate dbEditUseCase = new DBUpdate();
			String strError = dbEditUseCase.UpdateUseCaseNormalCourse(useCase, currentUCID);
			
			bool exists;
			// The update reports success as an empty error string; any other text, or null, counts
			// as failure.
			if(strError == "")
				exists = true;
			else
				exists = false;
			
			return exists;
		}
		
		private void Save2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The save runs only when the page validators pass.
			if(this.Page.IsValid)
			{
				try
				{
					// If no UCID is in session, nothing is saved and no popup opens.
					if(Session["UCID"] != null)
					{
						int currentUCID = GetUseCaseID();
						
						bool exists = UpdateUseCase(currentUCID);
	
						if(exists)
						{
							// The script is written ahead of the page markup, so the popup opens
							// as soon as the browser loads the response.
							Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('SuccessUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");
						}
						else
							Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('FailedUC.aspx','big','width=670,height=385,resizable=yes','true');</script>");

					}
				}
				catch(Exception exc)
				{
					// exc.ToString() keeps the stack trace for ErrorPage.aspx to show.
					Session["ErrorMsg"]=exc.ToString();
					Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
				}
			}
		}
		
		private void AttributeTextChanged()
		{
			if(Session["UCID"] != null)
			{
				int currentUCID = GetUseCaseID();
						
				bool exists = UpdateUseCase(currentUCID);
				// Startup scripts are not kept across postbacks, so the script is registered again
				// here; the registration check stops duplicates when several boxes changed.
				EnableAutoComplete();
			}
		}
		
		#region Events

		/// <summary>
		/// Each changed box raises its own event in the same postback, so several changed boxes
		/// save the full use case several times.
		/// </summary>
		protected void TriggerEvent_TextChanged(object sender, System.EventArgs e)
		{
			AttributeTextChanged();
		}

		protected void Preconditions_TextChanged(object sender, System.EventArgs e)
		{
			AttributeTextChanged();
		}
		
		protected void Successful_TextChanged(object sender, System.EventArgs e)
		{
			AttributeTextChanged();
		}

		protected void Unsuccessful_TextChanged(object sender, System.EventArgs e)
		{
			AttributeTextChanged();
		}
		
		#endregion
	}
}

/*
 * Drives the running site through Site as a signed-in admin and checks each step twice: in the
 * returned HTML and in the database rows read over ODBC. Every test builds its own domain and
 * system with random names, so reruns against the same database don't collide. The helpers chain:
 * NewSystem selects a fresh system, NewUseCase then fills the editor through its tabs with Tab and
 * Click, and Actions and Export read back what was saved. Every helper mutates the one Site it is
 * given, so Url and Html always describe the last page reached.
 */
using System;
using System.Configuration;
using System.Data.Odbc;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace TelveVex.Tests
{
	// Domains, systems and use cases (ViewSystems, ViewUseCases, TelvevexStartForm and its tabs).
	public class UseCaseTests
	{
		/// <summary>
		/// Convert.ToString turns DBNull and null into "", so a group_concat over no rows compares
		/// as an empty string and counts compare as text such as "2".
		/// </summary>
		internal static string Scalar(string sql, params object[] values) { return Convert.ToString(Site.Scalar(sql, values)); }

		/// <summary>
		/// The "N" format gives 32 hex digits without hyphens; the first 8 are kept, so
		/// Unique("dom") gives "dom" plus 8 hex digits.
		/// </summary>
		internal static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 8); }

		/// <summary>
		/// An image button posts name.x and name.y instead of a value; Site.Post leaves out image
		/// inputs, so this button is the only one the server sees pressed.
		/// </summary>
		internal static Site Click(Site s, string button) { return s.Post(button + ".x", "1", button + ".y", "1"); }

		// The postback target of the first link with this text after the given text.
		static string Link(Site s, string after, string text)
		{
			// Lazily skips from the first occurrence of after to the nearest postback link whose
			// text starts with text, and captures the event target between the encoded quotes;
			// Singleline lets it span lines, and no match yields "".
			return Regex.Match(s.Html, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + text, RegexOptions.Singleline).Groups[1].Value;
		}

		// Signs in from the home screen and adds a domain and a system; the system ends up selected. RequirementTests uses these too.
		internal static Site NewSystem(string dom, string sys)
		{
			Site s = new Site().SignIn("admin", "admin").Post("LoginView1$UseCaseButton", "Systems and use cases");
			// The name goes in with a plain post first; the button press is a second post of the
			// inputs on the page that comes back.
			Click(s.Post("NewDomain", dom), "btnNewDomain");
			Click(s.Post("NewSystem", sys), "btnNewSystem");
			// Posting DropDownSystem as the event target imitates an autopostback, with both lists
			// set so the new system becomes the selected one.
			return s.Post("__EVENTTARGET", "DropDownSystem", "DropDownDomain", dom, "DropDownSystem", sys);
		}

		internal static Site Tab(Site s, int tab)
		{
			// The tab control name takes one digit, so tab 2 posts
			// "TabStrip1$__theTabStrip$ctl02$Tab"; the tab's form lives in Content.aspx, which is
			// fetched afterwards.
			return s.Get("TelvevexStartForm.aspx").Post("TabStrip1$__theTabStrip$ctl0" + tab + "$Tab", "x").Get("Content.aspx");
		}

		// Adds a use case through the Management, Basics and Normal Course tabs; stays on Normal Course.
		internal static Site NewUseCase(string name, params string[] actions)
		{
			Site s = NewSystem(Unique("dom"), Unique("sys"));
			// AddUC opens an empty use case whose first form, Management, is then loaded from
			// Content.aspx.
			Click(Click(s, "UCSpec"), "UseCaseDataGrid1$AddUC").Get("Content.aspx");
			Click(s.Post("Author", "Ann", "Source", "Interviews"), "Save2");
			Click(Tab(s, 1).Post("UCName", name, "TBoxActors", "Customer", "Precis", "Takes money out"), "Save2");
			Tab(s, 2);
			foreach (string a in actions)
				s.Post("__EVENTTARGET", "ActionDataGrid1$DropDownList1", "ActionDataGrid1$DropDownList1", "end", "ActionDataGrid1$Actxt", a);
			return s;
		}

		// Presses Export of the use case editor and reads the file it writes.
		static string Export(Site s, string ucid)
		{
			// Export sits on the start form, not in Content.aspx; the file path comes from the
			// tests' own config, so tests and site must share that directory.
			Click(s.Get("TelvevexStartForm.aspx"), "Export");
			return File.ReadAllText(Path.Combine(ConfigurationManager.AppSettings["XmlFilePath"], "UseCase", "UseCase_" + ucid + ".xml"));
		}

		/// <summary>
		/// Joins the action texts in ActionID order with "|", e.g. "Insert card|Enter PIN".
		/// </summary>
		static string Actions(string ucid) { return Scalar("select group_concat(NatLang order by ActionID separator '|') from action where UCID = ?", ucid); }

		[Fact]
		public void AddsAndDeletesADomainAndASystemWithTheirLinks()
		{
			string dom = Unique("dom"), sys = Unique("sys");
			Site s = NewSystem(dom, sys);
			Assert.Contains("add new System Requirement", s.Html);
			string domId = Scalar("select DomID from domain where DomName = ?", dom), sysId = Scalar("select SysID from system where SysName = ?", sys);
			Assert.Equal(domId, Scalar("select DomID from system where SysID = ?", sysId));
			// Creating the domain and the system each adds one glossary row.
			Assert.Equal("2", Scalar("select count(*) from glossary where DomID = ? or SysID = ?", domId, sysId));
			Assert.NotEqual("0", Scalar("select count(*) from userinsystem where SysName = ?", sys));
			Assert.Contains("LocalGlossary.aspx", Click(s, "Glossary").Html);
			string dom2 = Unique("dom");
			// The same system name is accepted again under a second domain.
			Assert.Contains(">" + sys + "<", NewSystem(dom2, sys).Html);
			Assert.Equal("1", Scalar("select count(*) from glossary g join system y using (SysID) join domain d on d.DomID = y.DomID where d.DomName = ?", dom2));
			// Both lists are set so that only the system in the first domain is deleted.
			s.Post("__EVENTTARGET", "DelSystem", "DropDownDomain", dom, "DropDownSystem", sys);
			Assert.Equal("0", Scalar("select count(*) from system where SysID = ?", sysId));
			Assert.Equal("0", Scalar("select count(*) from userinsystem where SysID = ?", sysId));
			// the system of the same name in the other domain stays, with its links
			Assert.Equal("1", Scalar("select count(*) from system where SysName = ?", sys));
			Assert.NotEqual("0", Scalar("select count(*) from userinsystem where SysName = ?", sys));
			s.Post("__EVENTTARGET", "DelDomain", "DropDownDomain", dom);
			Assert.Equal("0", Scalar("select count(*) from domain where DomName = ?", dom));
			Assert.Equal("0", Scalar("select count(*) from userindomain where DomName = ?", dom));
			Assert.DoesNotContain(">" + dom + "<", s.Html);
		}

		[Fact]
		public void RefusesADomainNameThatExists()
		{
			string dom = Unique("Dom");
			Site s = NewSystem(dom, Unique("sys"));
			// Unique("Dom") has a capital D, so the lowercase name differs only in case and must
			// still be refused.
			Click(s.Post("NewDomain", dom.ToLower()), "btnNewDomain");
			Assert.Contains("Domain already exist!", s.Html);
			Assert.Equal("1", Scalar("select count(*) from domain where DomName = ?", dom));
		}

		[Fact]
		public void AddsAUseCaseThroughItsThreeTabsWithTwoActions()
		{
			string name = Unique("Withdraw ");
			Site s = NewUseCase(name, "Insert card", "Enter PIN");
			// Content.aspx redirects to the current tab's page, and Send follows redirects, so Url
			// ends on that page.
			Assert.EndsWith("/AddNormalCourse.aspx", s.Url.AbsolutePath);
			Assert.Contains("Enter PIN", s.Html);
			string ucid = Scalar("select UCID from usecase where UseCaseName = ?", name);
			Assert.Equal("Ann|Interviews|Takes money out", Scalar("select concat(Author, '|', Source, '|', Precis) from usecase where UCID = ?", ucid));
			Assert.Equal("Insert card|Enter PIN", Actions(ucid));
			Assert.Equal("Customer", Scalar("select ActorName from actor join usecaseconsistsofactors u using (ActorID) where u.UCID = ?", ucid));
			Assert.NotEqual("0", Scalar("select count(*) from userinusecase where UCID = ?", ucid));
			// (?s) lets .* cross the lines between the name and the actions.
			Assert.Matches("(?s)<UseCaseName>" + name + "</UseCaseName>.*Enter PIN", Export(s, ucid));
			Assert.Contains(name, s.Get("ViewUseCases.aspx").Html);
		}

		[Fact]
		public void MovesEditsAndDeletesActions()
		{
			string name = Unique("Deposit ");
			Site s = NewUseCase(name, "Insert card", "Enter PIN");
			string ucid = Scalar("select UCID from usecase where UseCaseName = ?", name), grid = "ActionDataGrid1$PrettyDataGrid1";
			// Event argument "1" selects row 1, the second action, which up then moves above the
			// first.
			Click(s.Post("__EVENTTARGET", grid, "__EVENTARGUMENT", "1"), "ActionDataGrid1$up");
			Assert.Equal("Enter PIN|Insert card", Actions(ucid));
			s.Post("__EVENTTARGET", Link(s, "Enter PIN", "edit"));
			// The edit row's text box is named after the grid's first row control, ctl01.
			s.Post("__EVENTTARGET", Link(s, "txtUpdate", "update"), grid + "$ctl01$txtUpdate", "Enter the PIN");
			Assert.Equal("Enter the PIN|Insert card", Actions(ucid));
			s.Post("__EVENTTARGET", Link(s, "Insert card", "delete"));
			Assert.Equal("Enter the PIN", Actions(ucid));
			Assert.Contains("has been deleted", s.Html);
		}

		[Fact]
		public void EditsExportsAndDeletesAUseCase()
		{
			string name = Unique("Transfer ");
			Site s = NewUseCase(name, "Choose account");
			string ucid = Scalar("select UCID from usecase where UseCaseName = ?", name), id = Scalar("select UseCaseID from usecase where UCID = ?", ucid);
			Click(s.Get("TelvevexStartForm.aspx"), "UseCaseView");
			// Captures the row index from the postback argument of the row whose third cell starts
			// with the name, skipping two cells.
			string row = Regex.Match(s.Html, "PrettyDataGrid1&#39;,&#39;(\\d+)&#39;\\)\"[^>]*>\\s*(<td>[^<]*</td>){2}<td>" + name).Groups[1].Value;
			s.Post("__EVENTTARGET", "UseCaseDataGrid1$PrettyDataGrid1", "__EVENTARGUMENT", row).Get("Content.aspx");
			Assert.EndsWith("/EditManagement.aspx", s.Url.AbsolutePath);
			// The page shows the creation date as zero-padded month/day/year.
			Assert.Contains("Date: <span id=\"Date\">" + Scalar("select date_format(DateCreated, '%m/%d/%Y') from usecase where UCID = ?", ucid) + "</span>", s.Html);
			Click(s.Post("Author", "Bob"), "Save2");
			// Saving the edit keeps the same UseCaseID.
			Assert.Equal("Bob|" + id, Scalar("select concat(Author, '|', UseCaseID) from usecase where UCID = ?", ucid));
			string xml = Export(s, ucid);
			Assert.Contains("<UseCaseName>" + name + "</UseCaseName>", xml);
			Assert.Contains("Choose account", xml);
			Click(s.Get("TelvevexStartForm.aspx"), "UseCaseView");
			s.Post("__EVENTTARGET", Link(s, name, "delete"));
			Assert.DoesNotContain(name, s.Html);
			Assert.Equal("0", Scalar("select count(*) from usecase where UCID = ?", ucid));
		}

		[Fact]
		public void ImportsAUseCaseFromTheFilledWordXmlTemplate()
		{
			string name = Unique("Imported ");
			// the template's values in order (Name, Use Case ID, Author, ..., Normal Course, the two requirement lists), most left empty
			string[] values = { name, "", "Ann", "", "", "Clerk, Customer", "", "", "", "", "Card inserted", "", "", "", "",
				"[1] Customer inserts card[FR] The system shall read cards[2] System asks for the PIN", "[FR] The system shall log", "[PR] Answer within a second[XR] Look nice" };
			Site s = Click(NewSystem(Unique("dom"), Unique("sys")), "UCSpec");
			string template = Regex.Match(s.Html, "<a href=\"([^\"]*)\"><span id=\"UseCaseDataGrid1_downloaductemp\">download UC template").Groups[1].Value;
			Assert.Contains("UploadFile.aspx", Click(s, "UseCaseDataGrid1$ImportUC").Html);
			int k = 0;
			// Each empty w:t run is filled with the next value in order; a template with more than
			// 18 empty runs would run past the array and throw.
			string doc = Regex.Replace(s.Get(template).Html, "<w:t></w:t>", m => "<w:t>" + values[k++] + "</w:t>");
			s.Get("UploadFile.aspx");
			var form = new MultipartFormDataContent();
			// Site.Post only sends url-encoded forms, so the hidden fields are copied by hand into
			// a multipart form that can carry the file.
			foreach (Match m in Regex.Matches(s.Html, "type=\"hidden\" name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\""))
				form.Add(new StringContent(System.Net.WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
			form.Add(new StringContent("Upload"), "UploadButton");
			form.Add(new StringContent(doc), "FileUpload", "usecase.xml");
			// Reflection reuses Site's private client, so its cookies and the sign-in session go
			// with the upload.
			var http = (HttpClient)typeof(Site).GetField("http", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);
			// A successful upload answers with a script that touches opener.location.
			Assert.Contains("opener.location", http.PostAsync(s.Url, form).Result.Content.ReadAsStringAsync().Result);
			Assert.Contains(name, s.Get("ViewUseCases.aspx").Html);
			string ucid = Scalar("select UCID from usecase where UseCaseName = ?", name);
			// Trigger is backquoted because it is an SQL keyword; the empty Precis leaves a
			// trailing "|".
			Assert.Equal("Ann|Card inserted|", Scalar("select concat(Author, '|', `Trigger`, '|', Precis) from usecase where UCID = ?", ucid));
			// The [1] and [2] markers in Normal Course become the two actions, while the [FR]
			// between them is kept as a requirement, not an action.
			Assert.Equal("Customer inserts card|System asks for the PIN", Actions(ucid));
			Assert.Equal("2", Scalar("select count(*) from usecaseconsistsofactors where UCID = ?", ucid));
			// Only the [FR] and [PR] requirements are stored for the use case, so the [XR] entry
			// is left out.
			Assert.Equal("Answer within a second|The system shall log", Scalar("select group_concat(Description order by Description separator '|') from requirements r join reqwithinuc u using (RequirementID) where u.UCID = ?", ucid));
			// The [FR] after [1] is linked to the first action.
			Assert.Equal("1", Scalar("select count(*) from reqwithinaction where UCID = ? and ActionID = 1", ucid));
		}
	}
}

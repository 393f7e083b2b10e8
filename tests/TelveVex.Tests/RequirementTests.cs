/*
 * Tests of the requirement pages, each making its own domain and system with Unique names and
 * working through them with Site posts. Results are checked with SQL that concatenates columns
 * into one string, so one assert covers several fields. AddReq fills and submits the requirement
 * popup from any grid's add button. UseCase builds a use case with one action and leaves the site
 * on its Basics tab. Target pulls the first postback target with a given prefix out of the page,
 * which is how rows are deleted. Files a test writes are deleted in its finally block.
 */
using System;
using System.Configuration;
using System.Data.Odbc;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static TelveVex.Tests.UseCaseTests;

namespace TelveVex.Tests
{
	// Requirements (Volere), fit criteria, the requirement explorer, the glossary, i* models and help pages.
	public class RequirementTests
	{
		// The first postback target (a link in a grid) that starts with the prefix.
		static string Target(Site s, string prefix) { return Regex.Match(s.Html, "__doPostBack\\(&#39;(" + Regex.Escape(prefix) + "[^&]*)&#39;").Groups[1].Value; }

		// Opens the requirement popup from the grid's add button and submits it.
		static Site AddReq(Site s, string addButton, string type, string forWhat, string description)
		{
			// The add button's response must point to the popup before it is fetched. Every
			// requirement is added with stability low, satisfaction 2 and dissatisfaction "5 -
			// very concerned".
			Assert.Contains("AddReqVolere.aspx", Click(s, addButton).Html);
			return s.Get("AddReqVolere.aspx").Post("ReqType", type, "AddReqFor", forWhat, "Stability", "low", "CustSatisfaction", "2",
				"CustDissatisfaction", "5 - very concerned", "Description", description, "Submit", "Submit");
		}

		// Adds a use case with one action to a new system and opens it again for editing (Basics tab).
		static Site UseCase(Site s, string name)
		{
			// Opens the use case list of the system, adds a use case and loads its content page.
			Click(Click(s, "UCSpec"), "UseCaseDataGrid1$AddUC").Get("Content.aspx");
			// Saving the author first lets the Basics tab be edited next.
			Click(s.Post("Author", "Ann"), "Save2");
			Click(Tab(s, 1).Post("UCName", name, "TBoxActors", "Customer", "Precis", "Books a seat"), "Save2");
			// Choosing "end" in the action drop-down posts back and adds the action "Choose a
			// seat".
			Tab(s, 2).Post("__EVENTTARGET", "ActionDataGrid1$DropDownList1", "ActionDataGrid1$DropDownList1", "end", "ActionDataGrid1$Actxt", "Choose a seat");
			// Back on the start form, row 0 of the use case grid reopens the use case for editing.
			Click(s.Get("TelvevexStartForm.aspx"), "UseCaseView").Post("__EVENTTARGET", "UseCaseDataGrid1$PrettyDataGrid1", "__EVENTARGUMENT", "0");
			return Tab(s, 1);
		}

		[Fact]
		public void SystemRequirementIsAddedEditedAndDeleted()
		{
			string sys = Unique("sys"), text = Unique("Fast ");
			Site s = NewSystem(Unique("dom"), sys);
			Assert.Contains("SuccessReq.aspx", AddReq(s, "SystemReqDataGrid1$AddReq", "Performance", "Whole System", text).Html);
			// The system is found by its unique name, and the requirement by its description
			// within that system.
			string id = Scalar("select RequirementID from requirements where Description = ? and SystemReq = (select SysID from system where SysName = ?)", text, sys);
			// "PR1|low|2|5": type PR with TypeID 1, then stability and the two scores. The
			// dissatisfaction "5 - very concerned" is stored as 5.
			Assert.Equal("PR1|low|2|5", Scalar("select concat(RType, TypeID, '|', Stability, '|', Satisfaction, '|', Dissatisfaction) from requirements where RequirementID = ?", id));
			// the decomposition scores requirements by the time they were created
			Assert.Equal(Convert.ToDateTime(Site.Scalar("select DateCreated from requirements where RequirementID = ?", id)), new DBSelect_.DBSelect().GetRequirement(Convert.ToInt32(id)).DateCreated);
			// Row 0 of the system's requirement grid opens the edit popup.
			s.Get("ViewSystems.aspx").Post("__EVENTTARGET", "SystemReqDataGrid1$PrettyDataGrid1", "__EVENTARGUMENT", "0");
			Assert.Contains("EditReqVolere.aspx", s.Html);
			s.Get("EditReqVolere.aspx").Post("ReqType", "Usability", "AddReqFor", "Whole System", "Stability", "high", "CustSatisfaction", "3",
				"CustDissatisfaction", "4", "Description", text + " edited", "Submit", "Submit");
			Assert.EndsWith("/SuccessReq.aspx", s.Url.AbsolutePath);
			// After the edit the type becomes UR and TypeID stays 1.
			Assert.Equal("UR1|" + text + " edited|high", Scalar("select concat(RType, TypeID, '|', Description, '|', Stability) from requirements where RequirementID = ?", id));
			// Target takes the first link in the grid's rows, which deletes the requirement.
			s.Get("ViewSystems.aspx").Post("__EVENTTARGET", Target(s, "SystemReqDataGrid1$PrettyDataGrid1$"));
			Assert.Equal("0", Scalar("select count(*) from requirements where RequirementID = ?", id));
		}

		[Fact]
		public void RequirementWithoutDescriptionIsNotSaved()
		{
			string sys = Unique("sys");
			// An empty description has to be refused.
			Site s = AddReq(NewSystem(Unique("dom"), sys), "SystemReqDataGrid1$AddReq", "Performance", "Whole System", "");
			Assert.Contains("Please enter a description", s.Html);
			Assert.DoesNotContain("SuccessReq.aspx", s.Html);
			Assert.Equal("0", Scalar("select count(*) from requirements where SystemReq = (select SysID from system where SysName = ?)", sys));
		}

		[Fact]
		public void UseCaseAndActionRequirementsAreAddedEditedAndDeleted()
		{
			string uc = Unique("Book "), fr = Unique("Seat "), nf = Unique("Quick "), ar = Unique("Window ");
			Site s = UseCase(NewSystem(Unique("dom"), Unique("sys")), uc);
			// The Basics URL is kept so the later steps can return to it after each popup.
			string ucid = Scalar("select UCID from usecase where UseCaseName = ?", uc), basics = s.Url.ToString();
			Assert.EndsWith("/EditBasics.aspx", s.Url.AbsolutePath);
			Assert.Contains("SuccessReq.aspx", AddReq(s, "Reqdatagrid21$AddReq", "Functional", "Whole Use Case", fr).Html);
			Assert.Contains("SuccessReq.aspx", AddReq(s.Get(basics), "NFReqDataGrid1$AddReq", "Performance", "Whole Use Case", nf).Html);
			// Both requirements are linked to the use case, FR1 from the functional grid and PR1
			// from the non-functional one, ordered by type.
			Assert.Equal("FR1,PR1", Scalar("select group_concat(concat(RType, TypeID) order by RType) from requirements r join reqwithinuc u on u.RequirementID = r.RequirementID where u.UCID = ?", ucid));
			// Row 0 of the functional grid opens its edit popup.
			s.Get(basics).Post("__EVENTTARGET", "Reqdatagrid21$PrettyDataGrid1", "__EVENTARGUMENT", "0");
			s.Get("EditReqVolere.aspx").Post("ReqType", "Functional", "AddReqFor", "Whole Use Case", "Stability", "low", "CustSatisfaction", "2",
				"CustDissatisfaction", "4", "Description", fr + " edited", "Submit", "Submit");
			Assert.Equal("1", Scalar("select count(*) from requirements where Description = ?", fr + " edited"));
			// Deleting through the grid's first row link removes the edited requirement.
			s.Get(basics).Post("__EVENTTARGET", Target(s, "Reqdatagrid21$PrettyDataGrid1$"));
			Assert.Equal("0", Scalar("select count(*) from requirements where Description = ?", fr + " edited"));
			// On the actions tab, row 0 opens the action "Choose a seat".
			Tab(s, 2).Post("__EVENTTARGET", "ActionDataGrid1$PrettyDataGrid1", "__EVENTARGUMENT", "0");
			string course = s.Url.ToString();
			Assert.Contains("SuccessReq.aspx", AddReq(s, "ActionDataGrid1$AReq", "Functional", "Normal Course Action", ar).Html);
			// The action requirement is linked through reqwithinaction to this use case and the
			// action text made by UseCase.
			Assert.Equal(ucid + "|Choose a seat", Scalar("select concat(a.UCID, '|', a.NatLang) from requirements r join reqwithinaction a on a.RequirementID = r.RequirementID where Description = ?", ar));
			Assert.Contains(ar, s.Get(course).Html);
			// The action's requirement grid is PrettyDataGrid2. Its first row link deletes the
			// requirement.
			s.Post("__EVENTTARGET", Target(s, "ActionDataGrid1$PrettyDataGrid2$"));
			Assert.Equal("0", Scalar("select count(*) from requirements where Description = ?", ar));
		}

		[Fact]
		public void FitCriterionIsAddedEditedAndDeleted()
		{
			string text = Unique("Answer ");
			Site s = NewSystem(Unique("dom"), Unique("sys"));
			// Posting the AddFC image button instead of Submit saves the requirement and moves on
			// to the fit-criterion page.
			Click(s, "SystemReqDataGrid1$AddReq").Get("AddReqVolere.aspx").Post("ReqType", "Performance", "AddReqFor", "Whole System", "Stability", "low",
				"CustSatisfaction", "2", "CustDissatisfaction", "4", "Description", text, "AddFC.x", "1", "AddFC.y", "1");
			Assert.EndsWith("/EditMFC.aspx", s.Url.AbsolutePath);
			string id = Scalar("select RequirementID from requirements where Description = ?", text);
			// Picks the performance characteristic and the MeanTimeToComplete measure, each
			// through a postback, then adds 3 seconds with a template.
			Action add = () =>
			{
				s.Post("__EVENTTARGET", "CharLBox", "CharLBox", "performance").Post("__EVENTTARGET", "DDropDown", "CharLBox", "performance", "DDropDown", "MeanTimeToComplete");
				Assert.Contains("Response time", s.Html);
				Click(s.Post("CharLBox", "performance", "DDropDown", "MeanTimeToComplete", "UDropDown", "seconds", "MaxVTxt", "3", "DesTxt", "within [maxvalue][unit]"), "AddNew");
			};
			add();
			// The template "within [maxvalue][unit]" is stored as "within 3 seconds", with
			// MaxValue 3 and Unit seconds filled in.
			Assert.Equal("3|seconds|within 3 seconds", Scalar("select concat(`MaxValue`, '|', Unit, '|', Criteria) from mfitcriteria where RequirementID = ?", id));
			// Row 0 of the criteria grid opens the criterion for editing.
			s.Post("__EVENTTARGET", "PrettyDataGrid1", "__EVENTARGUMENT", "0", "CharLBox", "performance");
			Click(s.Post("CharLBox", "performance", "DDropDown", "MeanTimeToComplete", "UDropDown", "minutes", "PDropDown", "", "MaxVTxt", "7", "DesTxt", "within [maxvalue][unit]"), "EditCriteria");
			// After the edit the criterion reads "within 7 minutes".
			Assert.Equal("7|within 7 minutes", Scalar("select concat(`MaxValue`, '|', Criteria) from mfitcriteria where RequirementID = ?", id));
			// Row 1's delete button removes the criterion.
			s.Post("__EVENTTARGET", "PrettyDataGrid1$ctl01$btnDelete");
			Assert.Equal("0", Scalar("select count(*) from mfitcriteria where RequirementID = ?", id));
			// a requirement deleted with its fit criterion leaves none behind for the next one taking its ID
			add();
			Assert.Equal("1", Scalar("select count(*) from mfitcriteria where RequirementID = ?", id));
			s.Get("ViewSystems.aspx").Post("__EVENTTARGET", Target(s, "SystemReqDataGrid1$PrettyDataGrid1$"));
			// Deleting the requirement also removes its fit criterion.
			Assert.Equal("0", Scalar("select count(*) from mfitcriteria where RequirementID = ?", id));
		}

		[Fact]
		public void ExplorerLinksIntoTheUseCaseAndDuplicatesIntoTheSystem()
		{
			string sys = Unique("sys"), uc = Unique("Pay "), text = Unique("Secure ");
			Site s = NewSystem(Unique("dom"), sys);
			AddReq(s, "SystemReqDataGrid1$AddReq", "Security", "Whole System", text);
			s.Get("ViewSystems.aspx");
			UseCase(s, uc);
			string ucid = Scalar("select UCID from usecase where UseCaseName = ?", uc), sysid = Scalar("select SysID from system where SysName = ?", sys);
			// The use case's browse button opens the requirement explorer.
			Assert.Contains("ReqExplorer.aspx", Click(s, "Reqdatagrid21$BrowseButton").Html);
			// Row 1's link button links the system requirement into the use case without copying
			// it.
			Click(s.Get("ReqExplorer.aspx"), "PrettyDataGrid1$ctl01$ImageButtonLink");
			Assert.EndsWith("/SuccessReq.aspx", s.Url.AbsolutePath);
			Assert.Equal(text, Scalar("select Description from requirements r join reqwithinuc u on u.RequirementID = r.RequirementID where u.UCID = ?", ucid));
			// opens the explorer from the system's browse button and chooses the use case
			Action explore = () =>
			{
				Click(s.Get("ViewSystems.aspx"), "SystemReqDataGrid1$BrowseButton");
				// Picking the use case posts back, with the action list still at its placeholder.
				s.Get("ReqExplorer.aspx").Post("__EVENTTARGET", "UseCaseList", "UseCaseList", ucid, "ActionsList", "[No Use Case selected...]");
			};
			explore();
			// Everything from PrettyDataGrid2 on must list the use case's linked requirement.
			Assert.Contains(text, Regex.Match(s.Html, "PrettyDataGrid2.*", RegexOptions.Singleline).Value);
			// Duplicating from the grid row makes a new system requirement with the same
			// description.
			Click(s.Post("UseCaseList", ucid, "ActionsList", "[Select an Action]"), "PrettyDataGrid2$ctl01$ImageButtonDublicate");
			Assert.EndsWith("/SuccessReq.aspx", s.Url.AbsolutePath);
			// the requirement opened by its row duplicates too
			explore();
			// Row 0 of PrettyDataGrid2 writes a window.open to the edit popup. Its URL is read
			// from the page and its duplicate button pressed.
			s.Post("UseCaseList", ucid, "ActionsList", "[Select an Action]", "__EVENTTARGET", "PrettyDataGrid2", "__EVENTARGUMENT", "0");
			Click(s.Get(Regex.Match(s.Html, "window.open\\('(EditReqVolere.aspx[^']*)'").Groups[1].Value), "ImageButtonDublicate");
			Assert.EndsWith("/SuccessReq.aspx", s.Url.AbsolutePath);
			// The original and two duplicates share the description, with TypeIDs 1 to 3.
			Assert.Equal("SR1,SR2,SR3", Scalar("select group_concat(concat(RType, TypeID) order by TypeID) from requirements where Description = ? and SystemReq = ?", text, sysid));
			// a requirement of an action opens by its row once the action is chosen, though the action grid was empty before
			string ar = Unique("Aisle "), act = Unique("Choose an aisle seat ");
			// A second action is added on the actions tab of the same use case.
			Tab(s, 2).Post("__EVENTTARGET", "ActionDataGrid1$DropDownList1", "ActionDataGrid1$DropDownList1", "end", "ActionDataGrid1$Actxt", act);
			// Row 1 of the action grid is the new action, which gets a requirement.
			AddReq(s.Post("__EVENTTARGET", "ActionDataGrid1$PrettyDataGrid1", "__EVENTARGUMENT", "1"), "ActionDataGrid1$AReq", "Functional", "Normal Course Action", ar);
			string aid = Scalar("select AID from action where NatLang = ?", act);
			explore();
			// Choosing the action posts back the action list. The page from PrettyDataGrid3 on
			// holds that action's requirements.
			string grid3 = Regex.Match(s.Post("__EVENTTARGET", "ActionsList", "UseCaseList", ucid, "ActionsList", aid).Html, "id=\"PrettyDataGrid3\".*", RegexOptions.Singleline).Value;
			Assert.Contains(ar, grid3);
			// Row 0 of PrettyDataGrid3 must carry a postback link to open the requirement.
			Assert.Contains("__doPostBack(&#39;PrettyDataGrid3&#39;,&#39;0&#39;)", grid3);
		}

		[Fact]
		public void GlossaryTermGetsItsWordNetDefinition()
		{
			string dom = Unique("dom"), sys = Unique("sys");
			Site s = NewSystem(dom, sys);
			// With no system selected, the glossary opens for the whole domain.
			Assert.Contains("LocalGlossary.aspx", Click(s.Post("DropDownSystem", "[Select a System]"), "Glossary").Html);
			Click(s.Get("LocalGlossary.aspx").Post("GlossFor", "Whole Domain", "tbNewTerm", "ticket"), "BtnAddTerm");
			// Choosing the noun part of speech lists the WordNet senses as options.
			Click(s.Post("GlossFor", "Whole Domain", "ddPos", "noun"), "BtnAddTermPos");
			// The first sense's option value, HTML-decoded, starts with "1: ".
			string sense = WebUtility.HtmlDecode(Regex.Match(s.Html, "value=\"(1: [^\"]*)\"").Groups[1].Value);
			Assert.Contains("commercial document", sense);
			Click(s.Post("GlossFor", "Whole Domain", "ddGloss", sense), "BtnAddTermGloss");
			string term = "from term t join glossary g on g.GlossID = t.GlossID join domain d on d.DomID = g.DomID where DomName = ?";
			// The noun is stored as NN with sense 1. Substring(3) drops the "1: " prefix to give
			// the stored definition.
			Assert.Equal("ticket|NN|1|" + sense.Substring(3), Scalar("select concat(TermValue, '|', PoS, '|', WNSense, '|', TermDef) " + term, dom));
			Assert.Contains("commercial document", s.Html);
			// Row 0 of the glossary grid opens the term so its definition can be edited.
			s.Post("GlossFor", "Whole Domain", "__EVENTTARGET", "GlossaryDataGrid", "__EVENTARGUMENT", "0");
			Click(s.Post("GlossFor", "Whole Domain", "tbxDefinition", "a pass for the train"), "BtnEditTermGloss");
			Assert.Equal("a pass for the train", Scalar("select TermDef " + term, dom));
			// The grid's first row link deletes the term.
			s.Post("GlossFor", "Whole Domain", "__EVENTTARGET", Target(s, "GlossaryDataGrid$"));
			Assert.Equal("0", Scalar("select count(*) " + term, dom));
			// a term is refused a second time in the system's glossary, whose definitions show after switching from the empty domain one
			Func<Site> sysGlossary = () => Click(s.Get("ViewSystems.aspx").Post("__EVENTTARGET", "DropDownSystem", "DropDownDomain", dom, "DropDownSystem", sys), "Glossary")
				.Get("LocalGlossary.aspx").Post("__EVENTTARGET", "GlossFor", "GlossFor", "Whole System");
			Click(sysGlossary().Post("GlossFor", "Whole System", "tbNewTerm", "ticket"), "BtnAddTerm");
			Click(s.Post("GlossFor", "Whole System", "ddPos", "noun"), "BtnAddTermPos");
			Click(s.Post("GlossFor", "Whole System", "ddGloss", sense), "BtnAddTermGloss");
			Assert.Contains("commercial document", sysGlossary().Html);
			// The second add of "ticket" in the same system glossary must be refused.
			Click(s.Post("GlossFor", "Whole System", "tbNewTerm", "ticket"), "BtnAddTerm");
			Assert.Contains("Term already exists!", s.Html);
		}

		[Fact]
		public void IStarModelIsListedAndOpened()
		{
			string sys = Unique("sys"), file = Unique("istar") + ".xml", folder = ConfigurationManager.AppSettings["XmlFilePath"] + "ServiceRequest/IStar/";
			Directory.CreateDirectory(folder);
			// The model's context name is the unique system name, which the list and the link must
			// show.
			File.WriteAllText(folder + file, "<IStar><Context><Name>" + sys + "</Name><Actors/><FunctReqs/><NonFunctReqs/></Context></IStar>");
			try
			{
				Site s = new Site().SignIn("admin", "admin").Get("ViewIStarModels.aspx");
				// Finds the grid row whose first cell is this file and takes the index from its
				// postback argument.
				string row = Regex.Match(s.Html, "IStarModelsGrid&#39;,&#39;(\\d+)&#39;\\)\"[^>]*>\\s*<td>" + file).Groups[1].Value;
				Assert.Contains(sys, s.Html);
				s.Post("__EVENTTARGET", "IStarModelsGrid", "__EVENTARGUMENT", row);
				Assert.EndsWith("/PreRequest/StartIStarForm.aspx", s.Url.AbsolutePath);
				// The row opens the i* start form for a System pre-request of that file, with an
				// empty domain.
				Assert.Equal("?triggerForPreEddie=System&iStarFileName=" + file + "&username=admin&domName=&sysName=" + sys, s.Url.Query);
			}
			finally { File.Delete(folder + file); }
		}

		[Fact]
		public void HelpVideoQuestionnaireAndRequestCopiesOpen()
		{
			// button5 opens the fit-criteria video frame.
			Site s = new Site().SignIn("admin", "admin").Get("Help.aspx").Post("button5", "Fit criteria");
			Assert.EndsWith("/VideoFrame.aspx", s.Url.AbsolutePath);
			Assert.Contains("data=\"videos/FitCriteria/FitCriteria.swf\"", s.Html);
			Assert.Contains("images/blank.png", s.Html);
			// The questionnaire and request message pages have to load with their texts.
			Assert.Contains("Resource Consumption", s.Get("EvaluationQuestionnaire.aspx").Html);
			Assert.Contains("select an action first", s.Get("Request/message3.aspx").Html);
		}
	}
}

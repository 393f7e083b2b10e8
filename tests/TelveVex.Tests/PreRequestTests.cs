/*
 * Drives the PreRequest screens through Site, a signed-in browsing session, against the program's
 * database and the XmlFilePath folder. Each test seeds its rows straight with Site.Sql (a use
 * case, a system, actions, or an i* XML file), opens a start form whose query string names the
 * trigger, then ContentPreRequest.aspx, and checks which Select page it lands on. It then posts
 * checkbox field names with Save and reads back the servicerequest rows, their requirement and
 * action links, and the ServiceRequest_<id>.xml file. Names carry a Guid so that lookups by name
 * find only this run's rows.
 */
using System;
using System.Configuration;
using System.Data.Odbc;
using System.IO;
using Xunit;

namespace TelveVex.Tests
{
	// Pre-request screens (/PreRequest/): from a use case, a system, its actions or an i* model to a saved service request.
	public class PreRequestTests
	{

		/// <summary>
		/// One past the highest RequirementID plus a random 0..49, e.g. a max of 100 gives
		/// 101..150; callers also use the next one or two ids (req + 1, req + 2), so these must be
		/// free as well.
		/// </summary>
		internal static int NewReqID() { return Convert.ToInt32(Site.Scalar("select coalesce(max(RequirementID), 0) from requirements")) + 1 + new Random().Next(50); }

		// A use case with a functional and a non-functional requirement; returns its UCID.
		static int UseCase(string name, int req)
		{
			// UseCaseID is always 1 here, so the row is found again only by its name, which
			// callers make unique with a Guid.
			Site.Sql("insert into usecase (UseCaseID, DomainName, UseCaseName, Precis) values (1, 'PreDom', ?, 'Customer orders books')", name);
			int ucid = Convert.ToInt32(Site.Scalar("select UCID from usecase where UseCaseName = ?", name));
			// req is the functional requirement and req + 1 a non-functional one with RType PR and
			// TypeID 1, which the saved XML later shows as ReqType PR1.
			Site.Sql("insert into requirements (RequirementID, RType, TypeID, Description) values (?, 'FR', 1, 'Books are listed'), (?, 'PR', 1, 'Lists come fast')", req, req + 1);
			// reqwithinuc takes its values by position as (RequirementID, UCID), so both
			// requirements are linked to the new use case.
			Site.Sql("insert into reqwithinuc values (?, ?), (?, ?)", req, ucid, req + 1, ucid);
			return ucid;
		}

		static Site Open(string startForm)
		{
			// Signs in as admin and loads the start form, which puts the trigger from its query
			// string into the session, then ContentPreRequest.aspx, which moves on to the Select
			// page that trigger leads to.
			return new Site().SignIn("admin", "admin").Get("PreRequest/" + startForm).Get("ContentPreRequest.aspx");
		}

		[Fact]
		public void UseCaseWithTwoRequirementsIsSavedReopenedAndLeadsToTheRequest()
		{
			int req = NewReqID(), ucid = UseCase("UC " + Guid.NewGuid().ToString("N"), req);
			// without a trigger in the session the default page opens
			Site site = new Site().SignIn("admin", "admin").Get("PreRequest/ContentPreRequest.aspx");
			// With no trigger the content page still lands on SelectBasics.aspx, and it must
			// render without exception text.
			Assert.EndsWith("/PreRequest/SelectBasics.aspx", site.Url.AbsolutePath);
			Assert.DoesNotContain("Exception", site.Html);
			site = Open("StartForm.aspx?triggerForPreEddie=UseCase&ucid=" + ucid);
			Assert.EndsWith("/PreRequest/SelectBasics.aspx", site.Url.AbsolutePath);
			// Ticks the use case name, the précis and one row of each requirement grid before
			// Save; both requirements must then be linked to the new request.
			site.Post("cbUCName", "on", "cbPrecis", "on", "FRDataGrid$ctl01$selectFReq", "on", "NFRDataGrid$ctl01$selectNFReq", "on", "Save2", "Save");
			Assert.Contains("Your selection has been added successfully.", site.Html);
			// max picks the request saved just now, should earlier runs have left others for this
			// use case.
			int srid = Convert.ToInt32(Site.Scalar("select max(ServiceRequestID) from servicerequest where UCID = ?", ucid));
			Assert.Equal(2L, Convert.ToInt64(Site.Scalar("select count(*) from servicerequestwithreq where ServiceRequestID = ? and RequirementID in (?, ?)", srid, req, req + 1)));

			// Reopening through StartForm.aspx with no parameters must show the saved selection:
			// every box posted above comes back checked.
			site.Get("StartForm.aspx").Get("ContentPreRequest.aspx");
			foreach (string box in new[] { "cbUCName", "cbPrecis", "FRDataGrid$ctl01$selectFReq", "NFRDataGrid$ctl01$selectNFReq" })
				Assert.Matches("name=\"" + box.Replace("$", "\\$") + "\" checked=\"checked\"", site.Html);
			// After a save, CreateRequest moves on to the Request site's start form; the last test
			// checks the refusal when nothing is saved.
			site.Get("StartForm.aspx").Post("CreateRequest", "x");
			Assert.EndsWith("/Request/RequestStartForm.aspx", site.Url.AbsolutePath);
		}

		[Fact]
		public void SystemRequestIsSavedWithItsRequirementAndXml()
		{
			string sys = "Sys " + Guid.NewGuid().ToString("N");
			Site.Sql("insert into system (SysName) values (?)", sys);
			int sysID = Convert.ToInt32(Site.Scalar("select SysID from system where SysName = ?", sys)), req = NewReqID();
			Site.Sql("insert into requirements (RequirementID, RType, TypeID, Description, SystemReq) values (?, 'FR', 1, 'Stock is kept', ?)", req, sysID);
			// The system name holds a space, so it is escaped for the query string.
			Site site = Open("StartForm.aspx?triggerForPreEddie=System&domName=PreDom&sysName=" + Uri.EscapeDataString(sys) + "&applicationPath=/");
			Assert.EndsWith("/PreRequest/SelectSystem.aspx", site.Url.AbsolutePath);
			site.Post("cbSysName", "on", "SysRDataGrid$ctl01$selectSysReq", "on", "Save2", "Save");
			Assert.Contains("Your selection has been added successfully.", site.Html);
			int srid = Convert.ToInt32(Site.Scalar("select max(ServiceRequestID) from servicerequest where SysID = ?", sysID));
			Assert.Equal(req, Convert.ToInt32(Site.Scalar("select RequirementID from servicerequestwithreq where ServiceRequestID = ?", srid)));
			// The saved request is also written as ServiceRequest_<id>.xml under XmlFilePath, and
			// the file must name the system.
			Assert.Contains(sys, File.ReadAllText(ConfigurationManager.AppSettings["XmlFilePath"] + "ServiceRequest/ServiceRequest_" + srid + ".xml"));
		}

		[Fact]
		public void ActionWithItsRequirementIsSaved()
		{
			string text = "Clerk enters " + Guid.NewGuid().ToString("N");
			int req = NewReqID(), ucid = UseCase("UC " + Guid.NewGuid().ToString("N"), req);
			Site.Sql("insert into action (ActionID, NatLang, UCID) values (1, ?, ?), (2, 'System answers', ?)", text, ucid, ucid);
			int aid = Convert.ToInt32(Site.Scalar("select AID from action where NatLang = ?", text));
			Site.Sql("insert into reqwithinaction values (?, ?, 1, ?, ?)", req, ucid, text, aid);
			Site site = Open("StartForm.aspx?triggerForPreEddie=UseCase_Action&ucid=" + ucid);
			Assert.EndsWith("/PreRequest/SelectAction.aspx", site.Url.AbsolutePath);
			string action = "PrettyDataGrid1$ctl01$CheckBox1", reqBox = "PrettyDataGrid2$ctl01$cbSelectDelete";
			// The first post makes the action's checkbox the event target; the second posts
			// PrettyDataGrid1 with argument 0, the row click on row index 0, which shows that
			// action's requirements in the second grid.
			site.Post(action, "on", "__EVENTTARGET", action).Post(action, "on", "__EVENTTARGET", "PrettyDataGrid1", "__EVENTARGUMENT", "0");
			Assert.Contains("Books are listed", site.Html);
			// Ticking the requirement box posts back with it as target; Save then follows with
			// both boxes still ticked.
			site.Post(action, "on", reqBox, "on", "__EVENTTARGET", reqBox).Post(action, "on", reqBox, "on", "Save2", "Save");
			Assert.Contains("Your selection has been added successfully.", site.Html);
			// servicerequestwithaction ties the new request to the action's AID, and through it
			// the request must carry req.
			int srid = Convert.ToInt32(Site.Scalar("select ServiceRequestID from servicerequestwithaction where AID = ?", aid));
			Assert.Equal(req, Convert.ToInt32(Site.Scalar("select RequirementID from servicerequestwithreq where ServiceRequestID = ?", srid)));

			// two non-functional requirements of one type (PR1) are ticked, then the later one unticked: the earlier one is saved whole
			text = "Clerk checks " + Guid.NewGuid().ToString("N");
			req = NewReqID();
			ucid = UseCase("UC " + Guid.NewGuid().ToString("N"), req);
			// A second non-functional requirement with the same RType and TypeID as req + 1, so
			// both are PR1.
			Site.Sql("insert into requirements (RequirementID, RType, TypeID, Description) values (?, 'PR', 1, 'Pages come fast')", req + 2);
			Site.Sql("insert into action (ActionID, NatLang, UCID) values (1, ?, ?)", text, ucid);
			aid = Convert.ToInt32(Site.Scalar("select AID from action where NatLang = ?", text));
			// Only the two PR1 requirements are linked to this action, so the second grid holds
			// two non-functional rows.
			Site.Sql("insert into reqwithinaction values (?, ?, 1, ?, ?), (?, ?, 1, ?, ?)", req + 1, ucid, text, aid, req + 2, ucid, text, aid);
			site = Open("StartForm.aspx?triggerForPreEddie=UseCase_Action&ucid=" + ucid);
			string nf1 = "PrettyDataGrid2$ctl01$cbSelectDelete", nf2 = "PrettyDataGrid2$ctl02$cbSelectDelete";
			site.Post(action, "on", "__EVENTTARGET", action).Post(action, "on", "__EVENTTARGET", "PrettyDataGrid1", "__EVENTARGUMENT", "0");
			// Ticks nf1, then nf2 with nf1 still ticked, then posts with nf2 left out while it is
			// the target (unticking it), and saves with nf1 alone.
			site.Post(action, "on", nf1, "on", "__EVENTTARGET", nf1).Post(action, "on", nf1, "on", nf2, "on", "__EVENTTARGET", nf2)
				.Post(action, "on", nf1, "on", "__EVENTTARGET", nf2).Post(action, "on", nf1, "on", "Save2", "Save");
			Assert.Contains("Your selection has been added successfully.", site.Html);
			srid = Convert.ToInt32(Site.Scalar("select ServiceRequestID from servicerequestwithaction where AID = ?", aid));
			string xml = File.ReadAllText(ConfigurationManager.AppSettings["XmlFilePath"] + "ServiceRequest/ServiceRequest_" + srid + ".xml");
			// The saved element for req + 1 must carry ReqType PR1 and its own description, with
			// nothing of the unticked requirement mixed in.
			Assert.Matches("NFcID=\"" + (req + 1) + "\" ReqType=\"PR1\">\\s*<NonFunctDescription>Lists come fast</NonFunctDescription>", xml);
			Assert.DoesNotContain("Pages come fast", xml);
		}

		[Fact]
		public void IStarRequirementsAreSavedAndReopened()
		{
			// The i* model is read from a uniquely named file in XmlFilePath/ServiceRequest/IStar,
			// passed to the start form by iStarFileName.
			string file = "istar_" + Guid.NewGuid().ToString("N") + ".xml", folder = ConfigurationManager.AppSettings["XmlFilePath"] + "ServiceRequest/IStar/";
			Directory.CreateDirectory(folder);
			File.WriteAllText(folder + file, "<IStar><Context><Name>Shop</Name><Actors/><FunctReqs><FunctReq FcID=\"1\" ReqType=\"Goal\"><Description>Books are ordered</Description></FunctReq></FunctReqs>" +
				"<NonFunctReqs><NonFunctReq NFcID=\"2\" ReqType=\"Softgoal\"><Description>Ordering is fast</Description></NonFunctReq></NonFunctReqs></Context></IStar>");
			Site site = Open("StartIStarForm.aspx?triggerForPreEddie=System&iStarFileName=" + file + "&username=admin&domName=&sysName=Shop");
			Assert.EndsWith("/PreRequest/SelectIStar.aspx", site.Url.AbsolutePath);
			// Ticks the system name and both rows of SysRDataGrid, here the goal and the softgoal
			// of the file.
			site.Post("cbSysName", "on", "SysRDataGrid$ctl01$selectSysReq", "on", "SysRDataGrid$ctl02$selectSysReq", "on", "Save2", "Save");
			Assert.Contains("Your selection has been added successfully.", site.Html);
			site.Get("ContentPreRequest.aspx");
			// After reopening, both requirement rows must come back checked, counted by their
			// rendered checked attribute.
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(site.Html, "selectSysReq\" checked=\"checked\"").Count);
		}

		[Fact]
		public void NothingTickedIsNotSavedAndTheRequestWaitsForASave()
		{
			int ucid = UseCase("UC " + Guid.NewGuid().ToString("N"), NewReqID());
			// A ticked requirement alone is refused: with neither name nor précis ticked the page
			// asks for a use case element and writes no servicerequest row.
			Site site = Open("StartForm.aspx?triggerForPreEddie=UseCase&ucid=" + ucid).Post("FRDataGrid$ctl01$selectFReq", "on", "Save2", "Save");
			Assert.Contains("Please select at least one use case element!", site.Html);
			Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from servicerequest where UCID = ?", ucid)));
			// With nothing saved, CreateRequest stays on the page and asks for a save instead of
			// moving to the Request site.
			site.Get("StartForm.aspx").Post("CreateRequest", "x");
			Assert.Contains("Please save your selection first!", site.Html);
		}
	}
}

/*
 * Tests that drive the query-construction pages over HTTP through Site. They seed the database
 * with SQL, write service descriptions as XML files under the configured XmlFilePath folder, and
 * check the query rows and the ranked-match XML files the pages write. Each use-case test first
 * builds a pre-request with UseCaseQueryPage, ScreenUseCaseQueryPage or its own posts, which set
 * ucid. Only after that can QueryIDs find that use case's queries. Registry files a test writes
 * are deleted in its finally block.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data.Odbc;
using System.IO;
using System.Xml;
using ClassComponents;
using Xunit;

namespace TelveVex.Tests
{
	// Query construction and service matching (/Request/): from a saved pre-request to the ranked services.
	public class QueryTests
	{
		/// <summary>
		/// Read once for the class. File names are appended to it directly, so the setting has to
		/// end with a path separator.
		/// </summary>
		static readonly string Xml = ConfigurationManager.AppSettings["XmlFilePath"];
		/// <summary>
		/// The first 8 hex digits of a GUID in "N" format (32 digits, no hyphens). xUnit builds a
		/// new instance for each test, so every test gets its own tag for the system, use case and
		/// service names it creates.
		/// </summary>
		readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
		/// <summary>
		/// Set by the page helpers and the action test. QueryIDs filters on it, so it stays 0, and
		/// matches nothing, until one of them runs.
		/// </summary>
		int ucid;
		/// <summary>
		/// Has to be assigned before UseCaseQueryPage runs, because that method reads it both for
		/// the insert and for the ticked fields.
		/// </summary>
		string preconditions;   // when set, the use case's preconditions, ticked in the pre-request


		// A description written where the registry stand-in reads (root CompleteService or Pattern); returns its file.
		static string Registry(string root, int id, string name, string body)
		{
			// Does nothing if the folder already exists.
			Directory.CreateDirectory(Xml + "Registry");
			// A root of "Pattern" gives Pattern_<id>.xml with PatternId and PatternName elements;
			// any other root gives Service_<id>.xml. For example, Registry("CompleteService",
			// 512345, ...) writes Registry/Service_512345.xml.
			string kind = root == "Pattern" ? "Pattern" : "Service", file = Xml + "Registry/" + kind + "_" + id + ".xml";
			// The name and body are concatenated without escaping, so body is taken as XML markup.
			// Callers pass element strings, and a name containing < or & would not give a
			// well-formed file.
			File.WriteAllText(file, "<" + root + "><" + kind + "Id>" + id + "</" + kind + "Id><" + kind + "Name>" + name + "</" + kind + "Name><Facet><FacetType>ServiceSpec</FacetType>" +
				"<FacetSpecificationData><Description>" + body + "</Description></FacetSpecificationData></Facet></" + root + ">");
			return file;
		}

		/// <summary>
		/// Puts the same text into the goal and into both the short and long descriptions, so every
		/// description field carries the words being matched.
		/// </summary>
		static string Service(int id, string name, string text)
		{
			return Registry("CompleteService", id, name, "<ServiceGoal>" + text + "</ServiceGoal><ShortServiceDescription>" + text + "</ShortServiceDescription><LongServiceDescription>" + text + "</LongServiceDescription>");
		}

		// A use case with functional requirements, selected in the pre-request screens; returns the site on ConstructQueryUC.aspx.
		Site UseCaseQueryPage(string precis, params string[] reqs)
		{
			// The tag keeps the name unique, which the lookups by name below depend on.
			string name = "UC " + tag;
			Site.Sql("insert into system (SysName) values (?)", name);
			// The new SysID is read back by name because the insert supplies no key.
			int sysID = Convert.ToInt32(Site.Scalar("select SysID from system where SysName = ?", name));
			// UseCaseID is always 1 in domain QueryDom. A null preconditions field is stored as
			// DBNull, so the use case then has no preconditions.
			Site.Sql("insert into usecase (UseCaseID, DomainName, UseCaseName, Precis, Preconditions, SysID) values (1, 'QueryDom', ?, ?, ?, ?)", name, precis, preconditions ?? (object)DBNull.Value, sysID);
			ucid = Convert.ToInt32(Site.Scalar("select UCID from usecase where UseCaseName = ?", name));
			// Flattened name/value pairs: tick the use case name and the precis, then press Save2.
			var fields = new ArrayList { "cbUCName", "on", "cbPrecis", "on", "Save2", "Save" };
			if (preconditions != null) fields.AddRange(new[] { "cbPreconditions", "on" });
			// One past the current largest RequirementID plus a random 0–49 offset. For example,
			// with a maximum of 120 and Next returning 7 the first requirement is 128, and the
			// next ones are 129, 130 and so on.
			int reqID = Convert.ToInt32(Site.Scalar("select coalesce(max(RequirementID), 0) from requirements")) + 1 + new Random().Next(50);
			for (int i = 0; i < reqs.Length; i++)
			{
				Site.Sql("insert into requirements (RequirementID, RType, TypeID, Description) values (?, 'FR', ?, ?)", reqID + i, i + 1, reqs[i]);
				Site.Sql("insert into reqwithinuc values (?, ?)", reqID + i, ucid);
				// The grid row for requirement i is named ctl0(i+1), so the first is ctl01 and the
				// second ctl02. Ticking it selects that requirement in the pre-request.
				fields.AddRange(new[] { "FRDataGrid$ctl0" + (i + 1) + "$selectFReq", "on" });
			}
			// The query string tells the start form which kind of pre-request to build and for
			// which use case.
			Site site = new Site().SignIn("admin", "admin").Get("PreRequest/StartForm.aspx?triggerForPreEddie=UseCase&domName=QueryDom&sysName=" + Uri.EscapeDataString(name) + "&ucid=" + ucid);
			site.Get("ContentPreRequest.aspx").Post((string[])fields.ToArray(typeof(string)));
			// CreateRequest turns the saved pre-request into a request, and the asserts check that
			// the site lands on the request start form and then on the use-case query page.
			site.Get("StartForm.aspx").Post("CreateRequest", "x");
			Assert.EndsWith("/Request/RequestStartForm.aspx", site.Url.AbsolutePath);
			site.Get("Content.aspx");
			Assert.EndsWith("/Request/ConstructQueryUC.aspx", site.Url.AbsolutePath);
			return site;
		}

		// Posts the query page with nouns only, 20 results, the precis and the given fields.
		static Site Post(Site site, string precis, params string[] fields)
		{
			// The defaults come first and the caller's pairs after them, so Save2 or __EVENTTARGET
			// pairs come last in the post.
			var all = new ArrayList { "PosSelection", "Noun", "MaxResults", "20", "Precis", precis };
			all.AddRange(fields);
			return site.Post((string[])all.ToArray(typeof(string)));
		}

		/// <summary>
		/// Lists the queries of the use case in ucid, oldest first, so index 0 is the first one
		/// saved. It returns an empty array when there are none, which the empty-request test
		/// relies on.
		/// </summary>
		int[] QueryIDs()
		{
			var ids = new ArrayList();
			using (var c = new OdbcConnection("DSN=TelveVex"))
			{
				c.Open();
				// A separate ODBC connection is used instead of Site.Scalar because this needs
				// every row, not just one value.
				var cmd = new OdbcCommand("select QueryID from query q, servicerequest s where q.ServiceRequestID = s.ServiceRequestID and s.UCID = ? order by QueryID", c);
				cmd.Parameters.AddWithValue("?", ucid);
				using (var r = cmd.ExecuteReader()) while (r.Read()) ids.Add(r.GetInt32(0));
			}
			return (int[])ids.ToArray(typeof(int));
		}

		/// <summary>
		/// XmlDocument.Load throws if the matching run wrote no file for this query, so a missing
		/// ranking fails the test here.
		/// </summary>
		XmlDocument Ranked(int queryID)
		{
			var doc = new XmlDocument();
			doc.Load(Xml + "MatchedServices/Basic/Basic_MatchedServices_" + queryID + ".xml");
			return doc;
		}

		/// <summary>
		/// Used both as the use case's precis and as the precis posted on the query page.
		/// </summary>
		const string Precis = "The gardener prunes the orchard trees";

		[Fact]
		public void UseCaseQueryThroughTheLocalRegistryRanksTheServiceOfItsWordsFirst()
		{
			// A random service id from 500000 to 899999.
			int id = 500000 + new Random().Next(400000);
			// This description also has a PreConditions element, which the view at the end of this
			// test checks.
			string text = "Prunes the orchard trees of a gardener", file = Registry("CompleteService", id, "Pruning" + tag, "<ServiceGoal>" + text + "</ServiceGoal><ShortServiceDescription>" + text +
				"</ShortServiceDescription><LongServiceDescription>" + text + "</LongServiceDescription><PreConditions>The ladder stands in the orchard</PreConditions>");
			// Set before the page helper so the preconditions are stored and ticked in the
			// pre-request.
			preconditions = "The gardener has a ladder";
			try
			{
				Site site = UseCaseQueryPage(Precis, "The orchard is pruned in winter");
				// Row 1 of the registry grid, the local registry.
				string local = "PrettyDataGrid1$ctl01$CheckBox1";
				// The inner post fires the checkbox's own postback through __EVENTTARGET. The
				// outer post then saves with the box still ticked, so the query runs against the
				// local registry only.
				site = Post(Post(site, Precis, local, "on", "__EVENTTARGET", local), Precis, local, "on", "Save2", "Save");
				Assert.Contains("SuccessQuery.aspx", site.Html);
				int queryID = QueryIDs()[0];
				XmlDocument ranked = Ranked(queryID);
				Assert.Equal("Pruning" + tag, ranked.SelectSingleNode("/MatchedServices/MatchedService/ServiceName").InnerText.Trim());
				// Id 103 names a registry entry that is expected to be left out of the ranking.
				Assert.Null(ranked.SelectSingleNode("//MatchedService[ServiceId = 103]"));   // shares no term: no score, not listed

				// the query file loads back into the serialized query classes
				var query = XMLProc.ObjectXMLSerializer<XMLProc.ESDQuerySerialized.Query>.Load(Xml + "Query/Query_" + queryID + ".xml");
				// The use-case component is read as the first item of the first sub-query.
				var useCase = (XMLProc.ESDQuerySerialized.UseCaseComponent)query.SubQuery[0].Items[0];
				Assert.Equal(Precis, useCase.Precis.Content);

				// the matching view of the first service marks the use case's words that the matching wrote for its preconditions
				site.Get("../Request/RequestStartForm.aspx").Post("Services.x", "1", "Services.y", "1").Post("__EVENTTARGET", "ServiceDataGrid$ctl01$ctl00").Get("Content.aspx");
				Assert.Contains("The gardener has a <font color = green ><b>ladder</b></font>", site.Html);
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void UseCaseQueryThroughTheBridgeRanksTheServiceOfItsWordsFirst()
		{
			int id = 500000 + new Random().Next(400000);
			string file = Service(id, "Pruning" + tag, "Prunes the orchard trees of a gardener");
			try
			{
				// No registry box is posted here, only Save2, so the query goes through the bridge
				// instead of the local registry.
				Site site = Post(UseCaseQueryPage(Precis, "The orchard is pruned in winter"), Precis, "Save2", "Save");
				Assert.Contains("SuccessQuery.aspx", site.Html);
				XmlNode first = Ranked(QueryIDs()[0]).SelectSingleNode("/MatchedServices/MatchedService");
				Assert.Equal("Pruning" + tag, first["ServiceName"].InnerText.Trim());
				// The bridge's match value for this service is compared as text.
				Assert.Equal("80", first["OverallMatchValue"].InnerText);
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void DecomposedUseCaseGivesSubRequestsWithTheirOwnQueries()
		{
			// Two requirements are ticked, which gives the decomposition something to split.
			Site site = UseCaseQueryPage("The clerk books a hotel room", "The hotel room is booked", "The flight ticket is issued");
			site = Post(site, "The clerk books a hotel room", "DecomposeCheckBox", "on", "Save2", "Save");
			Assert.Contains("SuccessQuery.aspx", site.Html);
			// The latest top-level request of the use case, the one with no
			// RefinementOfServiceRequest.
			int srid = Convert.ToInt32(Site.Scalar("select max(ServiceRequestID) from servicerequest where UCID = ? and RefinementOfServiceRequest is null", ucid));
			// Decomposing has to produce at least two refining sub-requests of it.
			Assert.True(Convert.ToInt32(Site.Scalar("select count(*) from servicerequest where RefinementOfServiceRequest = ?", srid)) >= 2);
			// Each sub-request saves its own query, so the use case ends up with at least two.
			Assert.True(QueryIDs().Length >= 2);
		}

		[Fact]
		public void EmptyRequestIsNotQueried()
		{
			// The pre-request has no requirements, and the post below blanks both the precis and
			// the use case name.
			Site site = UseCaseQueryPage("x");
			site = Post(site, "", "UCName", "", "Save2", "Save");
			Assert.Contains("Please select/enter information for creating a query!", site.Html);
			// Refusing the empty request must save no query.
			Assert.Empty(QueryIDs());
		}

		// A pre-request of the given kind saved on its Select page; returns the site on the query page that Content.aspx opens.
		static Site QueryPage(string startForm, string page, params string[] selectFields)
		{
			// Posts the given fields on the Select page and asserts that the selection was saved.
			Site site = new Site().SignIn("admin", "admin").Get("PreRequest/" + startForm).Get("ContentPreRequest.aspx").Post(selectFields);
			Assert.Contains("Your selection has been added successfully.", site.Html);
			// An i* pre-request returns to StartIStarForm.aspx and any other kind to
			// StartForm.aspx before CreateRequest.
			site.Get(startForm.StartsWith("StartIStar") ? "StartIStarForm.aspx" : "StartForm.aspx").Post("CreateRequest", "x").Get("Content.aspx");
			Assert.EndsWith("/Request/" + page, site.Url.AbsolutePath);
			return site;
		}

		/// <summary>
		/// Rows 1 and 4 of the registry grid. Ticking one restricts the query to that source.
		/// </summary>
		const string LocalRegistryOnly = "PrettyDataGrid1$ctl01$CheckBox1", PatternCatalogueOnly = "PrettyDataGrid1$ctl04$CheckBox1";

		int SavedQuery(string by, object id)
		{
			// The column name in by is concatenated into the SQL, and callers pass "SysID" or
			// "UCID". max returns the latest query of that system or use case.
			return Convert.ToInt32(Site.Scalar("select max(QueryID) from query q, servicerequest s where q.ServiceRequestID = s.ServiceRequestID and s." + by + " = ?", id));
		}

		[Fact]
		public void SystemQueryThroughTheLocalRegistryGivesItsOnlyCandidateAScore()
		{
			string file = Service(500000 + new Random().Next(400000), "Irrigation" + tag, "Irrigates the orchard trees of a gardener"), sys = "Orchard " + tag;
			try
			{
				Site.Sql("insert into system (SysName) values (?)", sys);
				int sysID = Convert.ToInt32(Site.Scalar("select SysID from system where SysName = ?", sys)), req = PreRequestTests.NewReqID();
				// SystemReq ties the functional requirement to the new system, so the system's
				// pre-request grid lists it as row 1.
				Site.Sql("insert into requirements (RequirementID, RType, TypeID, Description, SystemReq) values (?, 'FR', 1, 'The trees are irrigated', ?)", req, sysID);
				Site site = QueryPage("StartForm.aspx?triggerForPreEddie=System&domName=QueryDom&sysName=" + Uri.EscapeDataString(sys) + "&applicationPath=/", "ConstructQuerySystem.aspx",
					"cbSysName", "on", "SysRDataGrid$ctl01$selectSysReq", "on", "Save2", "Save");
				// Same two-step post as the use-case test: fire the checkbox postback, then save
				// with it ticked.
				site.Post("PosSelection", "Noun", LocalRegistryOnly, "on", "__EVENTTARGET", LocalRegistryOnly).Post("PosSelection", "Noun", LocalRegistryOnly, "on", "Save2", "Save");
				Assert.Contains("SuccessQuery.aspx", site.Html);
				XmlNode first = Ranked(SavedQuery("SysID", sysID)).SelectSingleNode("/MatchedServices/MatchedService");
				Assert.Equal("Irrigation" + tag, first["ServiceName"].InnerText.Trim());
				// The single candidate must get a numeric overall match value.
				Assert.Equal("50", first["OverallMatchValue"].InnerText);   // the only candidate: a number, not NaN
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void ActionQueryThroughTheLocalRegistryRanksTheServiceOfItsWordsFirst()
		{
			string file = Service(500000 + new Random().Next(400000), "Irrigation" + tag, "Irrigates the orchard trees of a gardener"), name = "UC " + tag, text = "The gardener irrigates the orchard trees";
			try
			{
				Site.Sql("insert into system (SysName) values (?)", name);
				// The use case takes its SysID from the system inserted just above, by name.
				Site.Sql("insert into usecase (UseCaseID, DomainName, UseCaseName, SysID) select 1, 'QueryDom', ?, SysID from system where SysName = ?", name, name);
				ucid = Convert.ToInt32(Site.Scalar("select UCID from usecase where UseCaseName = ?", name));
				// The action's text holds the words that the irrigation service is matched on.
				Site.Sql("insert into action (ActionID, NatLang, UCID) values (1, ?, ?)", text, ucid);
				// Row 1 of the pre-request's action grid, ticked through its postback and then
				// saved.
				string box = "PrettyDataGrid1$ctl01$CheckBox1";
				Site site = new Site().SignIn("admin", "admin").Get("PreRequest/StartForm.aspx?triggerForPreEddie=UseCase_Action&domName=QueryDom&sysName=" + Uri.EscapeDataString(name) + "&ucid=" + ucid);
				site.Get("ContentPreRequest.aspx").Post(box, "on", "__EVENTTARGET", box).Post(box, "on", "Save2", "Save");
				site.Get("StartForm.aspx").Post("CreateRequest", "x").Get("Content.aspx");
				Assert.Contains(text, site.Html);   // the action of the request, in SearchForReq.ascx
				// The post uses the Save button here, not Save2.
				site.Post("PosSelection", "Noun", LocalRegistryOnly, "on", "__EVENTTARGET", LocalRegistryOnly).Post("PosSelection", "Noun", LocalRegistryOnly, "on", "Save", "Save");
				Assert.Contains("SuccessQuery.aspx", site.Html);
				Assert.Equal("Irrigation" + tag, Ranked(SavedQuery("UCID", ucid)).SelectSingleNode("/MatchedServices/MatchedService/ServiceName").InnerText.Trim());
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void IStarQueryIsSavedWithItsGoals()
		{
			// The i* model file goes into the folder that the StartIStarForm query string names it
			// from.
			string file = "istar_" + tag + ".xml", folder = Xml + "ServiceRequest/IStar/";
			Directory.CreateDirectory(folder);
			// One goal (FcID 1) and one softgoal (NFcID 2). The two SysRDataGrid rows ticked below
			// select both of them.
			File.WriteAllText(folder + file, "<IStar><Context><Name>Orchard</Name><Actors/><FunctReqs><FunctReq FcID=\"1\" ReqType=\"Goal\"><Description>Trees are irrigated</Description></FunctReq></FunctReqs>" +
				"<NonFunctReqs><NonFunctReq NFcID=\"2\" ReqType=\"Softgoal\"><Description>Irrigation is cheap</Description></NonFunctReq></NonFunctReqs></Context></IStar>");
			try
			{
				Site site = QueryPage("StartIStarForm.aspx?triggerForPreEddie=System&iStarFileName=" + file + "&username=admin&domName=&sysName=Orchard", "ConstructQueryIStar.aspx",
					"cbSysName", "on", "SysRDataGrid$ctl01$selectSysReq", "on", "SysRDataGrid$ctl02$selectSysReq", "on", "Save2", "Save");
				Assert.Contains("Trees are irrigated", site.Html);
				Assert.Contains("Irrigation is cheap</td><td>Softgoal</td>", site.Html);   // the type of the non-functional requirement is listed
				// "Other" adds free text that none of the model's requirements contain.
				site.Post("PosSelection", "Noun", "Other", "Pruned by hand", "Save2", "Save");
				Assert.Contains("SuccessQuery.aspx", site.Html);
				// The latest query of type IStar, which is assumed to be this test's.
				object queryID = Site.Scalar("select max(QueryID) from query where Type = 'IStar'");
				// The query file must hold "tree" as element text, though the model only contains
				// "Trees".
				Assert.Contains(">tree<", File.ReadAllText(Xml + "Query/Query_" + queryID + ".xml"));
				// the Other text is kept in the rewritten service request
				object sr = Site.Scalar("select ServiceRequestID from query where QueryID = ?", queryID);
				Assert.Contains("<Other>Pruned by hand</Other>", File.ReadAllText(Xml + "ServiceRequest/ServiceRequest_" + sr + ".xml"));
			}
			finally { File.Delete(folder + file); }
		}

		// A use case made through the use case screens (actor Customer), its name, actors and precis saved as its
		// pre-request; returns the site on ConstructQueryUC.aspx.
		internal Site ScreenUseCaseQueryPage()
		{
			Site site = UseCaseTests.NewUseCase("UC " + tag);
			ucid = Convert.ToInt32(Site.Scalar("select UCID from usecase where UseCaseName = ?", "UC " + tag));
			// This path starts from the site root, unlike the relative paths of the other helpers.
			// Name, actors and precis are ticked for the pre-request.
			site.Get("/TelveVex/PreRequest/StartForm.aspx?triggerForPreEddie=UseCase&ucid=" + ucid).Get("ContentPreRequest.aspx").Post("cbUCName", "on", "cbActors", "on", "cbPrecis", "on", "Save2", "Save");
			site.Get("StartForm.aspx").Post("CreateRequest", "x").Get("Content.aspx");
			Assert.EndsWith("/Request/ConstructQueryUC.aspx", site.Url.AbsolutePath);
			return site;
		}

		// The use case's name, precis and actors (one more added on the query page) queried against the pattern catalogue.
		internal Site PatternQuery()
		{
			// Two actors, one per line. The query page adds "Regular customer" to the use case's
			// Customer.
			const string precis = "The customer reserves a table for a date and pays the amount by card", actors = "Customer.\nRegular customer.";
			Site site = ScreenUseCaseQueryPage();
			// The checkbox-postback-then-save sequence, with only the pattern catalogue ticked.
			site = Post(Post(site, precis, "TBoxActors", actors, PatternCatalogueOnly, "on", "__EVENTTARGET", PatternCatalogueOnly), precis, "TBoxActors", actors, PatternCatalogueOnly, "on", "Save2", "Save");
			Assert.Contains("PatternMatching.aspx", site.Html);
			var ranked = new XmlDocument();
			// Patterns are ranked into MatchedPatterns/Basic, keyed by the use case's first query.
			ranked.Load(Xml + "MatchedPatterns/Basic/Basic_MatchedPatterns_" + QueryIDs()[0] + ".xml");
			Assert.Equal("Reservation", ranked.SelectSingleNode("/MatchedPatterns/MatchedPattern/PatternName").InnerText.Trim());
			// Payment only has to appear somewhere in the ranking, not first.
			Assert.NotNull(ranked.SelectSingleNode("/MatchedPatterns/MatchedPattern[PatternName = 'Payment']"));
			return site;
		}

		[Fact]
		public void PatternCatalogueQueryRanksThePatternOfItsWordsFirst() { PatternQuery(); }

		// DiscoveredServicesNew's Save rebuilds the service matches of the last query and keeps the query itself.
		[Fact]
		public void RebuildingTheServiceMatchesKeepsTheQuery()
		{
			// Saves a query, opens DiscoveredServicesNew.aspx and presses its Save, which rebuilds
			// the matches.
			Post(UseCaseQueryPage(Precis), Precis, "Save2", "Save").Get("DiscoveredServicesNew.aspx").Post("Save2", "Save");
			// The rebuild must not add a second query for the use case.
			Assert.Single(QueryIDs());
			// Checks the number of stored matches against the single query after the rebuild.
			Assert.Equal(8, Convert.ToInt32(Site.Scalar("select count(*) from querymatchwithss where QueryID = ?", QueryIDs()[0])));
		}

		[Fact]
		public void LookupCollectionGivesNullForAMissingKeyAndLetsKeysBeRemovedWhileListed()
		{
			var scores = new LookupCollection();
			scores.Add("1", 0.5);
			scores.Add("2", 0.9);
			// Removes entries while iterating Keys. Here the key "1" (0.5 < 0.8) goes, and the
			// test expects no exception from the enumeration.
			foreach (object key in scores.Keys) if (Convert.ToDouble(scores[key]) < 0.8) scores.Remove(key);
			Assert.False(scores.Contains("1"));
			// A missing key gives null rather than throwing.
			Assert.Null(scores["1"]);
			Assert.Equal(0.9, scores["2"]);
		}
	}
}

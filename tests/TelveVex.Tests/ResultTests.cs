/*
 * Checks the request site's result screens on queries whose inputs the tests build themselves.
 * Query writes the detailed, basic and service-request XML files and inserts domain, system, use
 * case, request, query and requirement rows under random IDs. It then reloads the query from the
 * request history, so later result pages of the same Site show it. Tests walk the screens with
 * Post and read back the files and rows those pages write. The export and pattern tests start from
 * queries made through QueryTests' screens. The decomposed-request and QoS-filter tests insert
 * their own use cases and go through the pre-request forms.
 */
using System;
using System.Configuration;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace TelveVex.Tests
{
	// Result screens (/Request/): discovered and chosen services, matching views and QoS filtering, on query results
	// that the test writes as the matching would have (MatchedServices files, query, request and requirement rows), or,
	// for the export, the patterns and QoS, on the results of a query run through the screens.
	public class ResultTests
	{
		/// <summary>
		/// This is the root for the files the tests write and for the files read back after a page
		/// saves.
		/// </summary>
		static readonly string Xml = ConfigurationManager.AppSettings["XmlFilePath"];
		/// <summary>
		/// IDs are drawn from 10000–29999; a rerun that draws a used ID deletes the old rows before
		/// inserting.
		/// </summary>
		static readonly Random Rnd = new Random();
		/// <summary>
		/// It is set by Query and by the tests that make their own use case, and is read when
		/// opening the pre-request form.
		/// </summary>
		int uc;   // the use case of the query's request

		static void Write(string path, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Xml + path));
			File.WriteAllText(Xml + path, text);
		}

		/// <summary>
		/// Builds a detailed matched service. Its short description carries the query term "book",
		/// matched at 0.5, and its QoS facet wraps the given characteristic body.
		/// </summary>
		static string Service(long id, string name, string qos)
		{
			return "<MatchedService ServiceId=\"" + id + "\" ServiceName=\"" + name + "\" OverallMatchValue=\"0.8\"><Facet><FacetSpecificationData><Description><ServiceGoal>Sell books</ServiceGoal>"
				+ "<ServiceConsumers><Consumer>Reader</Consumer></ServiceConsumers><ShortServiceDescription>Customer orders a book<SingleTerm><QueryTerm QueryTerm=\"book\"><MatchTerm MatchValue=\"0.5\">book</MatchTerm></QueryTerm></SingleTerm></ShortServiceDescription>"
				+ "<LongServiceDescription>A shop of books</LongServiceDescription><ServiceOperations><Operation>order</Operation></ServiceOperations><ServiceRationale>Reading</ServiceRationale>"
				+ "<Assumptions><Business>Paid</Business><Technical>Online</Technical></Assumptions><PreConditions>In stock</PreConditions><PostConditions>Shipped</PostConditions><Miscellanous>none</Miscellanous>"
				+ "</Description></FacetSpecificationData></Facet><Facet><FacetSpecificationData><QoSSpec><QoSCharacteristic>" + qos + "</QoSCharacteristic></QoSSpec></FacetSpecificationData></Facet></MatchedService>";
		}

		/// <summary>
		/// The time to complete sits in MaxValue, in milliseconds, with MinValue left empty.
		/// </summary>
		static string Time(string ms)
		{
			return "<Name>performance</Name><Metrics><Metric><Name>MeanTimeToComplete</Name><MinValue></MinValue><MaxValue>" + ms + "</MaxValue><Unit>milliseconds</Unit></Metric></Metrics>";
		}

		// A query of a use-case request with two matched services (1500 ms and 3000 ms to complete) and a requirement
		// "complete in 2 seconds"; the query is reloaded from the request history, as a user would. Returns the query ID.
		int Query(Site site, out int req)
		{
			// Rnd.Next(20000) yields 0–19999, so both IDs fall in 10000–29999.
			int q = 10000 + Rnd.Next(20000);
			req = 10000 + Rnd.Next(20000);
			// Service IDs are q·10+1 and q·10+2, computed in long arithmetic; q = 12345 gives
			// 123451 and 123452.
			long s = q * 10L;
			Write("MatchedServices/Detailed/MatchedServices_" + q + ".xml", "<MatchedServices>" + Service(s + 1, "BookShop", Time("1500")) + Service(s + 2, "SlowShop", Time("3000")) + "</MatchedServices>");
			string basic = "";
			// The leading digit is turned into 1 or 2 by n[0] - '0', so the basic file's IDs match
			// the detailed file; Substring(1) gives the name.
			foreach (string n in new[] { "1BookShop", "2SlowShop" })
				basic += "<MatchedService><ServiceId>" + (s + n[0] - '0') + "</ServiceId><ServiceName>" + n.Substring(1) + "</ServiceName><ShortServiceDescription>Customer orders a book</ShortServiceDescription><OverallMatchValue>0.8</OverallMatchValue></MatchedService>";
			Write("MatchedServices/Basic/Basic_MatchedServices_" + q + ".xml", "<MatchedServices>" + basic + "</MatchedServices>");
			// The request's use case carries one performance requirement whose NFcID is req.
			Write("ServiceRequest/ServiceRequest_" + q + ".xml", "<ServiceRequest serviceRequestID=\"" + q + "\"><UseCase useCaseID=\"0\"><UseCaseName>Order</UseCaseName><Precis>A customer orders a book</Precis><Other>none</Other>"
				+ "<NonFunctReqs><NonFunctReq NFcID=\"" + req + "\" ReqType=\"PR\"><NonFunctDescription>Orders complete fast</NonFunctDescription></NonFunctReq></NonFunctReqs></UseCase></ServiceRequest>");
			Site.Sql("insert into domain (DomName) values (?)", "Shop " + q);
			Site.Sql("insert into system (SysName, DomID) select ?, DomID from domain where DomName = ?", "Shop " + q, "Shop " + q);
			// The use case hangs off the system row, which hangs off the domain row, all named
			// after q.
			Site.Sql("insert into usecase (UseCaseID, DomainName, UseCaseName, Author, Source, ProblemStmt, Precis, AddedValue, Justification, Preconditions, Assumptions, SuccessEnd, FailedEnd, `Trigger`, DateCreated, SysID)"
				+ " select 1, 'Shop', ?, 'admin', '', '', 'A customer orders a book', '', '', '', '', '', '', '', now(), SysID from system where SysName = ?", "Order " + q, "Shop " + q);
			// max picks the newest use case if an earlier run left one with the same name.
			uc = Convert.ToInt32(Site.Scalar("select max(UCID) from usecase where UseCaseName = ?", "Order " + q));
			// Rows left with the same IDs by an earlier run are removed, so the inserts below do
			// not collide.
			Site.Sql("delete from query where QueryID = ?", q);
			Site.Sql("delete from servicerequest where ServiceRequestID = ?", q);
			Site.Sql("delete from requirements where RequirementID = ?", req);
			Site.Sql("delete from mfitcriteria where RequirementID = ?", req);
			Site.Sql("delete from servicerequestwithreq where ServiceRequestID = ?", q);
			Site.Sql("insert into servicerequest (ServiceRequestID, Owner, UCID) values (?, 'admin', ?)", q, uc);
			Site.Sql("insert into query (QueryID, Owner, Type, Date, ServiceRequestID) values (?, 'admin', 'UseCase', now(), ?)", q, q);
			Site.Sql("insert into requirements (RequirementID, RType, TypeID, Description) values (?, 'PR', 7, 'Orders complete fast')", req);
			Site.Sql("insert into servicerequestwithreq values (?, ?)", q, req);
			// The fit criterion is at most 2 seconds, against the services' 1500 ms and 3000 ms.
			Site.Sql("insert into mfitcriteria (RequirementID, Characteristic, Dimension, `MaxValue`, MinValue, Unit) values (?, 'performance', 'MeanTimeToComplete', '2', '', 'seconds')", req);
			site.Get("/TelveVex/Request/ConstructQueryUC.aspx");
			// After decoding, &#39; becomes a quote, and the digits before the quote-and-paren
			// form the postback argument of the history row whose cell holds q.
			string row = Regex.Match(WebUtility.HtmlDecode(site.Html), "'(\\d+)'\\)[^>]*>\\s*<td[^>]*>" + q + "</td>").Groups[1].Value;
			site.Post("__EVENTTARGET", "RequestHistoryDataGrid1$PrettyDataGrid1", "__EVENTARGUMENT", row);
			return q;
		}

		[Fact]
		public void ServicesAreListedAndTheTickedOnesSaved()
		{
			var site = new Site().SignIn("admin", "admin");
			int req, q = Query(site, out req);
			site.Get("DiscoveredServices.aspx");
			Assert.Contains("There are 2 services", site.Html);
			// Only the BookShop row is ticked before saving.
			site.Post("ServiceDataGrid$ctl01$selectService", "on", "Save2", "Save");
			Assert.EndsWith("/Request/RefinedServices.aspx", site.Url.AbsolutePath);
			Assert.Contains("There are 1 services", site.Html);
			// The refined file holds only the ticked service.
			string refined = File.ReadAllText(Xml + "MatchedServices/Refined/RefinedServices_" + q + ".xml");
			Assert.Contains("BookShop", refined);
			Assert.DoesNotContain("SlowShop", refined);
		}

		[Fact]
		public void SavingWithNoServiceTickedSaysSo()
		{
			var site = new Site().SignIn("admin", "admin");
			int req, q = Query(site, out req);
			// No box is posted, so nothing is ticked.
			site.Get("DiscoveredServices.aspx").Post("Save2", "Save");
			Assert.Contains("There are no services selected", site.Html);
		}

		// From the use case's pre-request to the query's services (Services button) and the matching view of one of them.
		[Fact]
		public void AServicesMatchingViewShowsTheMatchedTerms()
		{
			var site = new Site().SignIn("admin", "admin");
			int req, q = Query(site, out req);
			// This is checked before any service has been chosen.
			Assert.Contains("Not available!", site.Get("TermsMatching.aspx").Html);   // no service chosen yet
			string detailed = Xml + "MatchedServices/Detailed/MatchedServices_" + q + ".xml";   // the service matched the requirement
			// The requirement is linked inside the short description, and the compound term
			// "Order" is matched to "Sell books" in the goal.
			File.WriteAllText(detailed, File.ReadAllText(detailed).Replace("</SingleTerm></ShortServiceDescription>", "</SingleTerm><NonFunctReq NonFunctReqId=\"" + req + "\" /></ShortServiceDescription>")
				.Replace("Sell books</ServiceGoal>", "Sell books<CompoundTerm><QueryTerm QueryTerm=\"Order\"><MatchTerm MatchValue=\"0.5\">Sell books</MatchTerm></QueryTerm></CompoundTerm></ServiceGoal>"));
			// The request start form is reached through the use case's pre-request start form,
			// then the Services image button is pressed.
			site.Get("../PreRequest/StartForm.aspx?triggerForPreEddie=UseCase&ucid=" + uc).Get("../Request/RequestStartForm.aspx").Post("Services.x", "1", "Services.y", "1");
			// The first row's link opens that service's matching view.
			site.Post("__EVENTTARGET", "ServiceDataGrid$ctl01$ctl00");
			Assert.EndsWith("/Request/ViewServiceMatching.aspx", site.Url.AbsolutePath);
			site.Get("Content.aspx");
			Assert.EndsWith("/Request/ServiceMatching_Basics.aspx", site.Url.AbsolutePath);
			Assert.Contains("BookShop", site.Html);
			string mark = "<font color = green ><b>book</b></font>";
			Assert.Contains("A customer orders a " + mark, site.Html);   // the use case's precis
			Assert.Contains("Customer orders a " + mark, site.Html);     // the service's description
			// q follows "Order" because the use case is named "Order " + q.
			Assert.Contains("<font color = green ><b>Order</b></font> " + q, site.Html);   // a goal's compound term, with no single terms
			Assert.Contains("<font color = red ><b>Sell books</b></font>", site.Html);
			// bprecis selects the precis part, and TermsMatching then lists each original term
			// beside its matched term.
			site.Post("bprecis.x", "1", "bprecis.y", "1").Get("TermsMatching.aspx");
			// Newlines are removed so that .* can span the two lines.
			Assert.Matches("oriTerm\">book<br>.*specTerm\">book<br>", site.Html.Replace("\n", ""));
			Assert.Contains("Orders complete fast", site.Get("ViewRequirementsMatching.aspx").Html);
			// Posting the first link in the requirements grid deletes that requirement from the
			// view.
			site.Post("__EVENTTARGET", Regex.Match(site.Html, "AllReqDataGrid1\\$PrettyDataGrid1\\$ctl\\d+\\$ctl\\d+").Value);   // its delete link
			Assert.DoesNotContain("Orders complete fast", site.Html);
		}

		// The export: the offline service browser workbook (a text file of CSV sheets with the stand-in provider) is downloaded,
		// for a use case made through the screens (normal course left empty) and queried through the bridge over the shipped services.
		[Fact]
		public void TheServicesAreExportedToTheOfflineServiceBrowser()
		{
			// 32 characters, plus 55 × 4, plus 3 = 255.
			string precis = "The traveller books a hotel room" + string.Concat(Enumerable.Repeat(" the", 55)) + " an";   // 255 characters: one piece of the sheet
			Site site = new QueryTests().ScreenUseCaseQueryPage().Post("PosSelection", "Noun", "MaxResults", "20", "Precis", precis, "TBoxActors", "Customer.", "Save2", "Save");
			// The Export image button returns a text download instead of a page.
			site.Get("DiscoveredServices.aspx").Post("Export.x", "1", "Export.y", "1");
			string[] lines = site.Html.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal("[ServiceRequest]", lines[0]);
			Assert.Contains(lines, l => l.StartsWith("\"101\",\"HotelRoomBooking\",") && l.Contains("\"The hotel publishes its free rooms\",\"The booking system of the hotel is online\","));
			Assert.Contains("\"101\",\"Book a room\"", lines);
			Assert.Contains(lines, l => l.StartsWith("\"103\",\"WeatherForecast\","));
			// The use case row starts with its ID, domain and name, then author Ann, source
			// Interviews and empty fields.
			Assert.Matches("\"1\",\"dom\\w+\",\"UC \\w+\",\"Ann\",\"Interviews\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",", site.Html);
			Assert.Contains("\"" + precis + "\"", site.Html);
			Assert.DoesNotContain("<html", site.Html);
		}

		// A pattern that the matching found for a use case's query is kept and viewed with its services, and one service's
		// goal and description are added to the use case of the revised service request.
		[Fact]
		public void AChosenPatternRevisesTheServiceRequest()
		{
			// The first pattern found by the pattern query is ticked and saved.
			Site site = new QueryTests().PatternQuery().Get("PatternMatching.aspx").Post("PatternDataGrid$ctl01$selectPattern", "on", "Save2.x", "1", "Save2.y", "1");
			Assert.EndsWith("/Request/RefinedPatterns.aspx", site.Url.AbsolutePath);
			Assert.Contains("There are 1 pattern(s)", site.Html);
			// The first row's link opens the pattern with its services.
			site.Post("__EVENTTARGET", Regex.Match(site.Html, "PatternDataGrid\\$ctl01\\$ctl\\d+").Value);
			Assert.Contains("Reserves a hotel room", site.Html);
			// The revised file is named after the service request, which is looked up from the
			// query ID shown on the page.
			object sr = Site.Scalar("select ServiceRequestID from query where QueryID = ?", Regex.Match(site.Html, "id=\"QueryID\">(\\d+)<").Groups[1].Value);
			// One service is ticked, and its goal and description are added to the existing
			// request.
			site.Post("ServiceDataGrid$ctl01$selectService", "on", "RadioButtonList1", "Adding to the Service Request", "Save2.x", "1", "Save2.y", "1");
			Assert.EndsWith("/Request/SuccessPattern.aspx", site.Url.AbsolutePath);
			string revised = File.ReadAllText(Xml + "RevisedServiceRequest/ServiceRequest_" + sr + ".xml");
			Assert.Matches("<UseCaseName>UC \\w+\\. Book a hotel room</UseCaseName>", revised);
			Assert.Contains("by cardReserves a hotel room </Precis>", revised);
			Assert.Matches("<Actors>Customer\\.\\r?\\nRegular customer\\.</Actors>", revised);   // the service's consumer Customer is one of them
			// replacing the request, with no service ticked: the use case keeps its actors
			site.Get("ViewPatternMatching.aspx").Post("RadioButtonList1", "Generating New Service Request", "Save2.x", "1", "Save2.y", "1");
			// The actors still include Customer, as the first save left them.
			Assert.Matches("<Actors>Customer\\.\\r?\\nRegular customer\\.</Actors>", File.ReadAllText(Xml + "RevisedServiceRequest/ServiceRequest_" + sr + ".xml"));
		}

		// Services of a decomposed use-case request: one query per sub-request, listed together and saved per query.
		[Fact]
		public void ServicesOfADecomposedRequestAreListedAndSavedPerQuery()
		{
			// A unique name keeps this test's system and use case apart from other runs.
			string name = "UC " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Site.Sql("insert into system (SysName) values (?)", name);
			Site.Sql("insert into usecase (UseCaseID, DomainName, UseCaseName, Precis, SysID) select 1, 'ResultDom', ?, 'The clerk books a hotel room', SysID from system where SysName = ?", name, name);
			uc = Convert.ToInt32(Site.Scalar("select UCID from usecase where UseCaseName = ?", name));
			// These fields tick the use case name and precis on the pre-request form; the loop
			// adds one requirement box per row.
			var fields = new System.Collections.Generic.List<string> { "cbUCName", "on", "cbPrecis", "on", "Save2", "Save" };
			// Both requirement IDs r and r+1 are cleared before they are inserted.
			int r = 10000 + Rnd.Next(20000);
			Site.Sql("delete from requirements where RequirementID in (?, ?)", r, r + 1);
			string[] reqs = { "The hotel room is booked", "The flight ticket is issued" };
			for (int i = 0; i < reqs.Length; i++, r++)
			{
				Site.Sql("insert into requirements (RequirementID, RType, TypeID, Description) values (?, 'FR', ?, ?)", r, i + 1, reqs[i]);
				Site.Sql("insert into reqwithinuc values (?, ?)", r, uc);
				// Requirement rows are named ctl01 and ctl02 in insertion order.
				fields.AddRange(new[] { "FRDataGrid$ctl0" + (i + 1) + "$selectFReq", "on" });
			}
			var site = new Site().SignIn("admin", "admin").Get("PreRequest/StartForm.aspx?triggerForPreEddie=UseCase&domName=ResultDom&sysName=" + Uri.EscapeDataString(name) + "&ucid=" + uc);
			site.Get("ContentPreRequest.aspx").Post(fields.ToArray());
			site.Get("StartForm.aspx").Post("CreateRequest", "x").Get("Content.aspx");
			// DecomposeCheckBox makes the request split into sub-requests, with one query each.
			site.Post("PosSelection", "Noun", "MaxResults", "20", "Precis", "The clerk books a hotel room", "DecomposeCheckBox", "on", "Save2", "Save");
			site.Get("RequestStartForm.aspx").Post("Services.x", "1", "Services.y", "1");
			Assert.EndsWith("/Request/DiscoveredMultipleServices.aspx", site.Url.AbsolutePath);
			// The page shows the query IDs as a span holding "NtoM", and both ends are captured.
			string[] range = Regex.Match(site.Html, "Query <span id=\"QueryID\">(\\d+)to(\\d+)<").Groups.Cast<Group>().Skip(1).Select(g => g.Value).ToArray();
			Assert.Contains("HotelRoomBooking", site.Html);
			Assert.Contains("FlightTicketPurchase", site.Html);
			int listed = int.Parse(Regex.Match(site.Html, "There are (\\d+) services").Groups[1].Value);
			// Every listed service's box is ticked.
			var ticks = Regex.Matches(site.Html, "name=\"(ServiceDataGrid\\$ctl\\d+\\$selectService)\"").Cast<Match>().SelectMany(m => new[] { m.Groups[1].Value, "on" });
			site.Post(ticks.Concat(new[] { "Save2", "Save" }).ToArray());
			Assert.EndsWith("/Request/RefinedMultipleServices.aspx", site.Url.AbsolutePath);
			Assert.Contains("There are " + listed + " services", site.Html);
			// Each query in the range has to get its own refined file.
			for (int id = int.Parse(range[0]); id <= int.Parse(range[1]); id++)
				Assert.True(File.Exists(Xml + "MatchedServices/Refined/RefinedServices_" + id + ".xml"));
		}

		// A stored service description (where the registry and bridge stand-ins read) with its time to complete in a QoS facet.
		static string Stored(long id, string name, string ms)
		{
			// Writes into the Registry folder and returns the full path so the test can delete the
			// file afterwards.
			Write("Registry/Service_" + id + ".xml", "<CompleteService><ServiceId>" + id + "</ServiceId><ServiceName>" + name + "</ServiceName><Facet><FacetType>ServiceSpec</FacetType><FacetSpecificationData><Description>"
				+ "<ShortServiceDescription>Customer orders a book</ShortServiceDescription></Description></FacetSpecificationData></Facet><Facet><FacetType>QoS</FacetType><FacetSpecificationData><QoSSpec><QoSCharacteristic>" + Time(ms) + "</QoSCharacteristic></QoSSpec></FacetSpecificationData></Facet></CompleteService>");
			return Xml + "Registry/Service_" + id + ".xml";
		}

		// A use-case request with a requirement "complete in 2 seconds", queried through the search bridge over two stored
		// services (1500 ms and 3000 ms to complete); the requirement's services are filtered by their QoS.
		[Fact]
		public void ARequirementsServicesAreFilteredByQoSInItsUnit()
		{
			string name = "UC " + Guid.NewGuid().ToString("N").Substring(0, 8);
			int req = 10000 + Rnd.Next(20000);
			// Service IDs are req·10+1 and req·10+2.
			string[] files = { Stored(req * 10L + 1, "BookShop", "1500"), Stored(req * 10L + 2, "SlowShop", "3000") };
			try
			{
				Site.Sql("insert into system (SysName) values (?)", name);
				Site.Sql("insert into usecase (UseCaseID, DomainName, UseCaseName, Precis, SysID) select 1, 'ResultDom', ?, 'A customer orders a book', SysID from system where SysName = ?", name, name);
				uc = Convert.ToInt32(Site.Scalar("select UCID from usecase where UseCaseName = ?", name));
				Site.Sql("delete from requirements where RequirementID = ?", req);
				Site.Sql("delete from mfitcriteria where RequirementID = ?", req);
				Site.Sql("insert into requirements (RequirementID, RType, TypeID, Description) values (?, 'PR', 7, 'Orders complete fast')", req);
				Site.Sql("insert into reqwithinuc values (?, ?)", req, uc);
				Site.Sql("insert into mfitcriteria (RequirementID, Characteristic, Dimension, `MaxValue`, MinValue, Unit) values (?, 'performance', 'MeanTimeToComplete', '2', '', 'seconds')", req);
				var site = new Site().SignIn("admin", "admin").Get("PreRequest/StartForm.aspx?triggerForPreEddie=UseCase&domName=ResultDom&sysName=" + Uri.EscapeDataString(name) + "&ucid=" + uc);
				// The requirement row is ticked along with the use case name and precis.
				site.Get("ContentPreRequest.aspx").Post("cbUCName", "on", "cbPrecis", "on", "NFRDataGrid$ctl01$selectNFReq", "on", "Save2", "Save");
				site.Get("StartForm.aspx").Post("CreateRequest", "x").Get("Content.aspx").Post("PosSelection", "Noun", "MaxResults", "20", "Precis", "A customer orders a book", "Save2", "Save");
				// The first requirement row's link opens the QoS filter page.
				site.Get("NFR.aspx").Post("__EVENTTARGET", "AllNFReqDataGrid1$PrettyDataGrid1$ctl01$ctl00");
				Assert.EndsWith("/Request/filterReq.aspx", site.Url.AbsolutePath);
				// 1500 ms is stored as "1.5 seconds", within the 2-second maximum, so the service
				// is Satisfied; 3000 ms becomes "3 seconds" and is Unsatisfied.
				Assert.Equal("Satisfied", Site.Scalar("select Satisfaction from servicereqlink where ServiceID = ? and RequirementID = ? and QoSValue = '1.5 seconds'", req * 10L + 1, req));
				Assert.Equal("Unsatisfied", Site.Scalar("select Satisfaction from servicereqlink where ServiceID = ? and RequirementID = ? and QoSValue = '3 seconds'", req * 10L + 2, req));
			}
			finally { foreach (string f in files) File.Delete(f); }
		}
	}
}

/*
 * Drives four request-site pages that no menu links, each through a Site signed in as admin.
 * Before requesting a page, each test writes or edits the XML files that page reads, then checks
 * fragments of the returned HTML. Write puts a file at a fixed path under the XmlFilePath setting
 * and replaces any file already there. The semantic search test rewrites SampleServices.xml in
 * place and puts the saved original text back in a finally block.
 */
using System;
using System.Configuration;
using System.IO;
using Xunit;

namespace TelveVex.Tests
{
	// Pages of TelveVex.Request that no menu links (/Request/...): registry picker, analogy response, semantic search, QoS metric conversion.
	public class ExtraPagesTests
	{
		static void Write(string path, string xml)
		{
			// The setting is joined to path by plain concatenation, so it has to end with a path
			// separator for the file to land inside it.
			path = ConfigurationManager.AppSettings["XmlFilePath"] + path;
			// The folder chain is created first because File.WriteAllText fails when the directory
			// does not exist.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, xml);
		}

		[Fact]
		public void ChosenRegistryAndPropertyAreShownOnSave()
		{
			// These are the postback names of the check boxes in row ctl01 of the registry grid
			// and the property grid, as the page posts them.
			string reg = "PrettyDataGrid1$ctl01$CheckBox1", prop = "PrettyDataGrid2$ctl01$cbSelectDelete";
			// Before any registry is chosen, the page shows this prompt instead of requirements.
			Site s = new Site().SignIn("admin", "admin").Get("Request/Registry.aspx");
			Assert.Contains("Please select an registry to view related requirements!", s.Html);
			// The posts tick the registry, select row 0 of the first grid, tick the property, then
			// press the Save2 image button with the .x/.y pair a browser sends. The registry box
			// is posted as "on" every time because an unticked box is left out of the form, and
			// the page would read it as cleared.
			s.Post("__EVENTTARGET", reg, reg, "on").Post("__EVENTTARGET", "PrettyDataGrid1", "__EVENTARGUMENT", "0", reg, "on")
				.Post("__EVENTTARGET", prop, reg, "on", prop, "on").Post(reg, "on", prop, "on", "Save2.x", "1", "Save2.y", "1");
			// Both the chosen registry and the chosen property are printed, each followed by a
			// <br>.
			Assert.Contains("RegistryID: 1, RegistryType: SeCSE federations (local)<br>PropertyID: 1, PropertyName: Location, PropertyValue: local<br>", s.Html);
			// in a new visit, the chosen registry unticked, then a property ticked: the registry has to be ticked first
			s = new Site().SignIn("admin", "admin").Get("Request/Registry.aspx").Post("__EVENTTARGET", reg, reg, "on")
				.Post("__EVENTTARGET", "PrettyDataGrid1", "__EVENTARGUMENT", "0", reg, "on").Post("__EVENTTARGET", reg).Post("__EVENTTARGET", prop, prop, "on");
			// Ticking a property while no registry is ticked gives this message instead of a
			// selection.
			Assert.Contains("Please select a registry first!", s.Html);
		}

		[Fact]
		public void AnalogyResponseShowsTargetAndSourceWithMatchedTermsHighlighted()
		{
			// A fresh GUID in the target description ties the page's output to this run's file.
			string id = Guid.NewGuid().ToString("N");
			// The target has a description and one normal-course action, which the page shows
			// beside the matched source.
			Write("Query/Antique/AntiqueQuery_1.xml", "<AntiqueRequest><Target><TargetDescription>Driver " + id + " reserves a space</TargetDescription>" +
				"<TargetNormalCourse><Action ActionId=\"1\">The driver asks for a space</Action></TargetNormalCourse></Target></AntiqueRequest>");
			// Each item pairs a target term and its match property with the source word it
			// matched, at match value 0.7.
			string item = "<TargetItem><MatchProperty>{0}</MatchProperty><Term>{1}</Term><Description/><SourceItem MatchValue=\"0.7\">{2}</SourceItem></TargetItem>";
			// The single source's covered text "guest books a room" holds the three matches
			// driver→guest, reserves→books and space→room.
			Write("MatchedServices/Detailed/Antique/AntiqueMatchedServices_1.xml", "<AntiqueResponse><MatchedSources><MatchedSource><SourceName>Hotel " + id +
				"</SourceName><SourceDescription><Text>A guest books a room at the desk.</Text><MatchedPredicates><MatchedPredicate>" +
				"<SourceTextCovered>guest books a room</SourceTextCovered><MatchType>SemanticSimilarity</MatchType><MatchValue>0.8</MatchValue>" +
				string.Format(item, "Object1", "driver", "guest") + string.Format(item, "Predicate_Value", "reserves", "books") +
				string.Format(item, "Object2", "space", "room") + "</MatchedPredicate></MatchedPredicates></SourceDescription></MatchedSource></MatchedSources></AntiqueResponse>");
			Site s = new Site().SignIn("admin", "admin").Get("Request/DisplayAntiqueResponse.aspx");
			Assert.Contains("Driver " + id + " reserves a space", s.Html);
			Assert.Contains("<div class=\"panelHeaderSource\">Hotel " + id + "</div>", s.Html);
			// The covered phrase is wrapped in a highlightPhrase span. Object words and the
			// predicate word get separate source classes, and the trailing </a> shows the phrase
			// sits inside a link.
			Assert.Contains("<span class=highlightPhrase><span class=highlightObjectSource>guest</span> <span class=highlightPredicateValueSource>books</span> a " +
				"<span class=highlightObjectSource>room</span></span></a> at the desk.", s.Html);
			// The target's predicate term is highlighted with the target class in the page's
			// explanatory sentence.
			Assert.Contains("to specify the <span class=highlightPredicateValueTarget>reserves</span> behaviour", s.Html);
		}

		[Fact]
		public void SemanticSearchKeepsTheServiceThatSharesFourWordsWithTheQuery()
		{
			Site s = new Site().SignIn("admin", "admin").Get("Request/SemanticSE.aspx").Post("TextBox1", "driver books a parking space in a car park for an event", "Button1", "Search");
			Assert.Contains("<br>2: 2.82842712474619<br>", s.Html);   // car park booking (data/SampleServices.xml): car, park, driver, space
			// each other service is scored beside service 30 (events planned in a city), which shares "event" with the query
			Assert.Contains("query_1<br>... score: 1.41421356237309 belongs to 1<br>... score: 0.707106781186547 belongs to 30<br>", s.Html);
			// service 1 shares "driver" with the query as service 30 shares "event": both are listed
			s.Get("SemanticSE.aspx").Post("TextBox1", "driver event", "Button1", "Search");
			// With one shared word each, both services tie at the same score, and service 30 is
			// printed before service 1.
			Assert.Contains("query_1<br>... score: 0.707106781186547 belongs to 30<br>... score: 0.707106781186547 belongs to 1<br>", s.Html);
		}

		// A service without a description is left out; a registry without services gives no scores.
		[Fact]
		public void SemanticSearchPassesOverEmptyDescriptionsAndAnEmptyRegistry()
		{
			// The original text is kept so the finally block can restore the shared file even when
			// an assertion fails.
			string path = ConfigurationManager.AppSettings["XmlFilePath"] + "SampleServices.xml", services = File.ReadAllText(path);
			try
			{
				// Service 33, with an empty Description, is appended before the closing tag; the
				// top score for service 2 must stay unchanged.
				File.WriteAllText(path, services.Replace("</Services>", "<Service id=\"33\"><ServiceName>blank</ServiceName><WSDL>w</WSDL><Description></Description><Domain>d</Domain></Service></Services>"));
				Site s = new Site().SignIn("admin", "admin").Get("Request/SemanticSE.aspx").Post("TextBox1", "driver books a parking space in a car park for an event", "Button1", "Search");
				Assert.Contains("<br>2: 2.82842712474619<br>", s.Html);
				// With no services at all, the search still renders its form (TextBox1) but prints
				// no scores.
				File.WriteAllText(path, "<?xml version=\"1.0\"?><Services />");
				s.Get("SemanticSE.aspx").Post("TextBox1", "driver books a parking space", "Button1", "Search");
				Assert.Contains("id=\"TextBox1\"", s.Html);
				Assert.DoesNotContain("score", s.Html);
			}
			finally { File.WriteAllText(path, services); }
		}

		[Fact]
		public void QoSSpecOfMatchedServiceIsConvertedToAvailability()
		{
			// The template's placeholders are characteristic name, metric name, maximum value and
			// unit.
			string metric = "<QoSCharacteristic><Name>{0}</Name><Metrics><Metric><Name>{1}</Name><MaxValue>{2}</MaxValue><Unit>{3}</Unit></Metric></Metrics></QoSCharacteristic>";
			// The matched service has a description facet and a QoS facet in the qosont namespace.
			// Its mean time between failures is 42 days and its mean time to repair is 1 hour.
			Write("MatchedServices/Detailed/MatchedServices_2366.xml", "<MatchedServices><MatchedService ServiceId=\"11625742260313957\">" +
				"<Facet><FacetSpecificationData><Description>signature</Description></FacetSpecificationData></Facet><Facet><FacetSpecificationData>" +
				"<QoSSpec xmlns=\"urn:uk.ac.fenvotec.comp.qosont\">" + string.Format(metric, "reliability", "MeanTimeBetweenFailures", 42, "days") +
				string.Format(metric, "maintainability", "MeanTimeToRepair", 1, "hours") + "</QoSSpec></FacetSpecificationData></Facet></MatchedService></MatchedServices>");
			Site s = new Site().SignIn("admin", "admin").Get("Request/WebForm1.aspx");
			// 42 days × 24 = 1008 hours; with 1 hour to repair this gives 1008 / 1009 ≈ 0.99901.
			// StartsWith is used because the response body begins with the figure.
			Assert.StartsWith("99.9", s.Html);   // 42 days up, 1 hour down: 1008 / 1009
		}
	}
}

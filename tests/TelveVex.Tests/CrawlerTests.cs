using System;
using System.Configuration;
using System.Data.Odbc;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using ClassComponents;
using Xunit;

namespace TelveVex.Tests
{
	// The Crawler site (/Crawler): rules, rule wizard, taxonomy, and the crawl of the registry stand-in.
	public class CrawlerTests
	{
		static readonly string Root = (Environment.GetEnvironmentVariable("TV_URL") ?? "http://127.0.0.1:8480") + "/Crawler/";

		static Site Go(Site s, string path) { return s.Get(Root + path); }

		static string Scalar(string sql, params object[] values) { return Convert.ToString(Site.Scalar(sql, values)); }

		// Wizard step 1 (name, facet, path) and Next.
		static Site WizardStep1(string name, string path, string facet = "ServiceSpecification")
		{
			return Go(new Site(), "CrawlerRuleWizard.aspx").Post("Wizard1$txtName", name, "Wizard1$dropFacet", facet,
				"Wizard1$txtPath", path, "Wizard1$StartNavigationTemplateContainerID$StartNextButton", "Next");
		}

		static string RowLink(Site s, string name, string button)
		{
			return Regex.Match(s.Html, ">" + name + "</td>.*?__doPostBack\\(&#39;([^&]*" + button + ")&#39;", RegexOptions.Singleline).Groups[1].Value;
		}

		[Fact]
		public void WizardAddsARuleThatIsEditedAndDeleted()
		{
			string name = "rule" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Site s = WizardStep1(name, "/ServiceName");
			s.Post("__EVENTTARGET", "Wizard1$RadioButtonListTypeOfCheck$4", "Wizard1$RadioButtonListTypeOfCheck", "keyword");
			s.Post("Wizard1$RadioButtonListTypeOfCheck", "keyword", "Wizard1$dropKeyword", "match any word", "Wizard1$txtKeywords", "Hotel\r\nInn",
				"Wizard1$StepNavigationTemplateContainerID$StepNextButton", "Next");
			s.Post("Wizard1$txtWeight", "2", "Wizard1$CheckBoxActive", "on", "Wizard1$StepNavigationTemplateContainerID$StepNextButton", "Next");
			s.Post("Wizard1$ListBoxRuleTrue", "2", "Wizard1$FinishNavigationTemplateContainerID$FinishButton", "Save");
			Assert.EndsWith("/CrawlerAddRuleSuccess.aspx", s.Url.AbsolutePath);
			string id = Scalar("select RuleID from crawler_rules where Name = ? and TypeOfRule = 4 and Weight = 2", name);
			Assert.Equal("1", Scalar("select HowItAffects from crawler_mapping where RuleID = ? and ClassID = 2", id));

			Go(s, "CrawlerRules.aspx").Post("__EVENTTARGET", RowLink(s, name, "editButton"));
			Assert.Contains("RuleID=" + id, s.Url.Query);
			// meanwhile a second user opens another rule for editing; the first user's save still goes to the first rule
			Site.Sql("insert into crawler_rules (Name, Facet, Path, TypeOfRule, Operator, Value1, Value2, Weight) values ('other', 'ServiceSpecification', '/ServiceName', 4, 'match any word', 'Inn', '', 1)");
			string other = Scalar("select max(RuleID) from crawler_rules where Name = 'other'");
			Go(new Site(), "EditRule.aspx?mode=edit&RuleID=" + other);
			s.Post("dropFacet", "ServiceSpecification", "RadioButtonListTypeOfCheck", "keyword", "dropKeyword", "match all words", "txtKeywords", "Hotel",
				"txtWeight", "3", "CheckBoxActive", "on", "ListBoxRuleFalse", "4", "Submit.x", "1", "Submit.y", "1");
			string otherAfter = Scalar("select concat(Name, ' ', Operator, ' ', Weight) from crawler_rules where RuleID = ?", other);
			Site.Sql("delete from crawler_rules where RuleID = ?", other);
			Site.Sql("delete from crawler_mapping where RuleID = ?", other);
			Assert.Equal("other match any word 1", otherAfter);
			Assert.EndsWith("/CrawlerRules.aspx", s.Url.AbsolutePath);
			Assert.Equal("match all words 3", Scalar("select concat(Operator, ' ', Weight) from crawler_rules where RuleID = ?", id));
			Assert.Equal("4:0", Scalar("select group_concat(concat(ClassID, ':', HowItAffects)) from crawler_mapping where RuleID = ?", id));

			s.Post("__EVENTTARGET", RowLink(s, name, "deleteButton"));
			Assert.DoesNotContain(name, s.Html);
			Assert.Equal("0", Scalar("select count(*) from crawler_rules where RuleID = ?", id));
			Assert.Equal("0", Scalar("select count(*) from crawler_mapping where RuleID = ?", id));
		}

		[Fact]
		public void TaxonomyAddsEditsAndDeletesAClass()
		{
			string name = "class" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Site s = Go(new Site(), "Taxonomy.aspx").Post("AddClass.x", "1", "AddClass.y", "1");
			s.Post("FormView1$ClassBox", name, "FormView1$NotesBox", "test", "__EVENTTARGET", "FormView1$InsertButton");
			Assert.Contains(">" + name + "</td>", s.Html);
			s.Post("__EVENTTARGET", RowLink(s, name, "EditButton"));
			string box = Regex.Match(s.Html, "name=\"([^\"]*ClassBox)\"").Groups[1].Value;
			s.Post(box, name + "x", box.Replace("ClassBox", "NotesBox"), "notes", "__EVENTTARGET", box.Replace("ClassBox", "LinkButton1"));
			Assert.Equal("notes", Scalar("select Notes from crawler_taxonomy where Class = ?", name + "x"));
			s.Post("__EVENTTARGET", RowLink(s, name + "x", "LinkButton2"));
			Assert.DoesNotContain(name, s.Html);
			Assert.Equal("0", Scalar("select count(*) from crawler_taxonomy where Class like ?", name + "%"));
		}

		[Fact]
		public void WizardRefusesAnInvalidXPath()
		{
			Site s = WizardStep1("bad" + Guid.NewGuid().ToString("N").Substring(0, 8), "/ServiceName[");
			Assert.Contains("Step 1 of 4", s.Html);
			Assert.Contains("The XPath you typed is not valid!", s.Html);
		}

		// Two services stored in the registry stand-in beside the shipped ones; two positive rules of a new class (a keyword
		// rule whose keywords come from a textarea, and an existence rule on a facet) hold for the first. While the crawl
		// runs, a class added on Taxonomy.aspx and then a rule added in the wizard are taken up by the next passes.
		[Fact]
		public void CrawlClassifiesTheRegistryServicesByTheRules()
		{
			string id = Guid.NewGuid().ToString("N").Substring(0, 8), cls = "crawl" + id;
			string dir = ConfigurationManager.AppSettings["XmlFilePath"] + "Registry/";
			Directory.CreateDirectory(dir);
			File.WriteAllText(dir + "Hotel" + id + ".xml", "<CompleteService><ServiceId>" + id + "</ServiceId><ServiceName>Hotel" + id + "</ServiceName>" +
				"<Facet><LanguageSpecificSpecification><FacetType>Commercial</FacetType><Price>9</Price></LanguageSpecificSpecification></Facet></CompleteService>");
			File.WriteAllText(dir + "Weather" + id + ".xml", "<CompleteService><ServiceId>" + id + "</ServiceId><ServiceName>Weather" + id + "</ServiceName></CompleteService>");
			Site.Sql("delete from crawler_mapping");
			Site.Sql("delete from crawler_rules");
			Site.Sql("insert into crawler_taxonomy (Class, Notes) values (?, '')", cls);
			string classId = Scalar("select ClassID from crawler_taxonomy where Class = ?", cls);
			string rules = "insert into crawler_rules (Name, Facet, Path, TypeOfRule, Operator, Value1, Value2, Multiple, MultiIdentifier, Active, Weight) values (?, ?, ?, ?, ?, ?, '', 0, 0, 1, 1)";
			Site.Sql(rules, "kw" + id, "ServiceSpecification", "/ServiceName", 4, "match any word", "Hotel" + id + "\r\nInn" + id);
			Site.Sql(rules, "ex" + id, "Commercial", "/Price", 0, "", "Yes");
			Site.Sql("insert into crawler_mapping (RuleID, ClassID, HowItAffects) select RuleID, ?, 1 from crawler_rules where Name like ?", classId, "%" + id);
			try
			{
				// a restart of the Crawler site starts a crawl at its first request, which opens the home page once the host has unloaded the old one
				File.SetLastWriteTimeUtc(ConfigurationManager.AppSettings["AppPath"] + "../Crawler/Web.config", DateTime.UtcNow);
				Thread.Sleep(3000);
				string weight = "select WeightNormalized from crawler_weighting w, crawler_services s where w.ServiceID = s.ServiceID and ClassID = ? and s.Name = ?";
				Site home = new Site();
				for (int i = 0; i < 60 && Scalar(weight, classId, "Weather" + id) == ""; i++) { Go(home, ""); Thread.Sleep(1000); }
				Assert.Contains("Crawled services", home.Html);
				Assert.Equal("1", Scalar(weight, classId, "Hotel" + id));
				Assert.Equal("0.25", Scalar(weight, classId, "Weather" + id));
				Assert.Equal("0.5", Scalar(weight, classId, "HotelRoomBooking"));   // the shipped service's Commercial facet has a Price
				GranularityManager gm = new GranularityManager("UseCase");
				gm.DecomposeRequired();
				Assert.Equal(cls, gm.getRegistryGranularity());

				// a class added on Taxonomy.aspx (no rule changed) is weighed for every service at the next pass
				Go(new Site(), "Taxonomy.aspx").Post("AddClass.x", "1", "AddClass.y", "1").Post("FormView1$ClassBox", cls + "b", "FormView1$NotesBox", "", "__EVENTTARGET", "FormView1$InsertButton");
				string added = Scalar("select ClassID from crawler_taxonomy where Class = ?", cls + "b"), services = Scalar("select count(*) from crawler_services");
				for (int i = 0; i < 90 && Scalar("select count(*) from crawler_weighting where ClassID = ?", added) != services; i++) Thread.Sleep(1000);
				Assert.Equal(services, Scalar("select count(*) from crawler_weighting where ClassID = ?", added));
				Assert.Equal("0.25", Scalar(weight, classId, "Weather" + id));

				// a rule added in the wizard, more than one operation in the Signature facet (weight 2), widens the class's range to -4..4
				Site s = WizardStep1("sig" + id, "/Operation", "Signature");
				s.Post("__EVENTTARGET", "Wizard1$RadioButtonListTypeOfCheck$2", "Wizard1$RadioButtonListTypeOfCheck", "cardinality");
				s.Post("Wizard1$RadioButtonListTypeOfCheck", "cardinality", "Wizard1$dropCardinality", "more than", "Wizard1$txtCardinality", "1",
					"Wizard1$StepNavigationTemplateContainerID$StepNextButton", "Next");
				s.Post("Wizard1$txtWeight", "2", "Wizard1$CheckBoxActive", "on", "Wizard1$StepNavigationTemplateContainerID$StepNextButton", "Next");
				s.Post("Wizard1$ListBoxRuleTrue", classId, "Wizard1$FinishNavigationTemplateContainerID$FinishButton", "Save");
				string formula = weight.Replace("WeightNormalized", "Formula");
				for (int i = 0; i < 90 && !Scalar(formula, classId, "HotelRoomBooking").Contains("sig" + id); i++) Thread.Sleep(1000);
				Assert.Equal("0.75", Scalar(weight, classId, "HotelRoomBooking"));   // three operations: -1 + 1 + 2 = 2
				Assert.Equal("0.25", Scalar(weight, classId, "WeatherForecast"));    // one operation: -1 + 1 - 2 = -2

				// the class deleted on Taxonomy.aspx once the pass has ended takes its weights with it, and the registry's granularity is read without it
				for (int i = 0; i < 30 && Scalar("select count(*) from crawler_weighting") != Scalar("select count(*) from crawler_services, crawler_taxonomy"); i++) Thread.Sleep(1000);
				Site t = Go(new Site(), "Taxonomy.aspx");
				t.Post("__EVENTTARGET", RowLink(t, cls, "LinkButton2"));
				Assert.Equal("0", Scalar("select count(*) from crawler_weighting where ClassID = ?", classId));
				new GranularityManager("UseCase").DecomposeRequired();
			}
			finally
			{
				// a second restart ends the crawl, which would otherwise weigh the services again for the class deleted below
				File.SetLastWriteTimeUtc(ConfigurationManager.AppSettings["AppPath"] + "../Crawler/Web.config", DateTime.UtcNow);
				Thread.Sleep(3000);
				foreach (string name in new[] { "Hotel", "Weather" })
				{
					File.Delete(dir + name + id + ".xml");
					File.Delete(ConfigurationManager.AppSettings["AppPath"] + "../Crawler/Services/" + name + id + "_" + id + ".xml");
				}
				Site.Sql("delete from crawler_mapping where ClassID = ?", classId);
				Site.Sql("delete from crawler_rules where Name like ?", "%" + id);
				Site.Sql("delete from crawler_weighting where ClassID in (select ClassID from crawler_taxonomy where Class like ?)", cls + "%");
				Site.Sql("delete from crawler_taxonomy where Class like ?", cls + "%");
			}
		}
	}
}

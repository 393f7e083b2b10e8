using System;
using System.Configuration;
using System.Data.Odbc;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace TelveVex.Tests
{
	// Result screens (/Request/): discovered and chosen services, matching views and QoS filtering, on query results
	// that the test writes as the matching would have (MatchedServices files, query, request and requirement rows).
	public class ResultTests
	{
		static readonly string Xml = ConfigurationManager.AppSettings["XmlFilePath"];

		static object Scalar(string sql, params object[] values)
		{
			using (var c = new OdbcConnection("DSN=TelveVex"))
			{
				c.Open();
				var cmd = new OdbcCommand(sql, c);
				foreach (object v in values) cmd.Parameters.AddWithValue("?", v);
				return cmd.ExecuteScalar();
			}
		}

		static void Write(string path, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Xml + path));
			File.WriteAllText(Xml + path, text);
		}

		static string Service(long id, string name, string qos)
		{
			return "<MatchedService ServiceId=\"" + id + "\" ServiceName=\"" + name + "\" OverallMatchValue=\"0.8\"><Facet><FacetSpecificationData><Description>"
				+ "<ShortServiceDescription>Customer orders books<SingleTerm><QueryTerm QueryTerm=\"book\"><MatchTerm>books</MatchTerm></QueryTerm></SingleTerm></ShortServiceDescription>"
				+ "</Description></FacetSpecificationData></Facet><Facet><FacetSpecificationData><QoSSpec><QoSCharacteristic>" + qos + "</QoSCharacteristic></QoSSpec></FacetSpecificationData></Facet></MatchedService>";
		}

		static string Time(string ms)
		{
			return "<Name>performance</Name><Metrics><Metric><Name>MeanTimeToComplete</Name><MinValue></MinValue><MaxValue>" + ms + "</MaxValue><Unit>milliseconds</Unit></Metric></Metrics>";
		}

		// A query of a use-case request with two matched services (1500 ms and 3000 ms to complete) and a requirement
		// "complete in 2 seconds"; the query is reloaded from the request history, as a user would. Returns the query ID.
		static int Query(Site site, out int req)
		{
			int q = 20000 + new Random().Next(12000);
			req = Convert.ToInt32(Scalar("select coalesce(max(RequirementID), 0) from requirements")) + 1 + new Random().Next(50);
			long s = q * 10L;
			Write("MatchedServices/Detailed/MatchedServices_" + q + ".xml", "<MatchedServices>" + Service(s + 1, "BookShop", Time("1500")) + Service(s + 2, "SlowShop", Time("3000")) + "</MatchedServices>");
			string basic = "";
			foreach (string n in new[] { "1BookShop", "2SlowShop" })
				basic += "<MatchedService><ServiceId>" + (s + n[0] - '0') + "</ServiceId><ServiceName>" + n.Substring(1) + "</ServiceName><ShortServiceDescription>Customer orders books</ShortServiceDescription><OverallMatchValue>0.8</OverallMatchValue></MatchedService>";
			Write("MatchedServices/Basic/Basic_MatchedServices_" + q + ".xml", "<MatchedServices>" + basic + "</MatchedServices>");
			Site.Sql("delete from query where QueryID = ?", q);
			Site.Sql("delete from servicerequest where ServiceRequestID = ?", q);
			Site.Sql("insert into servicerequest (ServiceRequestID, Owner, UCID) values (?, 'admin', 0)", q);
			Site.Sql("insert into query (QueryID, Owner, Type, Date, ServiceRequestID) values (?, 'admin', 'UseCase', now(), ?)", q, q);
			Site.Sql("insert into requirements (RequirementID, RType, TypeID, Description) values (?, 'PR', 7, 'Orders complete fast')", req);
			Site.Sql("insert into servicerequestwithreq values (?, ?)", q, req);
			Site.Sql("insert into mfitcriteria (RequirementID, Characteristic, Dimension, `MaxValue`, MinValue, Unit) values (?, 'performance', 'MeanTimeToComplete', '2', '', 'seconds')", req);
			site.Get("Request/ConstructQueryUC.aspx");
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
			site.Post("ServiceDataGrid$ctl01$selectService", "on", "Save2", "Save");
			Assert.EndsWith("/Request/RefinedServices.aspx", site.Url.AbsolutePath);
			Assert.Contains("There are 1 services", site.Html);
			string refined = File.ReadAllText(Xml + "MatchedServices/Refined/RefinedServices_" + q + ".xml");
			Assert.Contains("BookShop", refined);
			Assert.DoesNotContain("SlowShop", refined);
		}

		[Fact]
		public void SavingWithNoServiceTickedSaysSo()
		{
			var site = new Site().SignIn("admin", "admin");
			int req, q = Query(site, out req);
			site.Get("DiscoveredServices.aspx").Post("Save2", "Save");
			Assert.Contains("There are no services selected", site.Html);
		}

		[Fact]
		public void AServicesMatchingViewOpens()
		{
			var site = new Site().SignIn("admin", "admin");
			int req, q = Query(site, out req);
			site.Get("DiscoveredServices.aspx").Post("__EVENTTARGET", "ServiceDataGrid$ctl01$ctl00");
			Assert.EndsWith("/Request/ViewServiceMatching.aspx", site.Url.AbsolutePath);
			site.Get("Content.aspx");
			Assert.EndsWith("/Request/ServiceMatching_Basics.aspx", site.Url.AbsolutePath);
			Assert.Contains("BookShop", site.Html);
		}

		[Fact]
		public void ARequirementsServicesAreFilteredByQoSInItsUnit()
		{
			var site = new Site().SignIn("admin", "admin");
			int req, q = Query(site, out req);
			site.Get("NFR.aspx").Post("__EVENTTARGET", "AllNFReqDataGrid1$PrettyDataGrid1$ctl01$ctl00");
			Assert.EndsWith("/Request/filterReq.aspx", site.Url.AbsolutePath);
			Assert.Equal("Satisfied", Scalar("select Satisfaction from servicereqlink where ServiceID = ? and RequirementID = ? and QoSValue = '1.5 seconds'", q * 10L + 1, req));
			Assert.Equal("Unsatisfied", Scalar("select Satisfaction from servicereqlink where ServiceID = ? and RequirementID = ? and QoSValue = '3 seconds'", q * 10L + 2, req));
		}
	}
}

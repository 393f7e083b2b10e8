using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

// The tests share one running site and database: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TelveVex.Tests
{
	// A browser-like client of the running site (scripts/start.sh): GET a page, post its form back
	// with the hidden fields; redirects are followed by hand so that tests can see where they lead.
	public class Site
	{
		public static readonly string Root = (Environment.GetEnvironmentVariable("TV_URL") ?? "http://127.0.0.1:8480") + "/TelveVex/";
		readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });
		public Uri Url;
		public readonly List<string> Trail = new List<string>();   // the paths that the last request went through
		public string Html;

		public Site Get(string path) { return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url ?? new Uri(Root), path))); }

		// Posts the current page's form: its inputs, with the given fields set or added.
		public Site Post(params string[] fields)
		{
			var form = new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase))
			{
				string name = Attr(m.Value, "name"), type = Attr(m.Value, "type") ?? "text";
				if (name != null && !new[] { "submit", "image", "button", "checkbox", "radio" }.Contains(type.ToLower()))
					form[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? "");
			}
			for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
			string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
			return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = new FormUrlEncodedContent(form) });
		}

		Site Send(HttpRequestMessage request)
		{
			HttpResponseMessage r = http.SendAsync(request).Result;
			Url = request.RequestUri;
			Trail.Clear();
			Trail.Add(Url.AbsolutePath);
			for (int i = 0; i < 10 && (int)r.StatusCode / 100 == 3; i++)
			{
				Url = new Uri(Url, r.Headers.Location);
				Trail.Add(Url.AbsolutePath);
				r = http.GetAsync(Url).Result;
			}
			Html = r.Content.ReadAsStringAsync().Result;
			return this;
		}

		static string Attr(string tag, string name)
		{
			Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value : null;
		}

		public Site SignIn(string user, string password)
		{
			return Get("login.aspx").Post("Login1$UserName", user, "Login1$Password", password, "Login1$LoginButton", "Log In");
		}

		// Runs SQL on the program's database through its DSN (ODBCINI from the start script).
		public static void Sql(string sql, params object[] values) { Scalar(sql, values); }

		public static object Scalar(string sql, params object[] values)
		{
			using (var c = new OdbcConnection("DSN=TelveVex"))
			{
				c.Open();
				var cmd = new OdbcCommand(sql, c);
				foreach (object v in values) cmd.Parameters.AddWithValue("?", v);
				return cmd.ExecuteScalar();
			}
		}
	}
}

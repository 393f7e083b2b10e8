<%@ Application Language="C#" %>
<script runat="server">
  // The crawl runs in the background from the start of the site.
  void Application_Start(object sender, EventArgs e) { new Crawler.Crawler().Start(); }
</script>

<%@ Page Language="C#" Inherits="Crawler._Default" %>
<html>
<head><title>Crawler</title></head>
<body>
  <form id="form1" runat="server">
    <p>Crawled services: <asp:Label ID="label1" runat="server" /></p>
    <p><a href="CrawlerRules.aspx">Rules</a> | <a href="Taxonomy.aspx">Taxonomy</a></p>
  </form>
</body>
</html>

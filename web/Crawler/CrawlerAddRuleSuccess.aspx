<%@ Page Language="C#" %>
<html>
<head><title>Crawler - Rule added</title></head>
<body>
  <p>The rule was added.</p>
  <p><a href="CrawlerRules.aspx">Rules</a></p>
</body>
</html>

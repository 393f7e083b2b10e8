<%@ Page Language="C#" %>
<html>
<head><title>TelveVex</title></head>
<body>
  <p>The detailed matching of this service is not available yet.</p>
  <input type="button" value="Close" onclick="window.close();" />
</body>
</html>

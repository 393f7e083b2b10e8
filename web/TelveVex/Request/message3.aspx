<%@ Page Language="C#" %>
<html>
<head><title>Message</title></head>
<body>
  <p>Please select an action first.</p>
  <input type="button" value="OK" onclick="window.close();" />
</body>
</html>

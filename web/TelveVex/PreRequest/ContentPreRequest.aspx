<%@ Page Language="C#" Inherits="TelveVex.ContentPreRequest" %>
<html>
<head><title>Pre-Request</title></head>
<body>
  <form id="form1" runat="server"></form>
</body>
</html>

<%@ Page Language="C#" Inherits="PreRequest._Default" %>
<html>
<head><title>TelveVex - Pre-Request</title></head>
<body>
  <form id="form1" runat="server"></form>
</body>
</html>

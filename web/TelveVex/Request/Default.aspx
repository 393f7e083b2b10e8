<%@ Page Language="C#" Inherits="Request._Default" %>
<html>
<head><title>TelveVex - Request</title></head>
<body>
  <form id="form1" runat="server"></form>
</body>
</html>

<%@ Page Language="C#" Inherits="Request.WebForm1" %>
<html>
<head><title>QoS metric conversion</title></head>
<body>
  <form id="form1" runat="server"></form>
</body>
</html>

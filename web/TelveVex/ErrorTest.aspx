<%@ Page Language="C#" Inherits="TelveVex.ErrorTest" %>
<html>
<head><title>Error test</title></head>
<body>
  <form id="Form1" runat="server"></form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.Content" %>
<html>
<body>
  <form id="Form1" runat="server"></form>
</body>
</html>

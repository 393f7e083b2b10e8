<%@ Page Language="C#" Inherits="Request.Content" %>
<html>
<body>
  <form id="Form1" runat="server"></form>
</body>
</html>

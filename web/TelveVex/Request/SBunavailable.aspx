<%@ Page Language="C#" Inherits="TelveVex.SBunavailable" %>
<html>
<head><title>Service browser unavailable</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:Label ID="error" runat="server" /><br />
    <asp:Button ID="OKButton" runat="server" Text="OK" OnClick="OKButton_Click1" />
  </form>
</body>
</html>

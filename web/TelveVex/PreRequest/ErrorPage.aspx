<%@ Page Language="C#" Inherits="TelveVex.ErrorPage" %>
<html>
<head><title>Error</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:Label ID="Label1" runat="server" /><br />
    <asp:Button ID="OKButton" runat="server" Text="OK" OnClick="OKButton_Click" />
  </form>
</body>
</html>

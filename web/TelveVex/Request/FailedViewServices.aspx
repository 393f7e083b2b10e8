<%@ Page Language="C#" Inherits="TelveVex.FailedViewServices" %>
<html>
<head><title>No services</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:Label ID="Label1" runat="server" /><br />
    <asp:Button ID="OKButton" runat="server" Text="OK" OnClick="OKButton_Click" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.FailedQuery" %>
<html>
<head><title>Service request failed</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:Label ID="Label1" runat="server" /><br />
    <asp:Button ID="OKButton" runat="server" Text="OK" OnClick="OKButton_Click1" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.FailedUser" %>
<html>
<head><title>Failed</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:Label ID="Label1" runat="server" /><br />
    <asp:Button ID="Button1" runat="server" Text="OK" OnClick="Button1_Click" />
  </form>
</body>
</html>

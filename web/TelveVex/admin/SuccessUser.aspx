<%@ Page Language="C#" Inherits="TelveVex.SuccessUser" %>
<html>
<head><title>Success</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:Label ID="Label1" runat="server" /><br />
    <asp:Button ID="OkButton" runat="server" Text="OK" OnClick="OkButton_Click" />
  </form>
</body>
</html>

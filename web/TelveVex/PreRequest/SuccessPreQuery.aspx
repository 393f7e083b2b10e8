<%@ Page Language="C#" Inherits="TelveVex.SuccessPreQuery" %>
<html>
<head><title>TelveVex</title></head>
<body>
  <form id="Form1" runat="server">
    <p>Your selection has been saved.</p>
    <asp:Button ID="OkButton" runat="server" Text="OK" OnClick="OkButton_Click" />
  </form>
</body>
</html>

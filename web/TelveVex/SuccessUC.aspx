<%@ Page Language="C#" Inherits="TelveVex.SuccessUC" %>
<html>
<head><title>Saved</title></head>
<body>
  <form id="Form1" runat="server">
    The use case has been saved.<br />
    <asp:Button ID="OkButton" runat="server" Text="OK" OnClick="OkButton_Click" />
  </form>
</body>
</html>

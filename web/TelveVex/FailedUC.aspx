<%@ Page Language="C#" Inherits="TelveVex.FailedUC" %>
<html>
<head><title>Not saved</title></head>
<body>
  <form id="Form1" runat="server">
    The use case could not be saved.<br />
    <asp:Button ID="OKButton" runat="server" Text="OK" OnClick="OKButton_Click" />
  </form>
</body>
</html>

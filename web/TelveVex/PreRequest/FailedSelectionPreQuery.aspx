<%@ Page Language="C#" Inherits="TelveVex.FailedSelectionPreQuery" %>
<html>
<head><title>TelveVex</title></head>
<body>
  <form id="Form1" runat="server">
    <p>Your selection could not be checked - please try again or contact the systems administrator.</p>
    <asp:Button ID="OKButton" runat="server" Text="OK" OnClick="OKButton_Click" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.FailedPreQuery" %>
<html>
<head><title>TelveVex</title></head>
<body>
  <form id="Form1" runat="server">
    <p>The pre-request could not be created - please contact the systems administrator.</p>
    <asp:Button ID="OKButton" runat="server" Text="OK" OnClick="OKButton_Click" />
  </form>
</body>
</html>

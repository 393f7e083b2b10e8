<%@ Page Language="C#" Inherits="TelveVex.SuccessQuery" %>
<html>
<head><title>Service request saved</title></head>
<body>
  <form id="Form1" runat="server">
    <p>The service request was saved and the services were discovered.</p>
    <asp:Button ID="OkButton" runat="server" Text="OK" OnClick="OkButton_Click" />
  </form>
</body>
</html>

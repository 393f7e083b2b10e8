<%@ Page Language="C#" Inherits="TelveVex.SuccessPattern" %>
<html>
<head><title>Service request revised</title></head>
<body>
  <form id="Form1" runat="server">
    <p>The revised service request has been written.</p>
    <asp:Button ID="OkButton" runat="server" Text="OK" OnClick="OkButton_Click" />
  </form>
</body>
</html>

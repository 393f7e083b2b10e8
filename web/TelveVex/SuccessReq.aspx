<%@ Page Language="C#" Inherits="TelveVex.SuccessReq" %>
<html>
<head><title>Requirement saved</title></head>
<body>
  <form id="Form1" runat="server">
    <p>The requirement has been saved.</p>
    <asp:Button ID="OkButton" runat="server" Text="OK" OnClick="OkButton_Click" />
  </form>
</body>
</html>

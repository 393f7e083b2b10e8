<%@ Page Language="C#" Inherits="TelveVex.SuccessMFC" %>
<html>
<head><title>Fit criterion saved</title></head>
<body>
  <form id="Form1" runat="server">
    <p>The measurable fit criterion has been saved.</p>
    <asp:Button ID="OkButton" runat="server" Text="OK" OnClick="OkButton_Click" />
  </form>
</body>
</html>

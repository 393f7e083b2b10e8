<%@ Page Language="C#" Inherits="TelveVex.message" %>
<html>
<head><title>Message</title></head>
<body>
  <form id="Form1" runat="server">
    <p>Fit criteria can only be added to requirements of type Performance.</p>
    <asp:ImageButton ID="OkButton" runat="server" ImageUrl="images/blank.png" AlternateText="OK" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.ServiceMatching_System" %>
<html>
<head><title>Service matching</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:Image ID="Image1" runat="server" ImageUrl="../images/blank.png" /><br />
    <asp:DropDownList ID="DropDownAgent1" runat="server" />
    <asp:TextBox ID="TBoxAgent1" runat="server" /><br />
    <asp:DropDownList ID="DropDownAgent2" runat="server" />
    <asp:TextBox ID="TBoxAgent2" runat="server" />
  </form>
</body>
</html>

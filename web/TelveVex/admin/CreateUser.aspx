<%@ Page Language="C#" Inherits="TelveVex.Admin.CreateUser" %>
<html>
<head><title>TelveVex - Create user</title></head>
<body>
  <form id="form1" runat="server">
    <table>
      <tr><td>User name:</td><td><asp:TextBox ID="UserName" runat="server" /></td></tr>
      <tr><td>Password:</td><td><asp:TextBox ID="Password" runat="server" TextMode="Password" /></td></tr>
      <tr><td>E-mail:</td><td><asp:TextBox ID="Email" runat="server" /></td></tr>
      <tr><td>Roles:</td><td><asp:CheckBoxList ID="RoleList" runat="server" /></td></tr>
    </table>
    <asp:Button ID="CreateButton" runat="server" Text="Create user" OnClick="CreateButton_Click" />
  </form>
</body>
</html>

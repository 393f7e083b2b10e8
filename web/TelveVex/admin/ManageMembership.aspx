<%@ Page Language="C#" Inherits="_ManageMembership" %>
<html>
<head id="Head1" runat="server"><title>TelveVex - Membership</title></head>
<body>
  <form id="form1" runat="server">
    <asp:ImageButton ID="MainMenu" runat="server" ImageUrl="~/images/blank.png" AlternateText="Main menu" OnClick="MainMenu_Click" />
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="~/images/blank.png" AlternateText="Logout" OnClick="Logout_Click" />
    <asp:Button ID="ManageUsersButton" runat="server" Text="Manage users" OnClick="ManageUsersButton_Click" />
    <asp:Button ID="ManageRolesButton" runat="server" Text="Manage roles" OnClick="ManageRolesButton_Click" />
  </form>
</body>
</html>

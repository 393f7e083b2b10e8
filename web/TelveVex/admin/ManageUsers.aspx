<%@ Page Language="C#" Inherits="ManageUsers" %>
<%@ Register TagPrefix="tv" TagName="ListUsers" Src="ListUsersControl.ascx" %>
<html>
<head><title>TelveVex - Manage users</title></head>
<body>
  <form id="form1" runat="server">
    <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
    <asp:ImageButton ID="MainMenu" runat="server" ImageUrl="~/images/blank.png" AlternateText="Main menu" OnClick="MainMenu_Click" />
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="~/images/blank.png" AlternateText="Logout" OnClick="Logout_Click" />
    <asp:Button ID="SysGlossary" runat="server" Text="Glossary" Visible="false" />
    <a href="ManageRoles.aspx">Manage roles</a>
    <tv:ListUsers ID="ListUsersControl1" runat="server" />
  </form>
</body>
</html>

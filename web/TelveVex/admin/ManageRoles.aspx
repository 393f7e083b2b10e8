<%@ Page Language="C#" Inherits="ManageRoles" %>
<%@ Register TagPrefix="tv" TagName="ManageRoles" Src="ManageRolesControl.ascx" %>
<html>
<head><title>TelveVex - Manage roles</title></head>
<body>
  <form id="form1" runat="server">
    <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
    <tv:ManageRoles ID="ManageRolesControl1" runat="server" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.Admin.ManageUser" %>
<%@ Register TagPrefix="tv" TagName="ManageUsers" Src="ManageUsersControl.ascx" %>
<html>
<head id="Head1" runat="server"><title>TelveVex - Manage user</title></head>
<body>
  <form id="form1" runat="server">
    <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
    <tv:ManageUsers ID="ManageUsersControl1" runat="server" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.NotAuthorized" %>
<html>
<head id="Head1" runat="server"><title>Not authorized</title></head>
<body>
  <form id="form1" runat="server">
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="images/blank.png" AlternateText="Logout" OnClick="Logout_Click" />
    <asp:ImageButton ID="SysGlossary" runat="server" ImageUrl="images/blank.png" Visible="false" />
    <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
    <p>You are not authorized to view this page.</p>
    <asp:LinkButton ID="backBtn" runat="server" Text="Back" OnLoad="backBtn_Click" />
  </form>
</body>
</html>

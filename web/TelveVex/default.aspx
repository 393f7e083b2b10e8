<%@ Page Language="C#" Inherits="_default" %>
<html>
<head id="Head1" runat="server"><title>TelveVex - Home</title></head>
<body>
  <form id="form1" runat="server">
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="images/blank.png" AlternateText="Logout" />
    <asp:LoginView ID="LoginView1" runat="server">
      <LoggedInTemplate>
        <p>Welcome, <asp:LoginName ID="LoginName1" runat="server" /></p>
        <asp:Button ID="UseCaseButton" runat="server" Text="Systems and use cases" OnClick="UseCaseButton_Click" />
        <asp:Button ID="IStarButton" runat="server" Text="i* models" OnClick="IStarButton_Click" />
        <asp:Button ID="UserAdminButton" runat="server" Text="User administration" OnClick="UserAdminButton_Click" />
      </LoggedInTemplate>
    </asp:LoginView>
  </form>
</body>
</html>

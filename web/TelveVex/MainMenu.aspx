<%@ Page Language="C#" Inherits="MainMenu" %>
<html>
<head><title>TelveVex - Main menu</title></head>
<body>
  <form id="form1" runat="server">
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="images/blank.png" AlternateText="Logout" />
    <asp:LoginView ID="LoginView1" runat="server">
      <LoggedInTemplate>
        <asp:Button ID="UseCaseButton" runat="server" Text="Systems and use cases" OnClick="UseCaseButton_Click" />
        <asp:Button ID="IStarButton" runat="server" Text="i* models" OnClick="IStarButton_Click" />
      </LoggedInTemplate>
    </asp:LoginView>
  </form>
</body>
</html>

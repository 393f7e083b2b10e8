<%@ Page Language="C#" Inherits="login" %>
<html>
<head><title>TelveVex - Login</title></head>
<body>
  <form id="form1" runat="server">
    <h2>TelveVex</h2>
    <asp:Label ID="lblMaintenance" runat="server" />
    <asp:Login ID="Login1" runat="server" TitleText="Sign in" FailureText="Your login attempt was not successful. Please try again." />
  </form>
</body>
</html>

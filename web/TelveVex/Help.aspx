<%@ Page Language="C#" Inherits="TelveVex.Help" %>
<html>
<head><title>Help</title></head>
<body>
  <form id="Form1" runat="server">
    <h3>Help videos</h3>
    <asp:Button ID="button1" runat="server" Text="Signing in" CommandName="SignIn" OnClick="ViewVideo" /><br />
    <asp:Button ID="button2" runat="server" Text="Domains and systems" CommandName="Systems" OnClick="ViewVideo" /><br />
    <asp:Button ID="button3" runat="server" Text="Use cases" CommandName="UseCases" OnClick="ViewVideo" /><br />
    <asp:Button ID="button4" runat="server" Text="Requirements" CommandName="Requirements" OnClick="ViewVideo" /><br />
    <asp:Button ID="button5" runat="server" Text="Fit criteria" CommandName="FitCriteria" OnClick="ViewVideo" /><br />
    <asp:Button ID="button6" runat="server" Text="Glossary" CommandName="Glossary" OnClick="ViewVideo" /><br />
    <asp:Button ID="button7" runat="server" Text="Service requests" CommandName="ServiceRequests" OnClick="ViewVideo" /><br />
    <asp:Button ID="button8" runat="server" Text="i* models" CommandName="IStar" OnClick="ViewVideo" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.TermsMatching" %>
<html>
<head><title>Matched terms</title></head>
<body>
  <form id="Form2" runat="server">
    <p>Query <asp:Label ID="QueryID" runat="server" />, service <asp:Label ID="ServiceID" runat="server" /> <asp:Label ID="ServiceName" runat="server" /></p>
    <table>
      <tr><th><asp:Label ID="LoriTerm" runat="server" Text="Query term" /></th><th><asp:Label ID="LspecTerm" runat="server" Text="Service term" /></th><th><asp:Label ID="Label1" runat="server" Text="Match value" /></th></tr>
      <tr><td><asp:Label ID="oriTerm" runat="server" /></td><td><asp:Label ID="specTerm" runat="server" /></td><td><asp:Label ID="matchValue" runat="server" /></td></tr>
    </table>
    <asp:Button ID="submit" runat="server" Text="Close" OnClick="submit_Click" />
  </form>
</body>
</html>

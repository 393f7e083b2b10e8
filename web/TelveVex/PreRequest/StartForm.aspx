<%@ Page Language="C#" Inherits="PreRequest.StartForm" %>
<html>
<head><title>TelveVex - Pre-Request</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:Panel ID="UseCaseTabs" runat="server">
      <a href="StartForm.aspx?triggerForPreEddie=UseCase">Use case</a> |
      <a href="StartForm.aspx?triggerForPreEddie=UseCase_Action">Normal course actions</a>
    </asp:Panel>
    <iframe name="content" src="ContentPreRequest.aspx" width="100%" height="600"></iframe><br />
    <asp:Button ID="CreateRequest" runat="server" Text="Go on to the service request" OnClick="Request_Click" />
    <asp:Label ID="Message" runat="server" />
  </form>
</body>
</html>

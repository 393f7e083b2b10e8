<%@ Page Language="C#" Inherits="TelveVex.ViewRequirementsMatching" %>
<%@ Register TagPrefix="uc" TagName="ReqDataGrid" Src="ReqDataGrid.ascx" %>
<html>
<head><title>Requirements matching</title></head>
<body>
  <form id="Form1" runat="server">
    <p><asp:Label ID="numservices" runat="server" />requirements matched by the service; not matched:</p>
    <uc:ReqDataGrid ID="AllReqDataGrid1" runat="server" />
    <asp:ImageButton ID="submit" runat="server" ImageUrl="../images/blank.png" AlternateText="Save" Visible="false" />
    <asp:Label ID="SavedOK" runat="server" ForeColor="Green" /> <asp:Label ID="SavedFailed" runat="server" ForeColor="Red" />
  </form>
</body>
</html>

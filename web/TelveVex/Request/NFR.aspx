<%@ Page Language="C#" Inherits="TelveVex.NFR" %>
<%@ Register TagPrefix="uc" TagName="AllNFReqDataGrid" Src="AllNFReqDataGrid.ascx" %>
<html>
<head><title>Non-functional requirements</title></head>
<body>
  <form id="Form2" runat="server">
    <p>Non-functional requirements of query <asp:Label ID="QueryID" runat="server" /></p>
    <uc:AllNFReqDataGrid ID="AllNFReqDataGrid1" runat="server" />
    <asp:Button ID="Save2" runat="server" Text="Close" OnClick="Save2_Click" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.ReqAnalysis" %>
<%@ Register TagPrefix="uc" TagName="AllReqDataGrid2" Src="AllReqDataGrid2.ascx" %>
<html>
<head><title>Requirements analysis</title></head>
<body>
  <form id="Form2" runat="server">
    <p>Requirements analysis of query <asp:Label ID="QueryID" runat="server" /></p>
    <uc:AllReqDataGrid2 ID="AllReqDataGrid21" runat="server" />
    <asp:Button ID="Save2" runat="server" Text="Close" OnClick="Save2_Click" />
  </form>
</body>
</html>

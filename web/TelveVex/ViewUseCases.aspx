<%@ Page Language="C#" Inherits="TelveVex.ViewUseCases" %>
<%@ Register TagPrefix="uc" TagName="UseCaseDataGrid" Src="UseCaseDataGrid.ascx" %>
<html>
<head><title>TelveVex - Use Cases</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:ImageButton ID="SystemView" runat="server" ImageUrl="images/blank.png" AlternateText="Systems" />
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="images/blank.png" AlternateText="Logout" />
    <h3>Use cases</h3>
    <uc:UseCaseDataGrid ID="UseCaseDataGrid1" runat="server" />
  </form>
</body>
</html>

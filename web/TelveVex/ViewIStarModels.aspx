<%@ Page Language="C#" Inherits="ViewIStarModels" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>TelveVex - i* models</title></head>
<body>
  <form id="form1" runat="server">
    <asp:ImageButton ID="SystemView" runat="server" ImageUrl="images/blank.png" AlternateText="Systems" />
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="images/blank.png" AlternateText="Logout" />
    <h3>i* models</h3>
    <skm:PrettyDataGrid ID="IStarModelsGrid" runat="server" AutoGenerateColumns="false" RowClickEventCommandName="Edit"
      OnEditCommand="IStarModelsGrid__EditCommand" OnSelectedIndexChanged="IStarModelsGrid_SelectedIndexChanged">
      <Columns>
        <asp:BoundColumn DataField="FileName" HeaderText="File" />
        <asp:BoundColumn DataField="Name" HeaderText="System" />
      </Columns>
    </skm:PrettyDataGrid>
  </form>
</body>
</html>

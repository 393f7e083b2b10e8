<%@ Page Language="C#" Inherits="filter" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Non-functional requirements of a service</title></head>
<body>
  <form id="Form1" runat="server">
    <p>Service <asp:Label ID="ServiceID" runat="server" /> <asp:Label ID="ServiceName" runat="server" /></p>
    <skm:PrettyDataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" RowSelectionEnabled="false">
      <Columns>
        <asp:BoundColumn DataField="RTypeID" HeaderText="Requirement" />
        <asp:BoundColumn DataField="Characteristic" HeaderText="Characteristic" />
        <asp:BoundColumn DataField="Metric" HeaderText="Metric" />
        <asp:BoundColumn DataField="charValue" HeaderText="Required" />
        <asp:BoundColumn DataField="QoSValue" HeaderText="Offered" />
        <asp:BoundColumn DataField="Satisfaction" HeaderText="Satisfaction" />
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Label ID="Label2" runat="server" />
    <asp:Button ID="Save2" runat="server" Text="Close" OnClick="Save2_Click" />
  </form>
</body>
</html>

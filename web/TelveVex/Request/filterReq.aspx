<%@ Page Language="C#" Inherits="TelveVex.filterReq" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Services and a non-functional requirement</title></head>
<body>
  <form id="Form1" runat="server">
    <p>Requirement <asp:Label ID="ReqID" runat="server" /></p>
    <skm:PrettyDataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" RowSelectionEnabled="false">
      <Columns>
        <asp:BoundColumn DataField="ServiceID" HeaderText="ID" />
        <asp:BoundColumn DataField="ServiceName" HeaderText="Service" />
        <asp:BoundColumn DataField="Characteristic" HeaderText="Characteristic" />
        <asp:BoundColumn DataField="Metric" HeaderText="Metric" />
        <asp:BoundColumn DataField="charValue" HeaderText="Required" />
        <asp:BoundColumn DataField="QoSValue" HeaderText="Offered" />
        <asp:BoundColumn DataField="Satisfaction" HeaderText="Satisfaction" />
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Label ID="Label2" runat="server" />
    <asp:Button ID="Save2" runat="server" Text="Back" OnClick="Save2_Click" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.filterServices" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Services of a requirement</title></head>
<body>
  <form id="Form1" runat="server">
    <p>Requirement <asp:Label ID="ReqID" runat="server" />: <asp:Label ID="NumServices" runat="server" /> <asp:Label ID="label1" runat="server" Text="service(s)" /></p>
    <skm:PrettyDataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" RowSelectionEnabled="false">
      <Columns>
        <asp:BoundColumn DataField="ServiceId" HeaderText="ID" />
        <asp:BoundColumn DataField="ServiceName" HeaderText="Service" />
        <asp:BoundColumn DataField="ShortServiceDescription" HeaderText="Description" />
        <asp:BoundColumn DataField="OverallMatchValue" HeaderText="Match" />
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Label ID="Label2" runat="server" />
    <asp:Button ID="Save2" runat="server" Text="Back" OnClick="Save2_Click" />
  </form>
</body>
</html>

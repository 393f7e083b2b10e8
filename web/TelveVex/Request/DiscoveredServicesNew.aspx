<%@ Page Language="C#" Inherits="TelveVex.DiscoveredServicesNew" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Discovered services</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:ImageButton ID="Query" runat="server" ImageUrl="../images/blank.png" AlternateText="New query" OnClick="Query_Click" />
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="../images/blank.png" AlternateText="Logout" OnClick="Logout_Click" />
    Query: <asp:Label ID="QueryID" runat="server" />
    <h4>Matched services (click a service to see how it matches)</h4>
    <skm:PrettyDataGrid ID="ServiceDataGrid" runat="server" AutoGenerateColumns="false" OnItemCommand="ServiceDataGrid_ServiceMatchingCommand"
        OnSelectedIndexChanged="ServiceDataGrid_SelectedIndexChanged">
      <Columns>
        <asp:BoundColumn DataField="ServiceSpecID" HeaderText="ID" />
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:BoundColumn DataField="ServiceName" HeaderText="Service" />
        <asp:BoundColumn DataField="DetailedDescription" HeaderText="Details" />
        <asp:TemplateColumn />
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Button ID="Save2" runat="server" Text="Save" OnClick="Save2_Click" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.DiscoveredMultipleServices" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Discovered services</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:ImageButton ID="Query" runat="server" ImageUrl="../images/blank.png" AlternateText="Query" OnClick="Query_Click" />
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="../images/blank.png" AlternateText="Logout" OnClick="Logout_Click" />
    <p>Query <asp:Label ID="QueryID" runat="server" />: <asp:Label ID="NumOfServices" runat="server" /></p>
    <asp:Button ID="NFRButton" runat="server" Text="Non-functional requirements" OnClick="NFRButton_Click" />
    <skm:PrettyDataGrid ID="ServiceDataGrid" runat="server" AutoGenerateColumns="false" DataKeyField="ServiceId" RowSelectionEnabled="false"
      OnItemCommand="ServiceDataGrid_ServiceMatchingCommand" OnPageIndexChanged="ServiceDataGrid_PageIndexChanged">
      <Columns>
        <asp:BoundColumn DataField="ServiceId" HeaderText="ID" />
        <asp:BoundColumn DataField="ServiceName" HeaderText="Service" />
        <asp:BoundColumn DataField="ShortServiceDescription" HeaderText="Description" />
        <asp:BoundColumn DataField="OverallMatchValue" HeaderText="Match" />
        <asp:BoundColumn DataField="QueryID" HeaderText="Query" />
        <asp:TemplateColumn HeaderText="Keep"><ItemTemplate><asp:CheckBox ID="selectService" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:ButtonColumn CommandName="Select" Text="matching" />
        <asp:ButtonColumn CommandName="viewfilter" Text="QoS" />
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Label ID="Label2" runat="server" />
    <asp:Button ID="Save2" runat="server" Text="Save" OnClick="Save2_Click" />
  </form>
</body>
</html>

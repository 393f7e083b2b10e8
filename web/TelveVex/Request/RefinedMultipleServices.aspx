<%@ Page Language="C#" Inherits="TelveVex.RefinedMultipleServices" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Chosen services</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:ImageButton ID="Query" runat="server" ImageUrl="../images/blank.png" AlternateText="Query" OnClick="Query_Click" />
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="../images/blank.png" AlternateText="Logout" OnClick="Logout_Click" />
    <p>Query <asp:Label ID="QueryID" runat="server" />: <asp:Label ID="NumOfServices" runat="server" /></p>
    <asp:Button ID="BackToOriPattern" runat="server" Text="&lt;&lt;" OnClick="BackToOriPattern_Click" />
    <asp:Label ID="Label1" runat="server" />
    <skm:PrettyDataGrid ID="ServiceDataGrid" runat="server" AutoGenerateColumns="false" DataKeyField="ServiceId" RowSelectionEnabled="false"
      OnItemCommand="ServiceDataGrid_ServiceMatchingCommand">
      <Columns>
        <asp:BoundColumn DataField="ServiceId" HeaderText="ID" />
        <asp:BoundColumn DataField="ServiceName" HeaderText="Service" />
        <asp:BoundColumn DataField="ShortServiceDescription" HeaderText="Description" />
        <asp:BoundColumn DataField="OverallMatchValue" HeaderText="Match" />
        <asp:BoundColumn DataField="QueryID" HeaderText="Query" />
        <asp:TemplateColumn HeaderText="Keep"><ItemTemplate><asp:CheckBox ID="selectService" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:ButtonColumn CommandName="Select" Text="matching" />
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Label ID="Label2" runat="server" />
    <asp:Button ID="Save2" runat="server" Text="Save" OnClick="Save2_Click" />
  </form>
</body>
</html>

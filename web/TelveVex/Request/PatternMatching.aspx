<%@ Page Language="C#" Inherits="TelveVex.PatternMatching" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Matched patterns</title></head>
<body>
  <form id="Form1" runat="server">
    <p>Query <asp:Label ID="QueryID" runat="server" />: <asp:Label ID="NumOfPatterns" runat="server" /></p>
    <asp:Label ID="Label1" runat="server" />
    <skm:PrettyDataGrid ID="PatternDataGrid" runat="server" AutoGenerateColumns="false" DataKeyField="PatternId" RowSelectionEnabled="false">
      <Columns>
        <asp:BoundColumn DataField="PatternId" HeaderText="ID" />
        <asp:BoundColumn DataField="PatternName" HeaderText="Pattern" />
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:BoundColumn DataField="OverallMatchValue" HeaderText="Match" />
        <asp:TemplateColumn HeaderText="Keep"><ItemTemplate><asp:CheckBox ID="selectPattern" runat="server" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Label ID="Label2" runat="server" />
    <asp:ImageButton ID="Save2" runat="server" ImageUrl="../images/blank.png" AlternateText="Save" />
  </form>
</body>
</html>

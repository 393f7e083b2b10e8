<%@ Page Language="C#" Inherits="TelveVex.RefinedPatterns" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Chosen patterns</title></head>
<body>
  <form id="Form1" runat="server">
    <p>Query <asp:Label ID="QueryID" runat="server" />: <asp:Label ID="NumOfPatterns" runat="server" /></p>
    <asp:Button ID="BackToOriService" runat="server" Text="&lt;&lt;" OnClick="BackToOriService_Click" />
    <asp:Label ID="Label1" runat="server" />
    <skm:PrettyDataGrid ID="PatternDataGrid" runat="server" AutoGenerateColumns="false" DataKeyField="PatternId" RowSelectionEnabled="false" OnItemCommand="PatternDataGrid_PatternMatchingCommand">
      <Columns>
        <asp:BoundColumn DataField="PatternId" HeaderText="ID" />
        <asp:BoundColumn DataField="PatternName" HeaderText="Pattern" />
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:BoundColumn DataField="OverallMatchValue" HeaderText="Match" />
        <asp:TemplateColumn HeaderText="Keep"><ItemTemplate><asp:CheckBox ID="selectPattern" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:ButtonColumn CommandName="Select" Text="view" />
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Label ID="Label2" runat="server" />
    <asp:Button ID="Save2" runat="server" Text="Save" OnClick="Save2_Click" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="Crawler.CrawlerRules" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Crawler - Rules</title></head>
<body>
  <form id="form1" runat="server">
    <h3>Rules</h3>
    <skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" RowClickEventCommandName="Edit"
        OnEditCommand="PrettyDataGrid1_EditCommand" OnItemDataBound="PrettyDataGrid1_ItemDataBound">
      <Columns>
        <asp:BoundColumn DataField="RuleID" HeaderText="ID" />
        <asp:TemplateColumn>
          <ItemTemplate>
            <asp:Image ID="Multi" runat="server" ImageUrl="images/blank.png" AlternateText="Multi-rule"
                Visible='<%# Eval("Multiple").ToString() == "1" || Eval("Multiple").ToString() == "True" %>' />
          </ItemTemplate>
        </asp:TemplateColumn>
        <asp:BoundColumn DataField="Name" HeaderText="Name" />
        <asp:BoundColumn DataField="Facet" HeaderText="Facet" />
        <asp:BoundColumn DataField="Weight" HeaderText="Weight" />
        <asp:BoundColumn DataField="Active" HeaderText="Active" />
        <asp:TemplateColumn>
          <ItemTemplate>
            <asp:LinkButton ID="editButton" runat="server" Text="Edit" CommandArgument='<%# Eval("RuleID") %>' OnClick="editButton_Click" />
            <asp:LinkButton ID="deleteButton" runat="server" Text="Delete" CommandArgument='<%# Eval("RuleID") %>' OnClick="deleteButton_Click" />
          </ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <asp:LinkButton ID="BackButton" runat="server" Text="Back to all rules" OnClick="BackButton_Click" />
    <p>
      <asp:ImageButton ID="AddRule" runat="server" ImageUrl="images/blank.png" AlternateText="Add rule" />
      <asp:LinkButton ID="AddRuleWizard" runat="server" Text="Add a rule" OnClick="AddRuleWizard_Click" />
      | <a href="Taxonomy.aspx">Taxonomy</a> | <a href="Default.aspx">Home</a>
    </p>
  </form>
</body>
</html>

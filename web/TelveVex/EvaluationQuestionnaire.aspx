<%@ Page Language="C#" Inherits="EvaluationQuestionnaire" %>
<html>
<head><title>Evaluation questionnaire</title></head>
<body>
  <form id="form1" runat="server">
    <h3>How important is each quality to you (1 = not at all, 5 = very)?</h3>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:TelveVex %>"
      ProviderName="<%$ ConnectionStrings:TelveVex.ProviderName %>" SelectCommand="SELECT RequirementType FROM requirementtypes ORDER BY RequirementType"
      OnSelecting="SqlDataSource1_Selecting" />
    <asp:Repeater ID="Repeater1" runat="server" DataSourceID="SqlDataSource1">
      <ItemTemplate><p><%# Eval("RequirementType") %> <input type="text" size="2" /></p></ItemTemplate>
    </asp:Repeater>
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.SelectBasics" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Select use case elements</title></head>
<body>
  <form id="Form1" runat="server">
    <table>
      <tr><td><asp:CheckBox ID="cbUCName" runat="server" Text="Name" /></td><td><asp:Label ID="UCName" runat="server" /></td></tr>
      <tr><td><asp:CheckBox ID="cbActors" runat="server" Text="Actors" /></td><td><asp:Label ID="TBoxActors" runat="server" /></td></tr>
      <tr><td><asp:CheckBox ID="cbPrecis" runat="server" Text="Precis" /></td><td><asp:Label ID="Precis" runat="server" /></td></tr>
      <tr><td><asp:CheckBox ID="cbProblemStmt" runat="server" Text="Problem statement" /></td><td><asp:Label ID="ProblemStmt" runat="server" /></td></tr>
      <tr><td><asp:CheckBox ID="cbAssumptions" runat="server" Text="Assumptions" /></td><td><asp:Label ID="Assumptions" runat="server" /></td></tr>
      <tr><td><asp:CheckBox ID="cbPreconditions" runat="server" Text="Preconditions" /></td><td><asp:Label ID="Preconditions" runat="server" /></td></tr>
      <tr><td><asp:CheckBox ID="cbSuccEnd" runat="server" Text="Success end" /></td><td><asp:Label ID="SuccEnd" runat="server" /></td></tr>
      <tr><td><asp:CheckBox ID="cbUnSuccEnd" runat="server" Text="Failed end" /></td><td><asp:Label ID="UnSuccEnd" runat="server" /></td></tr>
      <tr><td><asp:CheckBox ID="cbTriggerEvent" runat="server" Text="Trigger" /></td><td><asp:Label ID="TriggerEvent" runat="server" /></td></tr>
    </table>
    <h4>Functional requirements</h4>
    <skm:PrettyDataGrid ID="FRDataGrid" runat="server" AutoGenerateColumns="false" DataKeyField="RequirementID">
      <Columns>
        <asp:BoundColumn DataField="RequirementID" HeaderText="ID" />
        <asp:TemplateColumn HeaderText="Requirement"><ItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("RType") + "" + Eval("TypeID") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:BoundColumn DataField="Source" HeaderText="Source" />
        <asp:BoundColumn DataField="Rational" HeaderText="Rationale" Visible="false" />
        <asp:TemplateColumn HeaderText="Select"><ItemTemplate><asp:CheckBox ID="selectFReq" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Owner" HeaderText="Owner" />
      </Columns>
    </skm:PrettyDataGrid>
    <h4>Non-functional requirements</h4>
    <skm:PrettyDataGrid ID="NFRDataGrid" runat="server" AutoGenerateColumns="false" DataKeyField="RequirementID">
      <Columns>
        <asp:BoundColumn DataField="RequirementID" HeaderText="ID" />
        <asp:TemplateColumn HeaderText="Requirement"><ItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("RType") + "" + Eval("TypeID") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:BoundColumn DataField="Source" HeaderText="Source" />
        <asp:BoundColumn DataField="Rational" HeaderText="Rationale" Visible="false" />
        <asp:TemplateColumn HeaderText="Select"><ItemTemplate><asp:CheckBox ID="selectNFReq" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Owner" HeaderText="Owner" />
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Button ID="Save2" runat="server" Text="Save" OnClick="Save2_Click" />
    <asp:Label ID="SavedOK" runat="server" ForeColor="Green" />
    <asp:Label ID="SavedFailed" runat="server" ForeColor="Red" />
  </form>
</body>
</html>

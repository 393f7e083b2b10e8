<%@ Control Language="C#" Inherits="Request.ActionDataGrid1" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<h4>Actions of the request (click an action to see its requirements)</h4>
<skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="ActionID">
  <Columns>
    <asp:BoundColumn DataField="AID" HeaderText="ID" />
    <asp:BoundColumn DataField="ActionID" HeaderText="No." />
    <asp:BoundColumn DataField="DomainName" HeaderText="Domain" />
    <asp:BoundColumn DataField="NatLang" HeaderText="Action" />
    <asp:TemplateColumn />
    <asp:TemplateColumn />
  </Columns>
</skm:PrettyDataGrid>
<h4>Requirements of the action</h4>
<skm:PrettyDataGrid ID="PrettyDataGrid2" runat="server" AutoGenerateColumns="false" DataKeyField="RequirementID">
  <Columns>
    <asp:BoundColumn DataField="RequirementID" />
    <asp:BoundColumn DataField="RequirementID" HeaderText="ID" />
    <asp:BoundColumn DataField="RType" HeaderText="Type" />
    <asp:BoundColumn DataField="TypeID" HeaderText="No." />
    <asp:BoundColumn DataField="Description" HeaderText="Description" />
    <asp:BoundColumn DataField="Source" HeaderText="Source" />
    <asp:TemplateColumn />
  </Columns>
</skm:PrettyDataGrid>

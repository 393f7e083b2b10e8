<%@ Page Language="C#" Inherits="TelveVex.SelectAction" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Select normal course actions</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:Image ID="Image1" runat="server" ImageUrl="../images/blank.png" />
    <h4>Actions (click an action to see its requirements)</h4>
    <skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="ActionID">
      <Columns>
        <asp:BoundColumn DataField="AID" HeaderText="ID" />
        <asp:BoundColumn DataField="ActionID" HeaderText="No." />
        <asp:BoundColumn DataField="NatLang" HeaderText="Action" />
        <asp:BoundColumn DataField="DomainName" HeaderText="Domain" />
        <asp:TemplateColumn />
        <asp:TemplateColumn />
        <asp:TemplateColumn HeaderText="Select"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked_Action" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <h4>Requirements of the action</h4>
    <skm:PrettyDataGrid ID="PrettyDataGrid2" runat="server" AutoGenerateColumns="false" DataKeyField="RequirementID">
      <Columns>
        <asp:BoundColumn DataField="RequirementID" HeaderText="ID" />
        <asp:TemplateColumn HeaderText="Requirement"><ItemTemplate><asp:Label ID="Label3" runat="server" Text='<%# Eval("RType") + "" + Eval("TypeID") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:BoundColumn DataField="Source" HeaderText="Source" />
        <asp:BoundColumn DataField="TypeID" Visible="false" />
        <asp:TemplateColumn HeaderText="Select"><ItemTemplate><asp:CheckBox ID="cbSelectDelete" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked_Req" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Button ID="Save2" runat="server" Text="Save" OnClick="Save2_Click" />
    <asp:Label ID="SavedOK" runat="server" ForeColor="Green" />
    <asp:Label ID="SavedFailed" runat="server" ForeColor="Red" />
  </form>
</body>
</html>

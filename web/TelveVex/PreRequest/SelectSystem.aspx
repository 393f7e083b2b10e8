<%@ Page Language="C#" Inherits="TelveVex.SelectSystem" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Select system elements</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox ID="cbSysName" runat="server" Text="System" /> <asp:Label ID="SysName" runat="server" />
    <h4>System requirements</h4>
    <skm:PrettyDataGrid ID="SysRDataGrid" runat="server" AutoGenerateColumns="false" DataKeyField="RequirementID">
      <Columns>
        <asp:BoundColumn DataField="RequirementID" HeaderText="ID" />
        <asp:TemplateColumn HeaderText="Requirement"><ItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("RType") + "" + Eval("TypeID") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:BoundColumn DataField="Source" HeaderText="Source" />
        <asp:BoundColumn DataField="Rational" HeaderText="Rationale" Visible="false" />
        <asp:TemplateColumn HeaderText="Select"><ItemTemplate><asp:CheckBox ID="selectSysReq" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Owner" HeaderText="Owner" />
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Button ID="Save2" runat="server" Text="Save" OnClick="Save2_Click" />
    <asp:Label ID="SavedOK" runat="server" ForeColor="Green" />
    <asp:Label ID="SavedFailed" runat="server" ForeColor="Red" />
  </form>
</body>
</html>

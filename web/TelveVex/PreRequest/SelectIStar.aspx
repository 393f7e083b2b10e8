<%@ Page Language="C#" Inherits="TelveVex.SelectIStar" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Select i* elements</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:CheckBox ID="cbSysName" runat="server" Text="System" /> <asp:Label ID="SysName" runat="server" />
    <h4>Requirements of the i* model</h4>
    <skm:PrettyDataGrid ID="SysRDataGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:BoundColumn DataField="ID" HeaderText="ID" />
        <asp:BoundColumn DataField="RequirementID" HeaderText="Requirement" />
        <asp:BoundColumn DataField="ReqType" HeaderText="Type" />
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:TemplateColumn />
        <asp:TemplateColumn HeaderText="Select"><ItemTemplate><asp:CheckBox ID="selectSysReq" runat="server" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Button ID="Save2" runat="server" Text="Save" OnClick="Save2_Click" />
    <asp:Label ID="SavedOK" runat="server" ForeColor="Green" />
    <asp:Label ID="SavedFailed" runat="server" ForeColor="Red" />
  </form>
</body>
</html>

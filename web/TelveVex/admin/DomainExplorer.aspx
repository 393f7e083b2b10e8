<%@ Page Language="C#" Inherits="TelveVex.Admin.DomainExplorer" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>TelveVex - User domains</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:LinkButton ID="CheckAllInfo" runat="server" Text="Check all" OnClick="CheckAllInfo_Click" />
    <asp:LinkButton ID="UnCheckAllInfo" runat="server" Text="Uncheck all" OnClick="UnCheckAllInfo_Click" />
    <skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="DomID">
      <SelectedItemStyle BackColor="#C0C0FF" />
      <Columns>
        <asp:BoundColumn DataField="DomID" />
        <asp:BoundColumn DataField="DomName" HeaderText="Domains" />
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="CheckBoxDom" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked_Domain" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <skm:PrettyDataGrid ID="PrettyDataGrid2" runat="server" AutoGenerateColumns="false" DataKeyField="SysID">
      <SelectedItemStyle BackColor="#C0C0FF" />
      <Columns>
        <asp:BoundColumn DataField="SysID" />
        <asp:BoundColumn DataField="SysName" HeaderText="Systems" />
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="CheckBoxSys" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked_System" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <skm:PrettyDataGrid ID="PrettyDataGrid3" runat="server" AutoGenerateColumns="false" DataKeyField="UCID" RowSelectionEnabled="false">
      <Columns>
        <asp:BoundColumn DataField="UCID" />
        <asp:BoundColumn DataField="UseCaseName" HeaderText="Use cases" />
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="CheckBoxUC" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked_Usecase" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Button ID="btnUpdateUserDomains" runat="server" Text="Save" OnClick="btnUpdateUserDomains_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" /><br />
    <asp:Label ID="lblMessage" runat="server" /><asp:Label ID="lblError" runat="server" ForeColor="Red" />
  </form>
</body>
</html>

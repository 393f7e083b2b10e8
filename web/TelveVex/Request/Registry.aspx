<%@ Page Language="C#" Inherits="Registry" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Registries</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" />
    <asp:Image ID="Image1" runat="server" ImageUrl="../images/blank.png" />
    <h4>Registries (click a registry to see its properties)</h4>
    <skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="RegistryID">
      <Columns>
        <asp:BoundColumn DataField="RegistryID" HeaderText="ID" />
        <asp:BoundColumn DataField="RegistryType" HeaderText="Type" />
        <asp:BoundColumn DataField="RegistryName" HeaderText="Name" />
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:TemplateColumn />
        <asp:TemplateColumn HeaderText="Select"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked_Registry" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Button ID="Button1" runat="server" Text="Select all" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="Clear selection" OnClick="Button2_Click" />
    <h4>Properties of the registry</h4>
    <skm:PrettyDataGrid ID="PrettyDataGrid2" runat="server" AutoGenerateColumns="false" DataKeyField="PropertyID">
      <Columns>
        <asp:BoundColumn DataField="PropertyID" HeaderText="ID" />
        <asp:BoundColumn DataField="PropertyName" HeaderText="Property" />
        <asp:BoundColumn DataField="PropertyValue" HeaderText="Value" />
        <asp:BoundColumn DataField="RegistryID" HeaderText="Registry" />
        <asp:TemplateColumn HeaderText="Select"><ItemTemplate><asp:CheckBox ID="cbSelectDelete" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked_Property" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <asp:ImageButton ID="Save2" runat="server" ImageUrl="../images/blank.png" AlternateText="Save" OnClick="Save2_Click" />
    <asp:Label ID="SavedOK" runat="server" ForeColor="Green" />
    <asp:Label ID="SavedFailed" runat="server" ForeColor="Red" />
  </form>
</body>
</html>

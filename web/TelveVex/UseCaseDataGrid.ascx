<%@ Control Language="C#" Inherits="TelveVex.UseCaseDataGrid" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<asp:Label ID="NoSystem" runat="server" ForeColor="Red" />
<asp:Label ID="lblNewUC" runat="server" />
<asp:ImageButton ID="AddUC" runat="server" ImageUrl="images/blank.png" AlternateText="Add use case" />
<asp:Label ID="lblImportUC" runat="server" />
<asp:ImageButton ID="ImportUC" runat="server" ImageUrl="images/blank.png" AlternateText="Import use case" OnClick="ImportUC_Click" />
<asp:Label ID="text" runat="server" />
<a href="UseCaseTemplate.xml"><asp:Label ID="downloaductemp" runat="server" /></a>
<asp:ImageButton ID="Imagebutton3" runat="server" ImageUrl="images/blank.png" Visible="false" />
<asp:ImageButton ID="Del" runat="server" ImageUrl="images/blank.png" Visible="false" />
<asp:ImageButton ID="DelUC" runat="server" ImageUrl="images/blank.png" Visible="false" />
<skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false"
    RowClickEventCommandName="Edit" OnEditCommand="PrettyDataGrid1_EditCommand" OnSelectedIndexChanged="PrettyDataGrid1_SelectedIndexChanged">
  <Columns>
    <asp:BoundColumn DataField="UCID" HeaderText="Key" />
    <asp:BoundColumn DataField="DomainName" HeaderText="Domain" />
    <asp:BoundColumn DataField="UseCaseID" HeaderText="ID" />
    <asp:BoundColumn DataField="UseCaseName" HeaderText="Name" />
    <asp:BoundColumn DataField="Author" HeaderText="Author" />
    <asp:BoundColumn DataField="SysName" HeaderText="System" Visible="false" />
    <asp:TemplateColumn Visible="false" />
    <asp:ButtonColumn CommandName="Delete" Text="delete" />
  </Columns>
</skm:PrettyDataGrid>

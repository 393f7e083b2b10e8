<%@ Control Language="C#" Inherits="TelveVex.ActionDataGrid1" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<asp:Label ID="Label1" runat="server" ForeColor="Red" /><br />
<asp:Label ID="AddAction" runat="server" Text="new action:" />
<asp:TextBox ID="Actxt" runat="server" Columns="60" />
<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged">
  <asp:ListItem Value="end">add at the end</asp:ListItem>
  <asp:ListItem Value="after">insert after action no.</asp:ListItem>
  <asp:ListItem Value="cancel">cancel</asp:ListItem>
</asp:DropDownList>
<asp:TextBox ID="insertTxt" runat="server" Columns="3" />
<asp:Button ID="Add" runat="server" Text="Add" Visible="false" /><br />
<asp:Label ID="lblOrdering" runat="server" />
<asp:ImageButton ID="up" runat="server" ImageUrl="images/blank.png" AlternateText="Move up" />
<asp:ImageButton ID="down" runat="server" ImageUrl="images/blank.png" AlternateText="Move down" />
<skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="ActionID">
  <Columns>
    <asp:BoundColumn DataField="AID" Visible="false" />
    <asp:BoundColumn DataField="ActionID" HeaderText="No." ReadOnly="true" />
    <asp:TemplateColumn HeaderText="Action">
      <ItemTemplate><%# DataBinder.Eval(Container.DataItem, "NatLang") %></ItemTemplate>
      <EditItemTemplate><asp:TextBox ID="txtUpdate" runat="server" Columns="60" Text='<%# DataBinder.Eval(Container.DataItem, "NatLang") %>' /></EditItemTemplate>
    </asp:TemplateColumn>
    <asp:BoundColumn DataField="NatLang" HeaderText="Action" Visible="false" />
    <asp:EditCommandColumn EditText="edit" UpdateText="update" CancelText="cancel" />
    <asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName="Delete" Text="delete" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</skm:PrettyDataGrid>
<h4>Requirements of the selected action</h4>
<asp:Label ID="BrowseLabel" runat="server" Text="browse requirements..." />
<asp:ImageButton ID="BrowseButton" runat="server" ImageUrl="images/blank.png" AlternateText="Browse requirements" />
<asp:Label ID="lblReq" runat="server" />
<asp:ImageButton ID="AReq" runat="server" ImageUrl="images/blank.png" AlternateText="Add requirement for action" />
<asp:Label ID="lblNewReq" runat="server" Visible="false" />
<asp:ImageButton ID="AddReq" runat="server" ImageUrl="images/blank.png" Visible="false" />
<asp:Button ID="ViewReq" runat="server" Text="View requirements" Visible="false" />
<skm:PrettyDataGrid ID="PrettyDataGrid2" runat="server" AutoGenerateColumns="false" DataKeyField="RequirementID"
    RowClickEventCommandName="Edit">
  <Columns>
    <asp:BoundColumn DataField="RequirementID" HeaderText="ID" />
    <asp:BoundColumn DataField="Description" HeaderText="Description" />
    <asp:BoundColumn DataField="RType" HeaderText="Type" />
    <asp:BoundColumn DataField="TypeID" HeaderText="No." />
    <asp:BoundColumn DataField="Source" HeaderText="Source" />
    <asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="cbSelectDelete" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="delete" />
  </Columns>
</skm:PrettyDataGrid>

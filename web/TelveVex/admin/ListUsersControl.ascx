<%@ Control Language="C#" Inherits="TelveVex.ListUsersControl" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<asp:ObjectDataSource ID="allUsersDataSource" runat="server" TypeName="System.Web.Security.Membership" SelectMethod="GetAllUsers" OnSelected="allUsersDataSource_Selected" />
<skm:PrettyDataGrid ID="UsersGridView" runat="server" AutoGenerateColumns="false"
    OnEditCommand="UsersGridView_EditCommand" OnDeleteCommand="UsersGridView_DeleteCommand" OnSelectedIndexChanged="UsersGridView_SelectedIndexChanged">
  <SelectedItemStyle BackColor="#C0C0FF" />
  <Columns>
    <asp:BoundColumn DataField="UserName" HeaderText="User" />
    <asp:BoundColumn DataField="Email" HeaderText="E-mail" />
    <asp:EditCommandColumn EditText="Edit" />
    <asp:ButtonColumn CommandName="Delete" Text="Delete" />
  </Columns>
</skm:PrettyDataGrid>
<asp:ImageButton ID="Imagebutton3" runat="server" ImageUrl="~/images/blank.png" />
<asp:ImageButton ID="AddUser" runat="server" ImageUrl="~/images/blank.png" AlternateText="Add user" OnClick="AddUser_Click" />
<asp:Label ID="lblNewUser" runat="server" />
<asp:ImageButton ID="EditUser" runat="server" ImageUrl="~/images/blank.png" AlternateText="Edit user" OnClick="EditUser_Click" />
<asp:Label ID="lblEditUser" runat="server" />
<asp:ImageButton ID="BrowseButton" runat="server" ImageUrl="~/images/blank.png" AlternateText="Domains" OnClick="BrowseButton_Click" />
<asp:Label ID="BrowseLabel" runat="server" />
<asp:ImageButton ID="Del" runat="server" ImageUrl="~/images/blank.png" Visible="false" />

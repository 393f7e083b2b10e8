<%@ Control Language="C#" Inherits="TelveVex.ManageUsersControl" %>
<table>
  <tr><td>User name:</td><td><asp:Label ID="UsernameLabel" runat="server" /></td></tr>
  <tr><td>E-mail:</td><td><asp:TextBox ID="EmailText" runat="server" /></td></tr>
  <tr><td>Question:</td><td><asp:Label ID="AuthQuestion" runat="server" /></td></tr>
  <tr><td>Last login:</td><td><asp:Label ID="LastLoginLabel" runat="server" /></td></tr>
  <tr><td>Comment:</td><td><asp:TextBox ID="CommentText" runat="server" /></td></tr>
  <tr><td>Approved:</td><td><asp:CheckBox ID="IsApprovedCheck" runat="server" /></td></tr>
  <tr><td>Locked out:</td><td><asp:CheckBox ID="IsLockedOutCheck" runat="server" Enabled="false" /></td></tr>
  <tr><td>Roles:</td><td>
    <asp:Repeater ID="lstRoles" runat="server">
      <ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" Text='<%# Container.DataItem %>' /><br /></ItemTemplate>
    </asp:Repeater></td></tr>
</table>
<asp:Button ID="ActionUpdateUser" runat="server" Text="Update" OnClick="ActionUpdateUser_Click" />
<asp:Button ID="btnResetPassword" runat="server" Text="Reset password" OnClick="btnResetPassword_Click" />
<asp:Button ID="btnDeleteUser" runat="server" Text="Delete" OnClick="btnDeleteUser_Click" />
<asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" /><br />
<asp:Label ID="lblMessage" runat="server" /><asp:Label ID="lblError" runat="server" ForeColor="Red" />

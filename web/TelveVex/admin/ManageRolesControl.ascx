<%@ Control Language="C#" Inherits="TelveVex.ManageRolesControl" %>
New role: <asp:TextBox ID="txtRoleName" runat="server" />
<asp:Button ID="btnAddRole" runat="server" Text="Add role" OnClick="btnAddRole_Click" />
<asp:Label ID="lblAddMessage" runat="server" /><br />
<asp:ListBox ID="lstRoles" runat="server" SelectionMode="Multiple" Rows="12" />
<asp:Button ID="btnDeleteRole" runat="server" Text="Delete role" OnClick="btnDeleteRole_Click" />
<asp:Label ID="lblDeleteMessage" runat="server" />

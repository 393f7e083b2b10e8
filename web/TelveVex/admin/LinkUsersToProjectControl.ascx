<%@ Control Language="C#" Inherits="TelveVex.LinkUsersToProjectControl" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<skm:PrettyDataGrid ID="UsersGridView" runat="server" AutoGenerateColumns="false" RowSelectionEnabled="false">
  <Columns>
    <asp:BoundColumn DataField="UserName" HeaderText="User" />
    <asp:BoundColumn DataField="Email" HeaderText="E-mail" />
    <asp:BoundColumn DataField="LastLoginDate" HeaderText="Last login" />
    <asp:TemplateColumn HeaderText="Link"><ItemTemplate><asp:CheckBox ID="cbUser" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</skm:PrettyDataGrid>
<asp:Button ID="btnSelectUsers" runat="server" Text="Link selected users" OnClick="btnSelectUsers_Click" />
<asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" /><br />
<asp:Label ID="lblMessage" runat="server" /><asp:Label ID="lblError" runat="server" ForeColor="Red" />

<%@ Control Language="C#" Inherits="HideableTextBox" %>
<asp:Panel ID="Panel1" runat="server">
  <textarea id="MessageArea" runat="server" rows="4" cols="60"></textarea><br />
  <asp:Button ID="OK" runat="server" OnClick="OK_Click" />
</asp:Panel>

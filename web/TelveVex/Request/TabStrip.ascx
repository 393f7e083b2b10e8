<%@ Control Language="C#" Inherits="Request.TabStrip" %>
<table id="TabStripTable" runat="server" cellspacing="0" cellpadding="0">
  <tr><td id="TabStripTD" runat="server">
    <asp:Repeater ID="__theTabStrip" runat="server" DataSource='<%# TabText %>'>
      <ItemTemplate><asp:Button ID="Tab" runat="server" Text='<%# Container.DataItem %>'
        BackColor='<%# SetTabBackColor(Container) %>' ForeColor='<%# SetTabForeColor(Container) %>' /></ItemTemplate>
    </asp:Repeater>
  </td></tr>
  <tr><td id="SubTabStripTD" runat="server">
    <asp:Repeater ID="__theSubTabStrip" runat="server" DataSource='<%# SubTabText %>'>
      <ItemTemplate><asp:Label ID="SubTab" runat="server" Text='<%# Container.DataItem %>'
        BackColor='<%# SetSubTabBackColor(Container) %>' ForeColor='<%# SetSubTabForeColor(Container) %>' /></ItemTemplate>
    </asp:Repeater>
    <asp:PlaceHolder ID="PlaceHolder1" runat="server" />
  </td></tr>
</table>

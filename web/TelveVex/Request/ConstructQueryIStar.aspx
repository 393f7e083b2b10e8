<%@ Page Language="C#" Inherits="TelveVex.ConstructQueryIStar" %>
<%@ Register TagPrefix="uc" TagName="AllReqDataGridIStar" Src="AllReqDataGridIStar.ascx" %>
<html>
<head><title>Service request - i* model</title></head>
<body>
  <form id="Form1" runat="server">
    <table>
      <tr><td><asp:Label ID="LabelRegistry" runat="server" Text="Registry" /></td><td><asp:RadioButtonList ID="ListRegistry" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LabelMaxResults" runat="server" Text="Maximum results" /></td><td><asp:DropDownList ID="MaxResults" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LabelPos" runat="server" Text="Parts of speech" /></td><td><asp:ListBox ID="PosSelection" runat="server" SelectionMode="Multiple" /></td></tr>
      <tr><td><asp:Label ID="LabelExpansionType" runat="server" Text="Term expansion" /> <asp:CheckBox ID="ExpansionControl" runat="server" AutoPostBack="true" OnCheckedChanged="ExpansionControl_CheckedChanged_1" /></td>
        <td><asp:ListBox ID="ExpansionType" runat="server" SelectionMode="Multiple" /></td></tr>
      <tr><td>Date</td><td><asp:Label ID="Date" runat="server" /> <asp:ImageButton ID="Edit" runat="server" ImageUrl="../images/blank.png" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton ID="Refresh2" runat="server" ImageUrl="../images/blank.png" AlternateText="Refresh" CausesValidation="false" /></td></tr>
      <tr><td>Owner</td><td><asp:TextBox ID="Owner" runat="server" ReadOnly="true" /></td></tr>
      <tr><td><asp:Label ID="LabelProvider" runat="server" Text="Provider" /></td><td><asp:TextBox ID="Provider" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LabelSystemName" runat="server" Text="System" /></td><td><asp:TextBox ID="SystemName" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LabelOther" runat="server" Text="Other" /></td><td><asp:TextBox ID="Other" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <uc:AllReqDataGridIStar ID="AllReqDataGrid1" runat="server" />
    <asp:Label ID="NoContent" runat="server" /><br />
    <asp:Button ID="Save2" runat="server" Text="Save" OnClick="Save2_Click" />
  </form>
</body>
</html>

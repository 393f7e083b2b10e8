<%@ Page Language="C#" Inherits="TelveVex.MFC" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Measurable fit criteria</title></head>
<body>
  <form id="Form2" runat="server">
    Requirement <asp:Label ID="tyLab" runat="server" />: <asp:Label ID="reqLab" runat="server" />
    <skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="FitCrID" RowClickEventCommandName="Edit">
      <Columns>
        <asp:BoundColumn DataField="FitCrID" Visible="false" />
        <asp:BoundColumn DataField="FitCrID" HeaderText="No." />
        <asp:TemplateColumn Visible="false" />
        <asp:BoundColumn DataField="Measure" HeaderText="Measure" />
        <asp:BoundColumn DataField="Dimension" HeaderText="Dimension" />
        <asp:BoundColumn DataField="Level" HeaderText="Level" />
        <asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName="Delete" Text="delete" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="Criteria" HeaderText="Criterion" />
      </Columns>
    </skm:PrettyDataGrid>
    <table>
      <tr><td>Measure</td><td><asp:DropDownList ID="mDropDown" runat="server" AutoPostBack="true" OnSelectedIndexChanged="mDropDown_SelectedIndexChanged" /></td></tr>
      <tr><td>Dimension</td><td><asp:DropDownList ID="DDropDown" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDropDown_SelectedIndexChanged" />
        <asp:Label ID="DLab" runat="server" /></td></tr>
      <tr><td>Level</td><td><asp:DropDownList ID="levDropDown" runat="server" AutoPostBack="true" OnSelectedIndexChanged="levDropDown_SelectedIndexChanged">
        <asp:ListItem>[Select a Level]</asp:ListItem></asp:DropDownList> <asp:Label ID="LLab" runat="server" /></td></tr>
      <tr><td>Description</td><td><asp:TextBox ID="desTxt" runat="server" /></td></tr>
      <tr><td>Operator</td><td><asp:TextBox ID="opeTxt" runat="server" /></td></tr>
      <tr><td>Threshold</td><td><asp:TextBox ID="thresTxt" runat="server" /></td></tr>
      <tr><td>Scale</td><td><asp:TextBox ID="scaleTxt" runat="server" /></td></tr>
      <tr><td>Test</td><td><asp:TextBox ID="test" runat="server" /></td></tr>
      <tr><td>Context</td><td><asp:TextBox ID="context" runat="server" /></td></tr>
    </table>
    <asp:Label ID="AddFitCriteria" runat="server" />
    <asp:ImageButton ID="AddNew" runat="server" ImageUrl="images/blank.png" AlternateText="Add" />
    <asp:Label ID="EditFitCriteria" runat="server" Text="save edited fit criterion..." />
    <asp:ImageButton ID="EditCriteria" runat="server" ImageUrl="images/blank.png" AlternateText="Save" /><br />
    <asp:Button ID="Cancel" runat="server" Text="Cancel" />
    <asp:Button ID="Submit" runat="server" Text="Submit" />
  </form>
</body>
</html>

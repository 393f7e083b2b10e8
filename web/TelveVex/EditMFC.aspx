<%@ Page Language="C#" Inherits="TelveVex.EditMFC" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Measurable fit criteria</title></head>
<body>
  <form id="Form2" runat="server">
    Requirement <asp:Label ID="tyLab" runat="server" />: <asp:Label ID="reqLab" runat="server" />
    <skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="FitCrID" RowClickEventCommandName="Edit"
      OnEditCommand="PrettyDataGrid1_EditMFC" OnDeleteCommand="PrettyDataGrid1_DeleteCommand" OnItemDataBound="PrettyDataGrid1_ItemDataBound">
      <Columns>
        <asp:BoundColumn DataField="FitCrID" Visible="false" />
        <asp:BoundColumn DataField="FitCrID" HeaderText="No." />
        <asp:BoundColumn DataField="Characteristic" HeaderText="Characteristic" />
        <asp:BoundColumn DataField="Dimension" HeaderText="Dimension" />
        <asp:BoundColumn DataField="Criteria" HeaderText="Criterion" />
        <asp:ButtonColumn CommandName="Edit" Text="edit" />
        <asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName="Delete" Text="delete" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <table>
      <tr><td><asp:Label ID="Label1" runat="server" Text="Characteristic" /></td>
        <td><asp:ListBox ID="CharLBox" runat="server" Rows="4" AutoPostBack="true" OnSelectedIndexChanged="CharLBox_SelectedIndexChanged" />
          <asp:TextBox ID="CharDestxt" runat="server" /></td></tr>
      <tr><td><asp:Label ID="Label2" runat="server" Text="Dimension" /></td>
        <td><asp:DropDownList ID="DDropDown" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDropDown_SelectedIndexChanged">
          <asp:ListItem>[Select a Dimension]</asp:ListItem></asp:DropDownList></td></tr>
      <tr><td>Description</td><td><asp:TextBox ID="DesTxt" runat="server" Columns="60" /></td></tr>
      <tr><td><asp:Label ID="Label3" runat="server" Text="Maximum value" /></td><td><asp:TextBox ID="MaxVTxt" runat="server" /></td></tr>
      <tr><td><asp:Label ID="Label4" runat="server" Text="Minimum value" /></td><td><asp:TextBox ID="MinVTxt" runat="server" /></td></tr>
      <tr><td>Unit</td><td><asp:DropDownList ID="UDropDown" runat="server" OnSelectedIndexChanged="UDropDown_SelectedIndexChanged" /></td></tr>
      <tr><td><asp:Label ID="Label5" runat="server" Text="Period of time" /></td><td><asp:TextBox ID="PTimeTxt" runat="server" />
        <asp:DropDownList ID="PDropDown" runat="server" /></td></tr>
      <tr><td>Test</td><td><asp:TextBox ID="test" runat="server" /></td></tr>
      <tr><td>Context</td><td><asp:TextBox ID="context" runat="server" /></td></tr>
    </table>
    <asp:Label ID="AddFitCriteria" runat="server" Text="add fit criterion..." />
    <asp:ImageButton ID="AddNew" runat="server" ImageUrl="images/blank.png" AlternateText="Add" OnClick="AddNew_Click" />
    <asp:Label ID="EditFitCriteria" runat="server" Text="save edited fit criterion..." />
    <asp:ImageButton ID="EditCriteria" runat="server" ImageUrl="images/blank.png" AlternateText="Save" OnClick="EditCriteria_Click" />
    <asp:Label ID="Label6" runat="server" /><br />
    <asp:Button ID="Cancel" runat="server" Text="Cancel" OnClick="Cancel_Click" />
    <asp:Button ID="Submit" runat="server" Text="Submit" OnClick="Submit_Click" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.ConstructQueryAction" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<%@ Register TagPrefix="uc" TagName="RequestHistoryDataGrid" Src="UserControls/RequestHistoryDataGrid.ascx" %>
<%@ Register TagPrefix="uc" TagName="ActionDataGrid1" Src="SearchForReq.ascx" %>
<html>
<head><title>Service request - actions</title></head>
<body>
  <form id="Form1" runat="server">
    <h4>Request history <asp:LinkButton ID="BtnHideOrShowHistory" runat="server" Text="Show" OnClick="BtnHideOrShowHistory_Click" CausesValidation="false" /></h4>
    <asp:Label ID="Label1" runat="server" Text="Date" />
    <asp:DropDownList ID="DDLDateFilter" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLDateFilter_SelectedIndexChanged" />
    <asp:Label ID="Label3" runat="server" Text="Owner" />
    <asp:DropDownList ID="DDLOwner" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLOwner_SelectedIndexChanged" />
    <uc:RequestHistoryDataGrid ID="RequestHistoryDataGrid1" runat="server" />
    <h4>Registries
      <asp:LinkButton ID="CheckAllRegistries" runat="server" Text="check all" OnClick="CheckAllRegistries_Click" CausesValidation="false" />
      <asp:LinkButton ID="UnCheckAllRegistries" runat="server" Text="uncheck all" OnClick="UnCheckAllRegistries_Click" CausesValidation="false" /></h4>
    <asp:Label ID="LabelRegistry" runat="server" Text="Registries" />
    <skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="RegistryID" OnItemCommand="PrettyDataGrid1_SelectItem">
      <Columns>
        <asp:BoundColumn DataField="RegistryID" HeaderText="ID" />
        <asp:BoundColumn DataField="RegistryType" HeaderText="Type" />
        <asp:BoundColumn DataField="RegistryName" HeaderText="Name" />
        <asp:BoundColumn DataField="Description" HeaderText="Description" />
        <asp:ButtonColumn CommandName="Select" Text="properties" />
        <asp:TemplateColumn />
        <asp:TemplateColumn HeaderText="Use"><ItemTemplate><asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked_Registry" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" />
    <skm:PrettyDataGrid ID="PrettyDataGrid2" runat="server" AutoGenerateColumns="false" DataKeyField="PropertyID" RowSelectionEnabled="false">
      <Columns>
        <asp:BoundColumn DataField="PropertyID" HeaderText="ID" />
        <asp:BoundColumn DataField="PropertyName" HeaderText="Property" />
        <asp:BoundColumn DataField="PropertyValue" HeaderText="Value" />
        <asp:TemplateColumn />
        <asp:TemplateColumn HeaderText="Use"><ItemTemplate><asp:CheckBox ID="cbSelectDelete" runat="server" AutoPostBack="true" OnCheckedChanged="Check_Clicked_Property" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </skm:PrettyDataGrid>
    <table>
      <tr><td><asp:Label ID="LabelPos" runat="server" Text="Parts of speech" /></td><td><asp:ListBox ID="PosSelection" runat="server" SelectionMode="Multiple" /></td></tr>
      <tr><td><asp:Label ID="LabelExpansionType" runat="server" Text="Term expansion" /></td><td><asp:ListBox ID="ExpansionType" runat="server" SelectionMode="Multiple" /></td></tr>
      <tr><td><asp:Label ID="LabelMaxResults" runat="server" Text="Maximum results" /></td><td><asp:DropDownList ID="MaxResults" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LabelDecompose" runat="server" Text="Decompose" /></td><td><asp:CheckBox ID="DecomposeCheckBox" runat="server" OnCheckedChanged="DecomposeControl_CheckedChanged" /></td></tr>
      <tr><td>Date</td><td><asp:Label ID="Date" runat="server" /> <asp:ImageButton ID="Edit" runat="server" ImageUrl="../images/blank.png" AlternateText="Edit" CausesValidation="false" /> <asp:ImageButton ID="Refresh2" runat="server" ImageUrl="../images/blank.png" AlternateText="Refresh" CausesValidation="false" /></td></tr>
      <tr><td>Owner</td><td><asp:TextBox ID="Owner" runat="server" ReadOnly="true" /></td></tr>
      <tr><td><asp:Label ID="LabelProvider" runat="server" Text="Provider" /></td><td><asp:TextBox ID="Provider" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LabelUseCaseName" runat="server" Text="Use case" /></td><td><asp:Label ID="UseCaseName" runat="server" /></td></tr>
      <tr><td><asp:Label ID="LabelOther" runat="server" Text="Other" /></td><td><asp:TextBox ID="Other" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <uc:ActionDataGrid1 ID="ActionDataGrid1" runat="server" />
    <asp:Label ID="NoContent" runat="server" /><br />
    <asp:Button ID="Save" runat="server" Text="Save" OnClick="Save_Click" />
  </form>
</body>
</html>

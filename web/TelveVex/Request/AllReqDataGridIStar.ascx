<%@ Control Language="C#" Inherits="TelveVex.AllReqDataGridIStar" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<asp:ImageButton ID="Imagebutton3" runat="server" ImageUrl="../images/blank.png" Visible="false" />
<asp:Label ID="lblNewReq" runat="server" />
<asp:ImageButton ID="AddReq" runat="server" ImageUrl="../images/blank.png" AlternateText="Add requirement" CausesValidation="false" />
<asp:ImageButton ID="DelReq" runat="server" ImageUrl="../images/blank.png" AlternateText="Delete requirements" Visible="false" CausesValidation="false" />
<skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="RequirementID" RowClickEventCommandName="Edit" OnEditCommand="PrettyDataGrid1_EditCommand">
  <Columns>
    <asp:BoundColumn DataField="RequirementID" HeaderText="ID" />
    <asp:BoundColumn DataField="Description" HeaderText="Description" />
    <asp:BoundColumn DataField="ReqType" HeaderText="Type" />
    <asp:TemplateColumn />
    <asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="checkAllReq" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</skm:PrettyDataGrid>

<%@ Control Language="C#" Inherits="TelveVex.AllNFReqDataGrid" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<asp:ImageButton ID="Imagebutton3" runat="server" ImageUrl="../images/blank.png" Visible="false" />
<asp:Label ID="lblNewReq" runat="server" />
<asp:ImageButton ID="AddReq" runat="server" ImageUrl="../images/blank.png" AlternateText="Add requirement" CausesValidation="false" />
<asp:ImageButton ID="DelReq" runat="server" ImageUrl="../images/blank.png" AlternateText="Delete requirements" Visible="false" CausesValidation="false" />
<skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="RequirementID" RowClickEventCommandName="viewfilter" OnItemCommand="PrettyDataGrid1_ItemCommand">
  <Columns>
    <asp:BoundColumn DataField="RequirementID" HeaderText="ID" />
    <asp:BoundColumn DataField="Description" HeaderText="Description" />
    <asp:BoundColumn DataField="RType" HeaderText="Type" />
    <asp:BoundColumn DataField="TypeID" HeaderText="No." />
    <asp:BoundColumn DataField="Source" HeaderText="Source" />
    <asp:BoundColumn DataField="Rational" HeaderText="Rationale" />
    <asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="checkAllReq" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="viewfilter" Text="services" />
  </Columns>
</skm:PrettyDataGrid>

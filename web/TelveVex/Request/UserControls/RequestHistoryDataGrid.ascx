<%@ Control Language="C#" Inherits="Request.UserControls.RequestHistoryDataGrid" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="QueryID"
  RowClickEventCommandName="Edit" OnEditCommand="PrettyDataGrid1_EditCommand">
  <Columns>
    <asp:BoundColumn DataField="QueryID" HeaderText="Query" />
    <asp:BoundColumn DataField="UseCaseName" HeaderText="Use case" />
    <asp:BoundColumn DataField="Type" HeaderText="For" />
    <asp:BoundColumn DataField="Owner" HeaderText="Owner" />
    <asp:BoundColumn DataField="Date" HeaderText="Date" />
    <asp:BoundColumn DataField="FileRef" HeaderText="File" />
    <asp:BoundColumn DataField="ServiceRequestID" HeaderText="Request" />
    <asp:ButtonColumn CommandName="Edit" Text="reload" />
  </Columns>
</skm:PrettyDataGrid>

<%@ Control Language="C#" Inherits="TelveVex.GlossaryDataGrid" AutoEventWireup="false" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<skm:PrettyDataGrid ID="PrettyDataGrid1" runat="server" AutoGenerateColumns="false" DataKeyField="TermID" RowClickEventCommandName="Edit">
  <Columns>
    <asp:BoundColumn DataField="TermID" HeaderText="ID" />
    <asp:BoundColumn DataField="TermValue" HeaderText="Term" />
    <asp:BoundColumn DataField="PoS" HeaderText="Part of speech" />
    <asp:BoundColumn DataField="GlossType" HeaderText="Glossary" />
    <asp:BoundColumn DataField="TermDef" HeaderText="Definition" />
    <asp:ButtonColumn CommandName="Delete" Text="delete" />
  </Columns>
</skm:PrettyDataGrid>
<asp:Label ID="lblNewTerm" runat="server" Text="add new term..." />
<asp:ImageButton ID="AddTerm" runat="server" ImageUrl="images/blank.png" AlternateText="Add term" />

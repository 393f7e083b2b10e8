<%@ Page Language="C#" Inherits="TelveVex.LocalGlossary" %>
<%@ Register TagPrefix="skm" Namespace="skmDataGrid" Assembly="skmDataGrid" %>
<html>
<head><title>Glossary</title></head>
<body>
  <form id="Form1" runat="server">
    Glossary for <asp:Label ID="GlossForName" runat="server" />
    <asp:DropDownList ID="GlossFor" runat="server" AutoPostBack="true" OnSelectedIndexChanged="GlossFor_SelectedIndexChanged" />
    <input type="checkbox" id="checkAll" runat="server" visible="false" />
    <skm:PrettyDataGrid ID="GlossaryDataGrid" runat="server" AutoGenerateColumns="false" DataKeyField="TermID"
      RowClickEventCommandName="Edit" OnSelectedIndexChanged="GlossaryDataGrid_SelectedIndexChanged_1">
      <Columns>
        <asp:BoundColumn DataField="TermID" HeaderText="ID" />
        <asp:BoundColumn DataField="TermValue" HeaderText="Term" />
        <asp:BoundColumn DataField="TermDef" HeaderText="Definition" />
        <asp:BoundColumn DataField="PoS" HeaderText="Part of speech" />
        <asp:BoundColumn DataField="GlossType" HeaderText="Glossary" />
        <asp:ButtonColumn CommandName="Delete" Text="delete" />
      </Columns>
    </skm:PrettyDataGrid>
    <asp:Label ID="lblNewTerm" runat="server" Text="New term:" />
    <asp:TextBox ID="tbNewTerm" runat="server" />
    <asp:ImageButton ID="BtnAddTerm" runat="server" ImageUrl="images/blank.png" AlternateText="Look up term" />
    <asp:Label ID="CheckTerm" runat="server" /><br />
    <asp:Label ID="lblPos" runat="server" />
    <asp:DropDownList ID="ddPos" runat="server" />
    <asp:ImageButton ID="BtnAddTermPos" runat="server" ImageUrl="images/blank.png" AlternateText="Choose part of speech" /><br />
    <asp:Label ID="lblDefinition" runat="server" />
    <asp:DropDownList ID="ddGloss" runat="server" />
    <asp:TextBox ID="tbxDefinition" runat="server" TextMode="MultiLine" Columns="60" Rows="2" />
    <asp:ImageButton ID="BtnAddTermGloss2" runat="server" ImageUrl="images/blank.png" Visible="false" /><br />
    <asp:Label ID="LblAddNewDefinition" runat="server" />
    <asp:ImageButton ID="BtnAddNewDefinition" runat="server" ImageUrl="images/blank.png" AlternateText="Own definition" OnClick="BtnAddNewDefinition_Click" />
    <asp:Label ID="LblAddTerm" runat="server" />
    <asp:ImageButton ID="BtnAddTermGloss" runat="server" ImageUrl="images/blank.png" AlternateText="Add term" />
    <asp:Label ID="LblEditTerm" runat="server" />
    <asp:ImageButton ID="BtnEditTermGloss" runat="server" ImageUrl="images/blank.png" AlternateText="Save term" /><br />
    <asp:Button ID="Save2" runat="server" Text="Close" OnClick="Save2_Click" />
    <asp:Label ID="SavedOK" runat="server" />
    <asp:Label ID="SavedFailed" runat="server" />
  </form>
</body>
</html>

<%@ Page Language="C#" Inherits="ConstructAnalogyQuery" %>
<html>
<head><title>Analogy query</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:Label ID="LabelRegistry" runat="server" Text="Registry" />
    <asp:RadioButtonList ID="ListRegistry" runat="server">
      <asp:ListItem Text="Local service federation" Selected="True" />
      <asp:ListItem Text="Service federations" />
    </asp:RadioButtonList>
    <asp:Label ID="LabelMaxResults" runat="server" Text="Maximum results" />
    <asp:DropDownList ID="MaxResults" runat="server" AutoPostBack="true" OnSelectedIndexChanged="MaxResults_SelectedIndexChanged">
      <asp:ListItem Text="10" /><asp:ListItem Text="20" /><asp:ListItem Text="50" />
    </asp:DropDownList><br />
    <asp:Label ID="LabelPos" runat="server" Text="Parts of speech" />
    <asp:ListBox ID="PosSelection" runat="server" SelectionMode="Multiple">
      <asp:ListItem Text="Noun" /><asp:ListItem Text="Verb" /><asp:ListItem Text="Adjective" /><asp:ListItem Text="Adverb" />
    </asp:ListBox><br />
    <asp:Label ID="Date" runat="server" />
    <asp:ImageButton ID="Edit" runat="server" ImageUrl="../images/blank.png" AlternateText="Edit" /><br />
    <asp:Label ID="LabelPrecis" runat="server" Text="Precis" />
    <asp:TextBox ID="Precis" runat="server" TextMode="MultiLine" Rows="4" Columns="60" />
    <asp:Label ID="NoContent" runat="server" /><br />
    <asp:Button ID="Save2" runat="server" Text="Save" OnClick="Save2_Click" />
  </form>
</body>
</html>

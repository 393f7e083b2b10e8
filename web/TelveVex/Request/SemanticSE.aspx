<%@ Page Language="C#" Inherits="TelveVex.SemanticSE" %>
<html>
<head><title>Semantic search</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:TextBox ID="TextBox1" runat="server" Columns="60" />
    <asp:Button ID="Button1" runat="server" Text="Search" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="Clear" OnClick="Button2_Click" />
  </form>
</body>
</html>

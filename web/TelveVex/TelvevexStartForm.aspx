<%@ Page Language="C#" Inherits="TelvevexStartForm.StartForm" %>
<%@ Register TagPrefix="uc" TagName="TabStrip" Src="TabStrip.ascx" %>
<html>
<head><title>TelveVex - Use Case</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:ImageButton ID="SystemView" runat="server" ImageUrl="images/blank.png" AlternateText="Systems" OnClick="SystemView_Click" />
    <asp:ImageButton ID="UseCaseView" runat="server" ImageUrl="images/blank.png" AlternateText="Use cases" OnClick="UseCaseView_Click" />
    <asp:ImageButton ID="Glossary" runat="server" ImageUrl="images/blank.png" AlternateText="Glossary" OnClick="Glossary_Click" />
    <asp:ImageButton ID="Export" runat="server" ImageUrl="images/blank.png" AlternateText="Export" OnClick="Export_Click" />
    <asp:ImageButton ID="PreEDDiE" runat="server" ImageUrl="images/blank.png" AlternateText="Service discovery" OnClick="PreEDDiE_Click" />
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="images/blank.png" AlternateText="Logout" OnClick="Logout_Click" />
    <uc:TabStrip ID="TabStrip1" runat="server" TabBackColor="#C0C0C0" TabForeColor="#000000" SelectedTabBackColor="#336699"
      SelectedTabForeColor="#EEEEEE" TabStripBackColor="#E0E0E0" SubTabStripBackColor="#E0E0E0" />
    <iframe id="ContentFrame" src="Content.aspx" width="100%" height="600"></iframe>
  </form>
</body>
</html>

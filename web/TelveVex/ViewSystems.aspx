<%@ Page Language="C#" Inherits="TelveVex.ViewSystems" %>
<%@ Register TagPrefix="uc" TagName="SystemReqDataGrid" Src="SystemReqDataGrid.ascx" %>
<html>
<head><title>TelveVex - Domains and Systems</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:ImageButton ID="UCSpec" runat="server" ImageUrl="images/blank.png" AlternateText="Use cases" />
    <asp:ImageButton ID="PreEDDiE" runat="server" ImageUrl="images/blank.png" AlternateText="Service discovery" />
    <asp:ImageButton ID="Glossary" runat="server" ImageUrl="images/blank.png" AlternateText="Glossary" />
    <asp:ImageButton ID="MainMenu" runat="server" ImageUrl="images/blank.png" AlternateText="Main menu" OnClick="MainMenu_Click" />
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="images/blank.png" AlternateText="Logout" />
    <h3>Domain</h3>
    <asp:DropDownList ID="DropDownDomain" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownDomain_SelectedIndexChanged" />
    <asp:LinkButton ID="DelDomain" runat="server" Text="delete domain" OnClick="DelDomain_Click" />
    <asp:ImageButton ID="DomGlossary" runat="server" ImageUrl="images/blank.png" AlternateText="Domain glossary" Visible="false" />
    <br />new domain: <asp:TextBox ID="NewDomain" runat="server" />
    <asp:ImageButton ID="btnNewDomain" runat="server" ImageUrl="images/blank.png" AlternateText="Add domain" />
    <asp:Label ID="CheckDomain" runat="server" ForeColor="Red" />
    <h3>System</h3>
    <asp:DropDownList ID="DropDownSystem" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownSystem_SelectedIndexChanged" />
    <asp:LinkButton ID="DelSystem" runat="server" Text="delete system" OnClick="DelSystem_Click" />
    <asp:ImageButton ID="SysGlossary" runat="server" ImageUrl="images/blank.png" AlternateText="System glossary" Visible="false" />
    <br />new system: <asp:TextBox ID="NewSystem" runat="server" />
    <asp:ImageButton ID="btnNewSystem" runat="server" ImageUrl="images/blank.png" AlternateText="Add system" />
    <asp:Label ID="CheckSystem" runat="server" ForeColor="Red" />
    <h3>System requirements</h3>
    <uc:SystemReqDataGrid ID="SystemReqDataGrid1" runat="server" />
  </form>
</body>
</html>

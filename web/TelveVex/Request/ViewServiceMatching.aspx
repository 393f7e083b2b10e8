<%@ Page Language="C#" Inherits="TelveVex.ViewServiceMatching" %>
<%@ Register TagPrefix="uc" TagName="TabStrip" Src="TabStrip.ascx" %>
<html>
<head><title>Service matching</title></head>
<body>
  <form id="Form1" runat="server">
    <asp:ImageButton ID="ServiceView" runat="server" ImageUrl="../images/blank.png" AlternateText="Discovered services" />
    <asp:ImageButton ID="Menu" runat="server" ImageUrl="../images/blank.png" AlternateText="Menu" />
    <asp:ImageButton ID="Logout" runat="server" ImageUrl="../images/blank.png" AlternateText="Logout" />
    <uc:TabStrip ID="TabStrip1" runat="server" TabBackColor="#C0C0C0" TabForeColor="#000000" SelectedTabBackColor="#336699"
      SelectedTabForeColor="#EEEEEE" TabStripBackColor="#E0E0E0" SubTabBackColor="#E0E0E0" SubTabForeColor="#000000"
      SelectedSubTabBackColor="#E0E0E0" SelectedSubTabForeColor="#000000" SubTabStripBackColor="#E0E0E0" />
    <iframe id="ContentFrame" src="Content.aspx" width="100%" height="800"></iframe>
  </form>
</body>
</html>

<%@ Page Language="C#" %>
<%@ Register TagPrefix="tv" TagName="LinkUsers" Src="LinkUsersToProjectControl.ascx" %>
<html>
<head><title>TelveVex - Link users to project</title></head>
<body>
  <form id="form1" runat="server">
    <tv:LinkUsers ID="LinkUsersToProjectControl1" runat="server" />
  </form>
</body>
</html>

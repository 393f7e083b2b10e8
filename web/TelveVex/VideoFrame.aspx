<%@ Page Language="C#" Inherits="TelveVex.VideoFrame" %>
<html>
<head><title>Help video</title></head>
<body>
  <form id="Form1" runat="server">
    <object data="<%: Session["FilePath"] %>" type="application/x-shockwave-flash" width="800" height="600">
      <img src="images/blank.png" alt="video not available" width="800" height="600" />
    </object>
  </form>
</body>
</html>

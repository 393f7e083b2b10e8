<%@ Page Language="C#" Inherits="TelveVex.DragDrop" %>
<html>
<head><title>Drag and drop</title></head>
<body>
  <form id="Form1" runat="server"></form>
</body>
</html>

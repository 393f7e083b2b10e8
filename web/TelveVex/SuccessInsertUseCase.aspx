<%@ Page Language="C#" AutoEventWireup="false" Inherits="TelveVex.SuccessInsertUseCase" %>
<html>
<head><title>Use case</title></head>
<body>
  <form id="Form1" runat="server">The use case has been inserted.</form>
</body>
</html>

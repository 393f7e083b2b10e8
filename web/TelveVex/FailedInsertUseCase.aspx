<%@ Page Language="C#" AutoEventWireup="false" Inherits="TelveVex.FailedInsertUseCase" %>
<html>
<head><title>Use case</title></head>
<body>
  <form id="Form1" runat="server">The use case could not be inserted.</form>
</body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.UploadFile" %>
<html>
<head><title>Import a use case</title></head>
<body>
  <form id="Form1" runat="server" enctype="multipart/form-data">
    <asp:FileUpload ID="FileUpload" runat="server" />
    <asp:Button ID="UploadButton" runat="server" Text="Upload" OnClick="Upload_Click" /><br />
    <asp:Label ID="MessageLabel" runat="server" />
  </form>
</body>
</html>

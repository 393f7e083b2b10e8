<%@ Page Language="C#" Inherits="TelveVex.NoPage" %>
<html>
<head><title>TelveVex</title></head>
<body></body>
</html>

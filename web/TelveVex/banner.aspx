<%@ Page Language="C#" Inherits="TelveVex.banner" %>
<html>
<head><title>TelveVex</title></head>
<body><h2>TelveVex</h2></body>
</html>

<%@ Page Language="C#" Inherits="TelveVex.DelRequirements" %>
<html>
<head><title>Delete requirements</title></head>
<body></body>
</html>

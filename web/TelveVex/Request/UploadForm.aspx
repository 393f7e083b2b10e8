<%@ Page Language="C#" Inherits="TelveVex.UploadForm" %>
<html>
<head>
  <title>Upload</title>
  <script type="text/javascript">
    // Shows a bar that fills while the server works (about 30 seconds) on the posted form.
    function StartProcess(id) {
      var bar = document.getElementById('progress'), i = 0;
      bar.style.display = 'block';
      setInterval(function () { if (i < 100) bar.firstChild.style.width = (++i) + '%'; }, 300);
    }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Button ID="btnSubmit" runat="server" Text="Start" OnClick="btnSubmit_Click" />
    <div id="progress" style="display: none; width: 300px; border: 1px solid gray;"><div style="width: 0; height: 12px; background: green;"></div></div>
    <asp:Label ID="lblMsg" runat="server" />
  </form>
</body>
</html>

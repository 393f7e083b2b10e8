<%@ Page Language="C#" Inherits="DisplayAntiqueResponse" %>
<html>
<head>
  <title>Analogy response</title>
  <style type="text/css">
    .highlightPhrase, .highlightPhrase2 { background: #ffffcc; }
    .highlightPredicateValueSource, .highlightPredicateValueTarget { color: green; font-weight: bold; }
    .highlightObjectSource, .highlightObjectTarget { color: blue; font-weight: bold; }
    .highlightSourceName, .txt_bold_grey { font-weight: bold; }
  </style>
  <script type="text/javascript">
    // The pop-up box that the highlighted phrases open with their match details.
    function showfloatie(html, e, color, width, height) {
      var f = document.getElementById('floatie');
      f.innerHTML = html;
      f.style.background = color;
      f.style.width = width + 'px';
      f.style.height = height + 'px';
      f.style.left = (e.pageX || e.clientX) + 10 + 'px';
      f.style.top = (e.pageY || e.clientY) + 10 + 'px';
      f.style.display = 'block';
    }
    function hidefloatie() { document.getElementById('floatie').style.display = 'none'; }
  </script>
</head>
<body>
  <form id="form1" runat="server">
    <asp:ImageButton ID="Query" runat="server" ImageUrl="../images/blank.png" AlternateText="Query" OnClick="Query_Click" />
    <h4>Target</h4>
    <div id="Target" runat="server"></div>
    <h4>Sources</h4>
    <div id="Sources" runat="server"></div>
  </form>
  <div id="floatie" style="display: none; position: absolute; overflow: auto; border: 1px solid gray; padding: 4px;"></div>
</body>
</html>

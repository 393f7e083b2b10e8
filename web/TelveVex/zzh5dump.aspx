<%@ Page Language="C#" %>
<% foreach (string k in Session.Keys) Response.Write(k + "=" + Session[k] + "<br>\n"); %>

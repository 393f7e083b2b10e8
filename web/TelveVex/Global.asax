<%@ Application Inherits="TelveVex.Global1" Language="C#" %>

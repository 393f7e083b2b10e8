<%@ WebService Class="XmlRegistry.QueryService, XmlRegistry" %>

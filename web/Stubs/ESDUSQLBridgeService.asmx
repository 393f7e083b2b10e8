<%@ WebService Class="XmlRegistry.ESDUSQLBridgeService, XmlRegistry" %>

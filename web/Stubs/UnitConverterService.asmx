<%@ WebService Class="QoSConverter.UnitConverterService, QoSConverter" %>

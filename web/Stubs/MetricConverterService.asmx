<%@ WebService Class="QoSConverter.MetricConverterService, QoSConverter" %>

// A small working stand-in for the QoS metric converter server (SOAP document/literal, namespace urn:uk.ac.fenvotec.comp.qosont,
// operation convert(spec, metric, targetUnit) -> convertReturn, convertedTime), as XMLProc.WebServices.QoSMetric.MetricConverterService
// calls it: the value of the spec's metric in targetUnit, taken from the metric itself or derived from the metrics it follows from
// (availability from mean time between failures and to repair, a rate from a mean time and back); 0 when the spec doesn't give it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace QoSConverter
{
    [WebService(Namespace = "urn:uk.ac.fenvotec.comp.qosont")]
    [WebServiceBinding(Name = "MetricConverterSoapBinding", Namespace = "urn:uk.ac.fenvotec.comp.qosont")]
    public class MetricConverterService : WebService
    {
        // convertedTime: the time behind the result in seconds (the mean time itself, the period of one event of a rate,
        // the mean time between failures of an availability), 0 when there is none.
        [WebMethod]
        [SoapDocumentMethod("urn:uk.ac.fenvotec.comp.qosont/convert", RequestNamespace = "urn:uk.ac.fenvotec.comp.qosont", ResponseNamespace = "urn:uk.ac.fenvotec.comp.qosont")]
        [return: XmlElement("convertReturn")]
        public float convert(QoSSpec spec, string metric, string targetUnit, out float convertedTime)
        {
            var metrics = new Dictionary<string, QoSSpecQoSCharacteristicMetric>(StringComparer.OrdinalIgnoreCase);
            if (spec != null && spec.QoSCharacteristic != null)
                foreach (QoSSpecQoSCharacteristic c in spec.QoSCharacteristic)
                    if (c.Metrics != null)
                        foreach (QoSSpecQoSCharacteristicMetric m in c.Metrics)
                            if (m.Name != null) metrics[m.Name] = m;
            convertedTime = 0;
            QoSSpecQoSCharacteristicMetric found;
            if (metrics.TryGetValue(metric ?? "", out found) && Value(found) > 0)
            {
                double v = Units.Convert(found.Unit, Value(found), targetUnit);
                convertedTime = (float)Seconds(found);
                return (float)v;
            }
            if (string.Equals(metric, "AvailabilityAsPercentageUptime", StringComparison.OrdinalIgnoreCase))
            {
                double up = Seconds(Find(metrics, "MeanTimeBetweenFailures")), down = Seconds(Find(metrics, "MeanTimeToRepair"));
                if (up <= 0 || down <= 0) return 0;
                convertedTime = (float)up;
                return (float)Units.Convert("percent", 100 * up / (up + down), targetUnit);
            }
            double time = Seconds(Find(metrics, "MeanTimeToComplete"));
            if (string.Equals(metric, "Throughput", StringComparison.OrdinalIgnoreCase) && time > 0 && Units.Rate(targetUnit) > 0)
            {
                convertedTime = (float)time;
                return (float)(Units.Rate(targetUnit) / time);
            }
            QoSSpecQoSCharacteristicMetric rate = Find(metrics, "Throughput");
            if (string.Equals(metric, "MeanTimeToComplete", StringComparison.OrdinalIgnoreCase) && rate != null && Value(rate) > 0 && Units.TimeUnit(targetUnit) > 0)
            {
                convertedTime = (float)(Units.Rate(rate.Unit) / Value(rate));
                return (float)(convertedTime / Units.TimeUnit(targetUnit));
            }
            return 0;
        }

        static QoSSpecQoSCharacteristicMetric Find(Dictionary<string, QoSSpecQoSCharacteristicMetric> metrics, string name)
        {
            QoSSpecQoSCharacteristicMetric m;
            return metrics.TryGetValue(name, out m) ? m : null;
        }

        // The metric's bound: its MaxValue, else its MinValue.
        static double Value(QoSSpecQoSCharacteristicMetric m)
        {
            double v;
            if (double.TryParse(m.MaxValue, NumberStyles.Float, CultureInfo.InvariantCulture, out v) && v > 0) return v;
            return double.TryParse(m.MinValue, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        static double Seconds(QoSSpecQoSCharacteristicMetric m)
        {
            return m == null ? 0 : Value(m) * Units.TimeUnit(m.Unit);
        }
    }

    // The QoS specification as the proxy sends it.
    [XmlType(AnonymousType = true, Namespace = "urn:uk.ac.fenvotec.comp.qosont")]
    public class QoSSpec
    {
        [XmlElement("QoSOntologyReferences")] public List<QoSSpecQoSOntologyReferences> QoSOntologyReferences;
        [XmlElement("QoSCharacteristic")] public List<QoSSpecQoSCharacteristic> QoSCharacteristic;
    }

    [XmlType(AnonymousType = true, Namespace = "urn:uk.ac.fenvotec.comp.qosont")]
    public class QoSSpecQoSOntologyReferences
    {
        [XmlElement("Reference")] public List<string> Reference;
    }

    [XmlType(AnonymousType = true, Namespace = "urn:uk.ac.fenvotec.comp.qosont")]
    public class QoSSpecQoSCharacteristic
    {
        public string Name;
        [XmlArrayItem("Metric", IsNullable = false)] public List<QoSSpecQoSCharacteristicMetric> Metrics;
    }

    [XmlType(AnonymousType = true, Namespace = "urn:uk.ac.fenvotec.comp.qosont")]
    public class QoSSpecQoSCharacteristicMetric
    {
        public string AssociatedOperation, Name, MinValue, MaxValue, Unit;
    }
}

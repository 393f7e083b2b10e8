/*
 * SOAP client for a single synchronous operation, convert, together with the classes XmlSerializer
 * uses to send its QoSSpec argument. A caller builds a spec from characteristics, each holding its
 * metrics, names one metric and a target unit, and gets two floats back. The endpoint is fixed
 * when the proxy is constructed.
 */
namespace XMLProc.WebServices.QoSMetric {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using ClassComponents;

    /// <remarks>Proxy of the QoS metric converter; its URL is the setting MetricConverterUrl.</remarks>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MetricConverterSoapBinding", Namespace="urn:uk.ac.fenvotec.comp.qosont")]
    public class MetricConverterService : SoapHttpClientProtocol {

        public MetricConverterService() {
            // The URL is read once per instance, so a changed setting reaches only proxies made
            // afterwards.
            this.Url = SettingsTool.GetSetting("MetricConverterUrl");
        }

        /// <remarks>Returns the value of the spec's metric in targetUnit; convertedTime carries the server's second result.</remarks>
        [SoapDocumentMethodAttribute("urn:uk.ac.fenvotec.comp.qosont/convert", RequestNamespace="urn:uk.ac.fenvotec.comp.qosont", ResponseNamespace="urn:uk.ac.fenvotec.comp.qosont")]
        [return: XmlElementAttribute("convertReturn")]
        public float convert(QoSSpec spec, string metric, string targetUnit, out float convertedTime) {
            // Only the three inputs are sent. The response parts come back in order, the
            // convertReturn value first and the out value second, which is why index 0 is returned
            // and index 1 goes to convertedTime.
            object[] results = this.Invoke("convert", new object[] { spec, metric, targetUnit });
            convertedTime = ((float)(results[1]));
            return ((float)(results[0]));
        }
    }

    public class convertCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal convertCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public float Result {
            // RaiseExceptionIfNecessary rethrows the stored error, or reports cancellation, before
            // results is touched, so a failed call never yields a value.
            get { this.RaiseExceptionIfNecessary(); return ((float)(this.results[0])); }
        }
    }

    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:uk.ac.fenvotec.comp.qosont")]
    [XmlRootAttribute(Namespace="urn:uk.ac.fenvotec.comp.qosont", IsNullable=false)]
    public class QoSSpec {
        /// <summary>
        /// A null list is omitted when sent; otherwise each item becomes its own sibling element
        /// with no wrapper.
        /// </summary>
        [XmlElementAttribute("QoSOntologyReferences")]
        public List<QoSSpecQoSOntologyReferences> QoSOntologyReferences;

        [XmlElementAttribute("QoSCharacteristic")]
        public List<QoSSpecQoSCharacteristic> QoSCharacteristic;
    }

    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:uk.ac.fenvotec.comp.qosont")]
    public class QoSSpecQoSOntologyReferences {
        [XmlElementAttribute("Reference")]
        public List<string> Reference;
    }

    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:uk.ac.fenvotec.comp.qosont")]
    public class QoSSpecQoSCharacteristic {
        public string Name;

        /// <summary>
        /// Unlike the lists above, metrics go inside a Metrics wrapper, one Metric child each.
        /// </summary>
        [XmlArrayItemAttribute("Metric", IsNullable=false)]
        public List<QoSSpecQoSCharacteristicMetric> Metrics;
    }

    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:uk.ac.fenvotec.comp.qosont")]
    public class QoSSpecQoSCharacteristicMetric {
        public string AssociatedOperation;
        public string Name;
        /// <summary>
        /// Values and unit travel as strings, so nothing on this side checks that they are numbers.
        /// </summary>
        public string MinValue;
        public string MaxValue;
        public string Unit;
    }
}

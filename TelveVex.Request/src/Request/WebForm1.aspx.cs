/*
 * Exercises the metric converter on quality-of-service specifications. On load the page reads a
 * stored specification through ReadQoSFacet for a fixed pair of ids. When one comes back, it asks
 * MetricConverterService to express the AvailabilityAsPercentageUptime metric in percent and
 * writes the converter's float return value into the response. Test1 runs the same conversion on a
 * specification it assembles in memory. GetAllServices reads the service ids from a per-query
 * matched-services XML file under the configured XmlFilePath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using XMLProc.WebServices.QoSMetric;
using XMLProc;
using System.Xml;


namespace Request
{
    /// <summary>
    /// Test page for converting quality-of-service metrics.
    /// </summary>
    public class WebForm1 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            ReadQoSFacet ntf = new ReadQoSFacet();
            // Both arguments are fixed literals, so every load reads the same specification; a
            // null result skips the conversion and nothing is written.
            XMLProc.WebServices.QoSMetric.QoSSpec qoss = ntf.GetQosSpecFromXml(2366, 11625742260313957L);
            if (qoss != null)
            {
                MetricConverterService converter = new MetricConverterService();
                float outVal;
                // The converted value comes back through outVal, but what is written to the
                // response is the float the call returns, not outVal.
                float success = converter.convert(qoss, "AvailabilityAsPercentageUptime", "percent", out outVal);
                Response.Write(success.ToString()); 

            }
        }
        private ArrayList GetAllServices(int qid)
        {
            ArrayList Services = new ArrayList();
            XmlDocument xmlDoc = new XmlDocument();
            // The path is the XmlFilePath setting followed by
            // MatchedServices\Basic\Basic_MatchedServices_ and the query id, so qid 7 loads
            // Basic_MatchedServices_7.xml; XmlDocument.Load throws if the file is absent.
            xmlDoc.Load(ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Basic\\Basic_MatchedServices_" + qid + ".xml");

            // Each ServiceId element under a MatchedService adds its text as a string, in document
            // order, with duplicates kept.
            foreach (XmlNode srv in xmlDoc.SelectNodes("/MatchedServices/MatchedService/ServiceId"))
            {
                if (srv != null)
                {
                    string s = srv.InnerText;
                    Services.Add(s);
                }
            }
            return Services;
        }

        protected float Test1()
        {
            // Builds a specification by hand: a reliability characteristic holding two metrics, a
            // maintainability characteristic holding one, and a single ontology reference list.
            // Limits are stored as strings, such as "42" with unit "days".
            QoSSpecQoSCharacteristicMetric qvm = new QoSSpecQoSCharacteristicMetric();
            qvm.Name = "MeanTimeBetweenFailures";
            qvm.MaxValue = "42";
            qvm.Unit = "days";

            QoSSpecQoSCharacteristicMetric qvm2 = new QoSSpecQoSCharacteristicMetric();
            // Only this metric is tied to an operation, and it carries no unit.
            qvm2.AssociatedOperation = "doSomething";
            qvm2.Name = "ProbabilityOfFailureOnDemand";
            qvm2.MaxValue = "0.001";

            QoSSpecQoSCharacteristic qqc = new QoSSpecQoSCharacteristic();
            qqc.Name = "reliability";
            qqc.Metrics = new List<QoSSpecQoSCharacteristicMetric>();
            qqc.Metrics.Add(qvm);
            qqc.Metrics.Add(qvm2);

            QoSSpecQoSCharacteristicMetric qvm3 = new QoSSpecQoSCharacteristicMetric();
            qvm3.Name = "MeanTimeToRepair";
            qvm3.MaxValue = "1";
            qvm3.Unit = "hours";

            QoSSpecQoSCharacteristic qqc2 = new QoSSpecQoSCharacteristic();
            qqc2.Name = "maintainability";
            qqc2.Metrics = new List<QoSSpecQoSCharacteristicMetric>();
            qqc2.Metrics.Add(qvm3);

            QoSSpecQoSOntologyReferences qoo = new QoSSpecQoSOntologyReferences();
            qoo.Reference = new List<string>();
            qoo.Reference.Add("http://www.qos-ontology.example/owl_qos/qosont2.owl");

            QoSSpec qs = new QoSSpec();
            qs.QoSCharacteristic = new List<QoSSpecQoSCharacteristic>();
            qs.QoSCharacteristic.Add(qqc);
            qs.QoSCharacteristic.Add(qqc2);
            qs.QoSOntologyReferences = new List<QoSSpecQoSOntologyReferences>();
            qs.QoSOntologyReferences.Add(qoo);

            MetricConverterService converter = new MetricConverterService();
            float outVal;
            // Returns the converter's return value; the value placed in outVal is discarded.
            float success = converter.convert(qs, "AvailabilityAsPercentageUptime", "percent", out outVal);
            return success;
        }
    }
}

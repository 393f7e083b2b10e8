// A small working stand-in for the ESD-USQL search bridge (the server behind TelveVex.Request's
// Request.ESDUSQLBridge.ESDUSQLBridgeService proxy): executeQuery reads the terms of the query
// XML (its Term elements), scores every stored service description by the share of those terms
// it holds, and answers the services that hold any, in the MatchedServices form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace XmlRegistry
{
    [WebService(Namespace = "http://localhost:8082/esdusqlbridge/services/search")]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class ESDUSQLBridgeService : WebService
    {
        [WebMethod]
        [SoapRpcMethod("", RequestNamespace = "http://sqlbridge.search.example", ResponseNamespace = "http://localhost:8082/esdusqlbridge/services/search")]
        [return: SoapElement("executeQueryReturn")]
        public string executeQuery(string esdQuery)
        {
            XmlDocument query = new XmlDocument();
            query.LoadXml(esdQuery);
            List<string> terms = new List<string>();
            foreach (XmlNode term in query.SelectNodes("//*[local-name()='Term']"))
            {
                string value = term.InnerText.Trim().ToLower();
                if (value.Length > 0 && value != "none" && !terms.Contains(value)) terms.Add(value);
            }

            XmlDocument result = new XmlDocument();
            result.LoadXml("<MatchedServices/>");
            foreach (XmlDocument doc in RegistryDocuments.All())
            {
                XmlNode facet = doc.SelectSingleNode("/CompleteService/Facet");
                if (facet == null || terms.Count == 0) continue;
                string text = facet.InnerText.ToLower();
                int found = terms.FindAll(delegate (string t) { return text.Contains(t); }).Count;
                if (found == 0) continue;
                string score = Math.Round(100.0 * found / terms.Count).ToString(CultureInfo.InvariantCulture);

                XmlElement service = result.CreateElement("MatchedService");
                foreach (string[] field in new string[][] {
                    new string[] { "ServiceId", doc.DocumentElement["ServiceId"].InnerText.Trim() },
                    new string[] { "ServiceName", doc.DocumentElement["ServiceName"].InnerText.Trim() },
                    new string[] { "OverallMatchValue", score } })
                {
                    service.SetAttribute(field[0], field[1]);
                    service.AppendChild(result.CreateElement(field[0])).InnerText = field[1];
                }
                foreach (XmlNode each in doc.SelectNodes("/CompleteService/Facet")) service.AppendChild(result.ImportNode(each, true));
                result.DocumentElement.AppendChild(service);
            }
            return result.OuterXml;
        }
    }
}

using System;
using System.Text;
using System.Xml;
using ClassComponents;
using LocalQueryService_;

namespace Crawler
{
    /// <summary>
    /// A session with the XML service registry (QueryMatching's LocalQueryService_.QueryService at the
    /// QueryServiceUrl setting): connect, run an XQuery, read its results, disconnect.
    /// </summary>
    public class XQueryHandler
    {
        private QueryService service;
        private string sessionId;

        /// <param name="registry">A ClassComponents.RegistryType name (the Registry setting)</param>
        public XQueryHandler(string registry)
        {
            service = new QueryService((RegistryType)Enum.Parse(typeof(RegistryType), registry));
            service.Url = SettingsTool.GetSetting("QueryServiceUrl");
        }

        public void DBConnect(string user, string password)
        {
            sessionId = service.connect(user, password);
        }

        public static byte[] ConvertStringToByteArray(string s)
        {
            return Encoding.UTF8.GetBytes(s);
        }

        public QueryResponse xquery(byte[] xQuery)
        {
            return service.xquery(sessionId, xQuery);
        }

        /// <summary>
        /// All hits of the last query (the registry counts from 1), each as a pair: the service's
        /// name "ServiceName_ServiceId" and its description.
        /// </summary>
        public string[] RetrieveResults(int hits)
        {
            string[] docs = service.retrieve(sessionId, 1, hits, true, false, "");
            string[] results = new string[docs.Length * 2];
            for (int i = 0; i < docs.Length; i++)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(docs[i]);
                results[2 * i] = (string)doc.CreateNavigator().Evaluate("concat(/CompleteService/ServiceName, '_', /CompleteService/ServiceId)");
                results[2 * i + 1] = docs[i];
            }
            return results;
        }

        public void DBDisconnect()
        {
            service.disconnect(sessionId);
        }
    }
}

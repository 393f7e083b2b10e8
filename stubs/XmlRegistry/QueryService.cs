// A small working stand-in for the XML service registry's Query web service (the one that
// QueryMatching's LocalQueryService_.QueryService calls): connect opens a session, xquery evaluates the
// query's path expression over every stored description and keeps those it selects, retrieve
// hands them out, disconnect ends the session.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using System.Xml;
using System.Xml.Serialization;

namespace XmlRegistry
{
    [XmlType(Namespace = "urn:exist")]
    public class QueryResponse
    {
        public int hits;
        public long queryTime;
    }

    [WebService(Namespace = "urn:exist")]
    [SoapDocumentService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class QueryService : WebService
    {
        static Hashtable sessions = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// This stub ignores userId and password and hands every caller a new session; eXist's
        /// connect checks the pair against its users and fails on a wrong one.
        /// </summary>
        [WebMethod]
        [SoapDocumentMethod("", RequestNamespace = "urn:exist", ResponseNamespace = "urn:exist", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("connectReturn")]
        public string connect(string userId, string password)
        {
            string sessionId = Guid.NewGuid().ToString("N");
            sessions[sessionId] = new List<string>();
            return sessionId;
        }

        [WebMethod]
        [SoapDocumentMethod("", RequestNamespace = "urn:exist", ResponseNamespace = "urn:exist", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("xqueryReturn")]
        public QueryResponse xquery(string sessionId, [XmlElement("xquery", DataType = "base64Binary")] byte[] xquery1)
        {
            List<string> results = (List<string>)sessions[sessionId];
            if (results == null) throw new SoapException("Unknown session", SoapException.ClientFaultCode);
            DateTime start = DateTime.Now;
            // The bytes are read as an XPath 1.0 expression and run on each stored document with
            // SelectNodes, not executed as XQuery as eXist does; a document is kept once however
            // many nodes it selects.
            string path = Encoding.UTF8.GetString(xquery1);
            results.Clear();
            foreach (XmlDocument doc in RegistryDocuments.All())
                if (doc.SelectNodes(path).Count > 0)
                    results.Add(doc.DocumentElement.OuterXml);
            QueryResponse response = new QueryResponse();
            response.hits = results.Count;
            response.queryTime = (long)(DateTime.Now - start).TotalMilliseconds;
            return response;
        }

        /// <summary>start counts from 1.</summary>
        [WebMethod]
        [SoapDocumentMethod("", RequestNamespace = "urn:exist", ResponseNamespace = "urn:exist", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("retrieveReturn")]
        public string[] retrieve(string sessionId, int start, int howmany, bool indent, bool xinclude, string highlight)
        {
            List<string> results = (List<string>)sessions[sessionId];
            if (results == null) throw new SoapException("Unknown session", SoapException.ClientFaultCode);
            int from = Math.Max(start - 1, 0);
            return results.GetRange(from, Math.Max(Math.Min(howmany, results.Count - from), 0)).ToArray();
        }

        [WebMethod]
        [SoapDocumentMethod("", RequestNamespace = "urn:exist", ResponseNamespace = "urn:exist", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void disconnect(string sessionId)
        {
            sessions.Remove(sessionId);
        }
    }
}

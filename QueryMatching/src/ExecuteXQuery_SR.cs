using System;
using System.Collections;
using System.Text;
using System.Xml;
using ClassComponents;
using LocalQueryService_;

namespace QueryMatching
{
    /// <summary>
    /// Asks the XML service registry (through LocalQueryService_.QueryService) for its service
    /// descriptions and writes them as the candidates of MatchedServices\Detailed\fileRef, which
    /// VSM_SR then scores and ranks.
    /// </summary>
    public class ExecuteXQuery_SR
    {
        protected string fileRef;
        protected QueryService service;
        protected string sessionId;
        protected string root = "CompleteService", kind = "Service";

        public ExecuteXQuery_SR(string fileRef, object component, string componentType, RegistryType registryType)
        {
            this.fileRef = fileRef;
            service = new QueryService(registryType);
        }

        public void DBConnect()
        {
            sessionId = service.connect("guest", "guest");
        }

        public void DBDisconnect()
        {
            service.disconnect(sessionId);
        }

        /// <summary>On the remote registry the query opens and closes its own session.</summary>
        public void XQueryExecution(ArrayList functReqs, ArrayList nonFunctReqs)
        {
            DBConnect();
            XQueryExecution_Local(functReqs, nonFunctReqs);
            DBDisconnect();
        }

        public void XQueryExecution_Local(ArrayList functReqs, ArrayList nonFunctReqs)
        {
            // every description of the registry is a candidate: VSM weighs the terms against all of them
            string xquery = "/" + root;

            QueryResponse response = service.xquery(sessionId, Encoding.UTF8.GetBytes(xquery));
            string[] hits = response.hits > 0 ? service.retrieve(sessionId, 1, response.hits, false, false, "") : new string[0];

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Matched" + kind + "s/>");
            foreach (string hit in hits)
            {
                XmlDocument found = new XmlDocument();
                found.LoadXml(hit);
                XmlElement matched = doc.CreateElement("Matched" + kind);
                matched.SetAttribute(kind + "Id", found.DocumentElement[kind + "Id"].InnerText.Trim());
                matched.SetAttribute(kind + "Name", found.DocumentElement[kind + "Name"].InnerText.Trim());
                foreach (XmlNode child in found.DocumentElement.ChildNodes)
                    matched.AppendChild(doc.ImportNode(child, true));
                doc.DocumentElement.AppendChild(matched);
            }
            doc.Save(SettingsTool.GetSetting("XmlFilePath") + "Matched" + kind + "s\\Detailed\\" + fileRef);
        }
    }

    /// <summary>The same query on the pattern catalogue: candidates go to MatchedPatterns\Detailed\fileRef for VSM_PC.</summary>
    public class ExecuteXQuery_PC : ExecuteXQuery_SR
    {
        public ExecuteXQuery_PC(string fileRef, object component, string componentType)
            : base(fileRef, component, componentType, RegistryType.Pattern)
        {
            root = "Pattern";
            kind = "Pattern";
        }
    }
}

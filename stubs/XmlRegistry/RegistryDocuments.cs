// A small working stand-in for the store of the XML service registry: the service and pattern
// descriptions are XML files shipped in the stub site's Registry folder, plus those written
// into <XmlFilePath>Registry\ while the program runs.
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web;
using System.Xml;

namespace XmlRegistry
{
    public static class RegistryDocuments
    {
        public static List<XmlDocument> All()
        {
            List<XmlDocument> docs = new List<XmlDocument>();
            foreach (string dir in new string[] { HttpRuntime.AppDomainAppPath + "Registry", ConfigurationManager.AppSettings["XmlFilePath"] + "Registry" })
            {
                if (!Directory.Exists(dir)) continue;
                foreach (string file in Directory.GetFiles(dir, "*.xml"))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);
                    docs.Add(doc);
                }
            }
            return docs;
        }
    }
}

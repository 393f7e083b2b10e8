/*
 * Reads QoS data for one matched service from a per-query detailed XML file under the configured
 * path. Each public reader reloads the file through GetXmlDoc into the shared xmlDoc field,
 * selects the service by its ServiceId attribute, then walks QoSSpec, QoSCharacteristic and
 * Metrics by local name and sibling position. GetQosSpecFromXml writes part of the document to a
 * temporary file, deserializes it into a QoSSpec and deletes the file. The other readers return
 * characteristic names, metric names, and a metric's minimum, maximum or unit.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using System.Web;
using System.IO;
using System.Xml;
using ClassComponents;
using XMLProc.WebServices.QoSMetric;
using System.Xml.Serialization;
using System.Xml.Schema;



namespace XMLProc
{
  public class ReadQoSFacet 
  {
 	  public HttpContext context = System.Web.HttpContext.Current;		
    
    /// <summary>
    /// Shared by every method; each call reloads it, so a call replaces whatever an earlier call on
    /// the same instance loaded.
    /// </summary>
    private XmlDocument xmlDoc = new XmlDocument();
    public XmlDocument GetXmlDoc(int qid)
    {
      // The file name comes from the query id, e.g. qid 42 appends
      // "MatchedServices\Detailed\MatchedServices_42.xml" to the setting, with no separator added.
      string strPath= SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Detailed\MatchedServices_" +  qid + ".xml";
      xmlDoc.XmlResolver = null;
      xmlDoc.Load(strPath);      
      return xmlDoc;      
    }

    public QoSSpec GetQosSpecFromXml(int qid, long sID)
    {
      QoSSpec QosSpeclist =new QoSSpec();
      xmlDoc = GetXmlDoc(qid);
      // sID is placed into the XPath as a number, so the ServiceId attribute must hold that exact
      // numeric text.
      XmlNodeList QoSSpecNodes =xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + sID +"]/Facet/FacetSpecificationData");
      
      // At least two FacetSpecificationData nodes are needed because the second one (index 1) is
      // used; with zero or one the method returns null.
      if (QoSSpecNodes.Count>1)
      {        
        // The temporary file is named from both ids, e.g. qid 42 and sID 7 give QoSSpec_42_7.xml.
        string strPath= SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Detailed\QoSSpec_" +  qid+ "_" +  sID + ".xml";
        XmlTextWriter textWriter = new XmlTextWriter(strPath,null);
        textWriter.Formatting = Formatting.Indented;
        textWriter.Indentation = 4;   
        
        XmlNode FacetSpecData = QoSSpecNodes.Item(1);
        XmlNodeList FacetSpecDataChild = FacetSpecData.ChildNodes;      
       
        foreach(XmlNode xmlNode in FacetSpecDataChild)
        {
          // Checks for the Node QoSSpec and adds attribute xmlns. (Its a solution to flip Child Element not having ns attribute while its parent has the attribute defined
          if (xmlNode.LocalName.Equals("QoSSpec"))
          {
            // The attribute is appended to the in-memory document only; the source file is never
            // saved back.
            XmlAttribute x= xmlDoc.CreateAttribute("xmlns");
            x.Value="urn:uk.ac.fenvotec.comp.qosont";             
            xmlNode.Attributes.Append(x);
          }
          xmlNode.WriteTo(textWriter);
        }      
        
        textWriter.Flush();
        textWriter.Close();
        
        // Loading happens after the writer is flushed and closed, so the deserializer reads the
        // complete content before the file is deleted.
        QosSpeclist= ObjectXMLSerializer<QoSSpec>.Load(SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Detailed\QoSSpec_" +  qid+ "_" + sID + ".xml");
    
        File.Delete(SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Detailed\QoSSpec_" +  qid+ "_" + sID + ".xml");
      }
      else
      {
        QosSpeclist =null;
      }
      return QosSpeclist;
    }
        
    public ArrayList GetQoSCharacteristicNameFromXml(int qid, long sID)
    {
      xmlDoc = GetXmlDoc(qid);
      ArrayList QoSParams = new ArrayList();
      // Returns each characteristic Name text in document order, duplicates kept; the list is
      // empty when the service or its QoSSpec is absent.
      XmlNodeList QoSSpec =xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + sID +"]/Facet/FacetSpecificationData/QoSSpec/QoSCharacteristic/Name");
      foreach (XmlNode Node in  QoSSpec)
      {
        if (Node!=null)
        {
          QoSParams.Add(Node.InnerText.ToString());	
        }
      }
      return QoSParams;
    }  
    
    public ArrayList GetQoSMetricName(int qid, long sID, string ReqcharName)
    {
      xmlDoc = GetXmlDoc(qid);
      ArrayList QoSMetricList = new ArrayList();
      XmlNodeList QoSSpec =xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + sID +"]/Facet/FacetSpecificationData/QoSSpec/QoSCharacteristic");
      foreach (XmlNode Node in  QoSSpec)
      {
        // A characteristic is matched by the text of its first child node, so that child must be
        // its name element.
        if (Node.FirstChild !=null && Node.FirstChild.InnerText.ToString()==ReqcharName)
        {
          XmlNodeList childnodes = Node.ChildNodes;
          foreach(XmlNode childnode in childnodes)
          {
            // Under Metrics, each child is one group whose Name children give the metric names
            // collected below.
            if (childnode.LocalName.ToString()=="Metrics")
            {
              XmlNodeList ConstraintNodes = childnode.ChildNodes;
              foreach (XmlNode ConstraintNode in ConstraintNodes)
              {
                XmlNodeList MetricCollection = ConstraintNode.ChildNodes;
                foreach (XmlNode MetricNode in MetricCollection)
                {
                  if (MetricNode.LocalName.ToString()=="Name")
                    QoSMetricList.Add(MetricNode.InnerText.ToString());
                }
              }
            }
          }
        }
      }
      return QoSMetricList;
    }
		
    /// <summary>
    /// Values rely on sibling order after a metric Name: MinValue, then MaxValue, then Unit. If
    /// several metrics match, the last one read wins; an empty MaxValue gives 0.0, and no match
    /// also returns 0.0.
    /// </summary>
    public double GetQoSMaxValue(int qid, long sID, string QoScharName, string QoSmetric)
    {
      xmlDoc = GetXmlDoc(qid);
      double maxval=0.0;
      XmlNodeList QoSSpec =xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + sID +"]/Facet/FacetSpecificationData/QoSSpec/QoSCharacteristic");
      foreach (XmlNode Node in  QoSSpec)
      {
        if (Node.FirstChild !=null && Node.FirstChild.InnerText.ToString()==QoScharName)
        {
          XmlNodeList childnodes = Node.ChildNodes;
          foreach(XmlNode childnode in childnodes)
          {
            if (childnode.LocalName.ToString()=="Metrics")
            {
              XmlNodeList ConstraintNodes = childnode.ChildNodes;
              foreach (XmlNode ConstraintNode in ConstraintNodes)
              {
                XmlNodeList MetricCollection = ConstraintNode.ChildNodes;
                foreach (XmlNode MetricNode in MetricCollection)
                {
                  if (MetricNode.LocalName.ToString()=="Name" && MetricNode.InnerText.ToString()==QoSmetric)
                  { 
                    // MaxValue is read from the second sibling after Name; e.g. Name, MinValue
                    // "1", MaxValue "9.5" returns 9.5.
                    if (MetricNode.NextSibling.NextSibling.LocalName.ToString()=="MaxValue")
                    {
                      if (MetricNode.NextSibling.NextSibling.InnerText.ToString()!="")
                        maxval=Convert.ToDouble(MetricNode.NextSibling.NextSibling.InnerText.ToString()); 
                      else
                        maxval=0.0;                      
                    }
                  }
                  
                }
              }
            }
          }
        }
      }
      return maxval;
    }
		
    /// <summary>
    /// Same walk as GetQoSMaxValue, reading the sibling directly after Name; no match or empty text
    /// returns 0.0.
    /// </summary>
    public double GetQoSMinValue(int qid, long sID, string QoScharName, string QoSmetric)
    {
      xmlDoc = GetXmlDoc(qid);
      double minval=0.0;
      XmlNodeList QoSSpec =xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + sID +"]/Facet/FacetSpecificationData/QoSSpec/QoSCharacteristic");
      foreach (XmlNode Node in  QoSSpec)
      {
        if (Node.FirstChild !=null && Node.FirstChild.InnerText.ToString()==QoScharName)
        {
          XmlNodeList childnodes = Node.ChildNodes;
          foreach(XmlNode childnode in childnodes)
          {
            if (childnode.LocalName.ToString()=="Metrics")
            {
              XmlNodeList ConstraintNodes = childnode.ChildNodes;
              foreach (XmlNode ConstraintNode in ConstraintNodes)
              {
                XmlNodeList MetricCollection = ConstraintNode.ChildNodes;
                foreach (XmlNode MetricNode in MetricCollection)
                {
                   
                  if (MetricNode.LocalName.ToString()=="Name" && MetricNode.InnerText.ToString()==QoSmetric)
                  {
                     
                    if (MetricNode.NextSibling.LocalName.ToString()=="MinValue")
                    { 
                      if (MetricNode.NextSibling.InnerText.ToString()!="")
                        minval=Convert.ToDouble(MetricNode.NextSibling.InnerText.ToString());   
                      else
                        minval=0.0;
                    }
                  }
                  
                }
              }
            }
          }
        }
      }
      return minval;
    }
		
    /// <summary>
    /// The unit is the third sibling after Name; when no metric matches, the empty string is
    /// returned.
    /// </summary>
    public string GetQoSUnit(int qid, long sID, string QoScharName, string QoSmetric)
    {
      xmlDoc = GetXmlDoc(qid);
      string Unit="";
      XmlNodeList QoSSpec =xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + sID +"]/Facet/FacetSpecificationData/QoSSpec/QoSCharacteristic");
      foreach (XmlNode Node in  QoSSpec)
      {
        if (Node.FirstChild !=null && Node.FirstChild.InnerText.ToString()==QoScharName)
        {
          XmlNodeList childnodes = Node.ChildNodes;
          foreach(XmlNode childnode in childnodes)
          {
            if (childnode.LocalName.ToString()=="Metrics")
            {
              XmlNodeList ConstraintNodes = childnode.ChildNodes;
              foreach (XmlNode ConstraintNode in ConstraintNodes)
              {
                XmlNodeList MetricCollection = ConstraintNode.ChildNodes;
                foreach (XmlNode MetricNode in MetricCollection)
                {
                  if (MetricNode.LocalName.ToString()=="Name" && MetricNode.InnerText.ToString()==QoSmetric)
                  {
                    if (MetricNode.NextSibling.NextSibling.NextSibling.LocalName.ToString()=="Unit")
                    {
                      Unit=MetricNode.NextSibling.NextSibling.NextSibling.InnerText.ToString();
                    }
                  }
                }
              }
            }
          }
        }
      }
      return Unit;
    }
		
    public void GetServicePeriodOfTime(int qid)
    {
    
    
    }
   }
}

/*
 * Removes matching elements from an XML file in a configured folder and rewrites the file when
 * anything was removed. ProcessFile loads the document, ScanAndDeleteNodes walks the tree,
 * DeleteChildren removes the matches among one node's direct children, and CheckNode decides a
 * match by element name plus optional attribute tests. The folder is chosen once in the
 * constructor, and ProcessFile returns the total count of removed nodes.
 */
using System;
using System.Xml;
using System.Collections;
using ClassComponents;
using System.Web;

namespace XMLProc
{
  public class NodeDeleteManager
	{
	  /// <summary>
	  /// Set from the collection type: "SR" gives MatchedServices and "PC" gives MatchedPatterns;
	  /// any other value leaves it null, which adds nothing to the path.
	  /// </summary>
	  protected string folderName;
	  public NodeDeleteManager(string collectionType)
		{
		  if (collectionType.Equals("SR"))
			  folderName = "MatchedServices";
		  else if (collectionType.Equals("PC"))
			  folderName = "MatchedPatterns";
		}

		protected HttpContext context = System.Web.HttpContext.Current;

 		public int ProcessFile(string xmlFileName, string nodeName, string attributeName, string attributeValue, ArrayList attributeValues)
		{
			XmlDocument doc = new XmlDocument();
			int retVal = 0;
			
			// A null or empty node name returns 0 before the file is opened, so nothing is loaded
			// or written.
			if(nodeName == null || nodeName == string.Empty)
			{
				Console.WriteLine("Invalid node name provided");
				return 0;
			}

			try
			{
			  // No separators are added, so the setting and xmlFileName must carry them; e.g.
			  // setting "C:\data\", type "SR", file "\a.xml" gives
			  // "C:\data\MatchedServices\a.xml".
			  string strFilePath = SettingsTool.GetSetting("XmlFilePath") + folderName + xmlFileName;
				// With no resolver, Load does not fetch external resources such as DTDs.
				doc.XmlResolver = null;
				doc.Load(strFilePath);    
				retVal = ScanAndDeleteNodes(doc.DocumentElement, nodeName, 
					attributeName, attributeValue, attributeValues);

				// The file is rewritten only when at least one node was removed, so a call with no
				// match leaves it untouched.
				if(retVal > 0)
				{
				  XmlTextWriter textWriter = new XmlTextWriter(strFilePath,null);
				  textWriter.Formatting = Formatting.Indented;
				  textWriter.Indentation = 4;   
          doc.Save(textWriter);           				
				  textWriter.Flush();
        	textWriter.Close();
				}
			}
			catch(XmlException)
			{
			}

			return retVal;
		}

		/// <summary>
		/// The node's own matching children are removed before recursing, so removed subtrees are
		/// never visited; the counts from all levels are summed.
		/// </summary>
		private static int ScanAndDeleteNodes(XmlNode node, string nodeName, string attributeName, string attributeValue, ArrayList attributeValues)
		{
			//handle itself first
			int retVal = DeleteChildren(node, nodeName, attributeName, attributeValue, attributeValues);

			//next handle the children
			foreach(XmlNode childNode in node.ChildNodes)
			{
				retVal += ScanAndDeleteNodes(childNode, nodeName, attributeName, attributeValue, attributeValues);
			}
            
			return retVal;
		}

		private static int DeleteChildren(XmlNode rootNode, string nodeName, string attributeName, string attributeValue, ArrayList attributeValues)
		{
			// Matches are gathered first and removed afterwards because removing during the loop
			// would change the live ChildNodes list being enumerated.
			ArrayList nodesToRemove = new ArrayList();
			foreach(XmlNode childNode in rootNode.ChildNodes)
			{
				if(CheckNode(childNode, nodeName, attributeName, attributeValue, attributeValues))
					nodesToRemove.Add(childNode);
			}

			if(nodesToRemove.Count > 0)
			{
				foreach(XmlNode childNode in nodesToRemove)
				{
					rootNode.RemoveChild(childNode);
				}
			}

			return nodesToRemove.Count;
		}


		private static bool CheckNode(XmlNode node, string nodeName, string attributeName, string attributeValue, ArrayList attributeValues)
		{
			if(node.Name == nodeName)
			{
				// With no attribute name, the element name alone decides.
				if(attributeName == null || attributeName == string.Empty)
					return true;

				XmlAttribute xmlAttr = node.Attributes[attributeName];
				if(xmlAttr != null)
				{
					// A null list matches attributeValue, or every node that has the attribute when
					// no attributeValue is given. An empty list deletes none of them.
					if(attributeValues == null)
					{
						if(attributeValue == null || attributeValue == string.Empty)
							return true;
						return xmlAttr.Value == attributeValue;
					}
					// When a list is given, only the attributeValues list is matched.
					for(int i = 0; i < attributeValues.Count; i++)
					{
						// List items are compared through ToString with case-sensitive equality;
						// e.g. name "Item", attribute "id", list ["3","5"]: id="5" matches, id="4"
						// and an Item with no id do not.
						if(xmlAttr.Value == attributeValues[i].ToString())
							return true;
					}
				}
			} 

			return false;
		}
	}
}

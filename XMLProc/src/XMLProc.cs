using System;
using System.Web;
using System.Xml;
using System.Collections;

namespace XMLProc
{
	/// <summary>
    /// Generalized processor for deleting nodes in an XML file.
	/// </summary>
	public class NodeDeleteManager_WS
    {
		protected String		    folderName;
        public    String            stream;
		protected HttpContext	    context = HttpContext.Current;

		/// <summary>
		/// Only "SR" and "PC" set folderName; any other code leaves it null, and a null
		/// collectionType throws on Equals.
		/// </summary>
		public NodeDeleteManager_WS(String stream, string collectionType)
		{
			if (collectionType.Equals("SR"))
				folderName = "MatchedServices";
			else if (collectionType.Equals("PC"))
				folderName = "MatchedPatterns";

            this.stream = stream;
		}

		/// <summary>
		/// This method removes the matching nodes from the XML file and writes the file back when any were removed
		/// </summary>
		/// <param name="xmlFileName">
        /// Name of the target file to process
		/// </param>
		/// <param name="nodeName">
		/// Name of the nodes that have to be removed from the file
		/// </param>
        /// <param name="attributeName">
        /// Name of the attribute being checked in the node
        /// </param>
        /// <param name="attributeValue">
        /// Value of the attribute being checked in the node
        /// </param>
		/// <returns>
        /// 0 or +ve: The total number of nodes deleted within the document. The file is written to disk when this is positive.
		/// </returns>
        public int ProcessFile(String xmlFileName, string nodeName, string attributeName, string attributeValue, ArrayList attributeValues)
		{
			XmlDocument			    doc = new XmlDocument();
            int                     chkDel = 0;

            // Clearing the resolver stops Load from fetching external DTDs or entities named in
            // the input, so only the stream itself is read.
            doc.XmlResolver = null;

            // An empty tag name could match nothing useful, so the call returns 0 without opening
            // the file.
            if (nodeName == null || nodeName == String.Empty)
            {
                Console.WriteLine("Invalid node name provided");
                return 0;
            }

			try
            {
                doc.Load(xmlFileName);

                // On success chkDel counts every removed element across all depths, e.g. two
                // matches under the root plus one deeper gives 3.
                chkDel = ScanAndDeleteNodes(doc.DocumentElement, nodeName, attributeName, attributeValue, attributeValues);

				// The file is rewritten only when something was removed, so an unchanged document
				// is left exactly as it was on disk.
				if (chkDel > 0)
                {
					XmlTextWriter xmlWriter = new XmlTextWriter(xmlFileName, null);
					xmlWriter.Formatting	= Formatting.Indented;
					xmlWriter.Indentation	= 4;

					doc.Save(xmlWriter);
					xmlWriter.Flush();
					xmlWriter.Close();
				}
			}
			catch(XmlException)
			{
			}

            return chkDel;
		}

		/// <summary>
		/// This method performs two tasks. Firstly it recursively visits all nodes in the provided xml file.
		/// Second it removes all nodes that match the specified name, attribute name and attribute values.
		/// </summary>
		/// <param name="node">
		/// Xml Node for the current node level being visited.
		/// </param>
		/// <param name="nodeName">
		/// Name of the nodes that have to be removed below the current node.
		/// </param>
        /// <param name="attributeName">
        /// Name of the attribute being validated on each of the nodes
        /// </param>
        /// <param name="attributeValue">
        /// Value of the attribute being validated on each of the nodes
        /// </param>
		/// <returns>
		/// Returns the total number of nodes deleted.
		/// </returns>
        private static int ScanAndDeleteNodes(XmlNode node, string nodeName, string attributeName, string attributeValue, ArrayList attributeValues)
		{
			// Children are removed before descending, so a matched subtree is never scanned and
			// its nested matches are not counted a second time.
			int chkDel = DeleteChildren(node, nodeName, attributeName, attributeValue, attributeValues);

			XmlNodeList childNodes = node.ChildNodes;

			foreach (XmlNode childNode in childNodes)
                chkDel += ScanAndDeleteNodes(childNode, nodeName, attributeName, attributeValue, attributeValues);

			return chkDel;
		}

		/// <summary>
		/// Delete those nodes from the set of children under the provided root node that 
        /// match the requirements. This method scans through all children of the input node
        /// and removes all those whose names match the criteria.
		/// </summary>
		/// <param name="rootNode">
        /// Xml Node which contains the children nodes on which the removal has to work.
		/// </param>
		/// <param name="nodeName">
		/// Name of the node that has to be removed from the whole collection of child nodes
		/// for the provided parent node.
		/// </param>
        /// <param name="attributeName">
        /// Name of the attribute being validated on each of the nodes
        /// </param>
        /// <param name="attributeValue">
        /// Value of the attribute being validated on each of the nodes
        /// </param>
		/// <returns>
		/// Number of child nodes removed.
		/// </returns>
        private static int DeleteChildren(XmlNode rootNode, string nodeName, string attributeName, string attributeValue, ArrayList attributeValues)
		{
			// Matches are collected first and removed afterwards, because removing a node while
			// enumerating ChildNodes would disturb the live list being walked.
			ArrayList	matchedChildren = new ArrayList();

			foreach (XmlNode childNode in rootNode.ChildNodes)
            {
                if (CheckNode(childNode, nodeName, attributeName, attributeValue, attributeValues))
				    matchedChildren.Add(childNode);
			}

			if (matchedChildren.Count > 0)
            {
				foreach (XmlNode childNode in matchedChildren)
					rootNode.RemoveChild(childNode);
			}

            return matchedChildren.Count;
		}

        private static bool CheckNode(XmlNode node, string nodeName, string attributeName, string attributeValue, ArrayList attributeValues)
        {
            if (node.Name == nodeName)
            {
                // With no attribute name, a tag match alone is enough and attributeValues is never
                // consulted.
                if (attributeName == null || attributeName == String.Empty)
                    return true;

                XmlAttribute attr = node.Attributes[attributeName];

                if (attr != null)
                {
                    // A null list matches attributeValue, or any element that carries the attribute
                    // when no attributeValue is given; an empty list matches nothing, since the loop
                    // below never runs.
                    if (attributeValues == null)
                    {
                        if (attributeValue == null || attributeValue == String.Empty)
                            return true;
                        return attr.Value == attributeValue;
                    }
                    else
                    {
                        for (int i = 0; (i < attributeValues.Count); i++)
                        {
                            // Values are compared as ordinal strings after ToString, so a stored 5
                            // matches the attribute text "5" but not "05" or " 5".
                            if (attr.Value == attributeValues[i].ToString())
                                return true;
                        }
                    }
                }
            }

            return false;
        }
    }

    public enum SerializedFormat
    {
        Binary,
        Document
    }
}

using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Xml.XPath;
using System.Xml;
using System.Xml.Xsl;
using System.Globalization;
using System.IO;
using ClassComponents;
using CultureInfo = System.Globalization.CultureInfo;

namespace Crawler
{
    public class Checkers
    {
        public Checkers()
        {

        }


        /// <summary>
        /// This method selects some nodes in a service
        /// </summary>
        /// <param name="Facet"></param>
        /// <param name="Path"></param>
        /// <returns></returns>
        static internal XPathNodeIterator SelectNode(Service srv, string Facet, string Path)
        {
            // Every call re-reads and re-parses the service file from disk; the folder comes from
            // the "Path" setting and the setting must end with a separator.
            XPathDocument xpathdoc = new XPathDocument(SettingsTool.GetSetting("Path") + "Services\\" + srv.FileName, XmlSpace.Default);
            XPathNavigator nav = xpathdoc.CreateNavigator();

            XPathNodeIterator xpathnoderes;

            // The whole-service facet is addressed from the document root, and every other facet
            // through its FacetType element.
            if (Facet == "ServiceSpecification")
                xpathnoderes = nav.Select("/CompleteService" + Path);
            else
                xpathnoderes = nav.Select("/CompleteService/Facet/LanguageSpecificSpecification[FacetType='" + Facet + "']" + Path);

            return xpathnoderes;
        }

        /// <summary>
        /// This method checks if a certain Facet exists in a service
        /// </summary>
        /// <param name="srv"></param>
        /// <param name="Facet"></param>
        /// <returns></returns>
        static internal bool FacetExists(Service srv, string Facet)
        {
            // The whole-service facet is always present, so the file is not opened for it.
            if (Facet.Equals("ServiceSpecification"))
                return true;

            XPathDocument xpathdoc = new XPathDocument(SettingsTool.GetSetting("Path") + "Services\\" + srv.FileName, XmlSpace.Default);
            XPathNavigator nav = xpathdoc.CreateNavigator();

            XPathNodeIterator xpathnoderes = nav.Select("/CompleteService/Facet/LanguageSpecificSpecification/FacetType");

            while (xpathnoderes.MoveNext())
            {
                // Contains, not equality: a facet name that is part of a longer FacetType value
                // also counts as present.
                if (xpathnoderes.Current.Value.Contains(Facet))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// This method checks the cardinality of some nodes
        /// </summary>
        /// <param name="node"></param>
        /// <param name="rule"></param>
        /// <returns></returns>
        static internal bool CheckCardinality(XPathNodeIterator node, Rule rule)
        {
            // Value1 must parse as an integer for the three known operators, or Convert throws; an
            // unknown operator always fails.
            switch (rule.Operator)
            {
                case "exactly":
                    // Count walks a clone of the iterator, so it is correct whether or not the
                    // iterator was already moved.
                    if (node.Count == Convert.ToInt32(rule.Value1))
                        return true;
                    break;
                case "more than":
                    if (node.Count > Convert.ToInt32(rule.Value1))
                        return true;
                    break;
                case "less than":
                    if (node.Count < Convert.ToInt32(rule.Value1))
                        return true;
                    break;
                default:
                    break;
            }
            return false;

        }

        /// <summary>
        /// This method checks if a node exists or not
        /// </summary>
        /// <param name="node"></param>
        /// <param name="rule"></param>
        /// <returns></returns>
        static internal bool CheckExistence(XPathNodeIterator node, Rule rule)
        {
            // With no matching node the result is false even for Value1 "No", so absence alone
            // never satisfies this check.
            if (node.MoveNext())
            {
                // A node named "Root" stands for absence: "Yes" passes on any other name, "No"
                // only on Root.
                if ((node.Current.Name != "Root" && rule.Value1 == "Yes") ||
                    (node.Current.Name == "Root" && rule.Value1 == "No"))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// This method checks the keywords
        /// </summary>
        /// <param name="node"></param>
        /// <param name="rule"></param>
        /// <returns></returns>
        static internal bool CheckKeyword(XPathNodeIterator node, Rule rule)
        {
            if (node.MoveNext())
            {
                // Keywords are one per line; splitting on CR and LF with empty entries removed
                // copes with CRLF and LF line ends (and on the tab that Mono's textarea puts before
                // the text).
                string[] keywords = rule.Value1.Split(new char[] { '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                // Any operator other than "match all words" is treated as match any word.
                if (rule.Operator == "match all words")
                {
                    bool result = true;


                    // No keywords (empty Value1) makes match-all true and match-any false.
                    for (int i = 0; i < keywords.Length; i++)
                    {
                        // Matching is case-sensitive and on substrings, and only the first
                        // selected node is tested.
                        if (!node.Current.Value.Contains(keywords[i]))
                            result = false;
                    }
                    return result;
                }
                else
                {
                    for (int i = 0; i < keywords.Length; i++)
                    {
                        if (node.Current.Value.Contains(keywords[i]))
                            return true;
                    }

                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This method checks the range
        /// </summary>
        /// <param name="node"></param>
        /// <param name="rule"></param>
        /// <returns></returns>
        static internal bool CheckRange(XPathNodeIterator node, Rule rule)
        {
            if (node.MoveNext())
            {
                double Value;

                // Any parse failure, of the node value or of either bound, makes the rule fail
                // instead of throwing.
                try
                {
                    Value = Convert.ToDouble(node.Current.Value);

                    double MinValue;
                    double MaxValue;

                    // A "*" anywhere in a bound leaves that side open; e.g. Value1 "*", Value2
                    // "10" accepts any value up to 10.
                    if (rule.Value1.Contains("*"))
                        MinValue = Double.MinValue;
                    else
                        MinValue = Convert.ToDouble(rule.Value1);

                    if (rule.Value2.Contains("*"))
                        MaxValue = Double.MaxValue;
                    else
                        MaxValue = Convert.ToDouble(rule.Value2);

                    // Both bounds are inclusive: with 5 and 10, the values 5 and 10 pass.
                    if (Value >= MinValue && Value <= MaxValue)
                        return true;
                    else
                        return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This method checks if a node has a certain value
        /// </summary>
        /// <param name="node"></param>
        /// <param name="rule"></param>
        /// <returns></returns>
        static internal bool CheckSpecificValue(XPathNodeIterator node, Rule rule)
        {

            if (node.MoveNext())
            {
                // String checks are ordinal and case-sensitive against the first selected node; an
                // unknown operator fails.
                switch (rule.Operator)
                {
                    case "starts with":
                        return node.Current.Value.StartsWith(rule.Value1);
                    case "ends with":
                        return node.Current.Value.EndsWith(rule.Value1);
                    case "contains":
                        return node.Current.Value.Contains(rule.Value1);

                    case "exactly":
                        return node.Current.Value.Equals(rule.Value1);
                    default:
                        return false;
                }
            }
            else
                return false;
        }





    }
}

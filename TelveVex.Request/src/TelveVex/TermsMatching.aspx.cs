using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Xml;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ClassComponents;

namespace TelveVex
{
	/// <summary>
	/// Zusammenfassung für TermsMatching.
	/// </summary>
	public class TermsMatching : System.Web.UI.Page
	{
		/// <summary>
		/// Shared by GetMatchTerms and GetMatchTermsFromXml. The helper appends to this field
		/// rather than to a fresh list, so calling GetMatchTerms twice in one request would list
		/// every match term twice.
		/// </summary>
		protected System.Collections.ArrayList matchterms = new System.Collections.ArrayList();
		/// <summary>
		/// Filled by GetQueryTermsFromXml, which appends to this field. Its order follows document
		/// order of the selected QueryTerm nodes.
		/// </summary>
		protected System.Collections.ArrayList queryterms = new System.Collections.ArrayList();
		/// <summary>
		/// Appended to by GetSingleTermMatchValue. Stays empty when precisClicked is not set, and
		/// then no stars are drawn.
		/// </summary>
		protected System.Collections.ArrayList matchvalues = new System.Collections.ArrayList();
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.Label QueryID;
		protected System.Web.UI.WebControls.Label ServiceID;
		protected System.Web.UI.WebControls.Label ServiceName;
		protected System.Web.UI.WebControls.Label LoriTerm;
		protected System.Web.UI.WebControls.Label LspecTerm;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label oriTerm;
		protected System.Web.UI.WebControls.Label specTerm;
		protected System.Web.UI.WebControls.Label matchValue;
		protected System.Web.UI.WebControls.Button submit;
		
		/// <summary>
		/// One document shared by all three loaders. Each loader reloads it through GetXmlDoc, so
		/// the file is read three times per first request.
		/// </summary>
		XmlDocument xmlDoc = new XmlDocument();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) 
			{
				if (Session["CurrentServiceID"] != null)
					ServiceID.Text = Session["CurrentServiceID"].ToString();
				if (Session["CurrentServiceName"] != null)
					ServiceName.Text = Session["CurrentServiceName"].ToString();
				if (Session["CurrentQueryID"] != null)
					QueryID.Text = Session["CurrentQueryID"].ToString();
				// A missing CurrentQueryID converts to 0, and the page then tries to load
				// MatchedServices_0.xml.
				int tempQueryID = 0;
				tempQueryID = Convert.ToInt32(Session["CurrentQueryID"]);
				// The three loaders fill three parallel columns of labels joined by <br>. Rows
				// line up only when the number of query-term lines equals the number of match-term
				// and match-value lines.
				GetQueryTerms(tempQueryID);
				GetMatchTerms(tempQueryID);
				GetMatchValue(tempQueryID);
			}
		}


		/// <summary>
		/// Zugreifen auf die MatchedServices - XmlDatei
		/// </summary>
		/// <param name="qid">Query-ID</param>
		/// <returns>XmlDocument</returns>
		private XmlDocument GetXmlDoc(int qid)
		{		
			// Clearing the resolver stops Load from fetching DTDs or external entities that the
			// file refers to.
			xmlDoc.XmlResolver = null;
			// The path is the configured XmlFilePath plus
			// MatchedServices\Detailed\MatchedServices_<qid>.xml. For example, qid 12 reads
			// MatchedServices_12.xml. XmlFilePath must end with a path separator.
			xmlDoc.Load(SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed\\MatchedServices_" + qid + ".xml");
			
			return xmlDoc;
		}


		/// <summary>
		/// Methode zum Holen der Queryterms aus der Xml-Datei
		/// </summary>
		/// <param name="qid">Query-ID</param>
		private void GetQueryTerms(int qid)
		{
			XmlNodeList xnRes = null;
			XmlNodeList xnNumOfTerms = null;				
			GetXmlDoc(qid);
			
			// Empty when CurrentServiceID is not in session; the terms are then shown as not
			// available.
			string serviceid = Convert.ToString(Session["CurrentServiceID"]);
			
			if (Session["precisClicked"] != null && serviceid != "")
			{
				// The service ID goes into the XPath without quotes, so it must be numeric for the
				// predicate to compare as a number.
				xnRes = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceid + "]/Facet/FacetSpecificationData/Description/ShortServiceDescription/SingleTerm/QueryTerm[@QueryTerm]");
				xnNumOfTerms = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceid + "]/Facet/FacetSpecificationData/Description/ShortServiceDescription/SingleTerm/QueryTerm/MatchTerm");
			
				queryterms = GetQueryTermsFromXml(qid, xnRes);
				
				for (int i = 0; i < queryterms.Count; i++ )
				{
					// Each query term is repeated once per MatchTerm child. That way the left
					// column has one line for every match-term line on the right. A term with no
					// MatchTerm children produces no line.
					int anz = GetNumOfTerms(queryterms[i].ToString(), qid, xnNumOfTerms);
					for (int j = 0; j < anz; j++)
					{
						oriTerm.Text += HttpUtility.HtmlEncode(queryterms[i].ToString());
						oriTerm.Text += "<br>";
					}
				}
			}
			else
			{
				oriTerm.Text = "Not available!";
			}
		}


		/// <summary>
		/// Methode zum Holen der Matchterms aus der Xml-Datei
		/// </summary>
		/// <param name="qid">Query-ID</param>
		private void GetMatchTerms(int qid)
		{
			XmlNodeList xnRes = null;
			XmlNodeList xnExpanType = null;			
			GetXmlDoc(qid);
			
			string serviceid = Convert.ToString(Session["CurrentServiceID"]);
			string parentterm = "";			
					
			if (Session["precisClicked"] != null && serviceid != "")
			{
				xnRes = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceid + "]/Facet/FacetSpecificationData/Description/ShortServiceDescription/SingleTerm/QueryTerm/MatchTerm");
				xnExpanType = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceid + "]/Facet/FacetSpecificationData/Description/ShortServiceDescription/SingleTerm/QueryTerm/MatchTerm[@ExpansionType]");
				
				matchterms = GetMatchTermsFromXml(qid, xnRes);
				 
				for (int i = 0; i < matchterms.Count; i++ )
				{  
					// The returned query term is the last matching MatchTerm's parent, trimmed.
					// When the same match term appears under several query terms, only the last
					// one counts.
					parentterm = GetMatchTermsParent(matchterms[i].ToString(), qid, xnRes);
				
					string expType = GetSingleTermExpansionType(matchterms[i].ToString(), qid, xnExpanType);
				
					string colorterm = "";
				
					// Red marks a match term that differs from the query term it came from, such
					// as an expanded term. An identical term is shown plain.
					if (matchterms[i].ToString() != parentterm)
					{
						// The Replace substitutes the whole string with its HTML-encoded form
						// wrapped in a red font tag. The encoding keeps XML text from being
						// rendered as markup.
						colorterm = matchterms[i].ToString().Replace(matchterms[i].ToString(), "<font color = red >" + HttpUtility.HtmlEncode(matchterms[i].ToString()) + "</font>");
					}
					else
					{
						colorterm = HttpUtility.HtmlEncode(matchterms[i].ToString());
					}
					
					// The expansion type is added in brackets only when one was found. For
					// example, "car(synonym)".
					if (expType != "")
					{
						specTerm.Text += colorterm + "(" + HttpUtility.HtmlEncode(expType) + ")";
						specTerm.Text += "<br>";
					}
					else
					{
						specTerm.Text += colorterm;
						specTerm.Text += "<br>";
					}
				}
			}
			else
			{
				specTerm.Text = "No available!";
			}
		}


		/// <summary>
		/// Methode zum Holen der MatchValues aus der (Xml-Datei)
		/// </summary>
		/// <param name="qid">Query-ID</param>
		private void GetMatchValue(int qid)
		{
			XmlNodeList xnRes = null;
			GetXmlDoc(qid);
			
			string serviceid = Convert.ToString(Session["CurrentServiceID"]);

			if (Session["precisClicked"] != null && serviceid != "")
			{
				xnRes = xmlDoc.SelectNodes("/MatchedServices/MatchedService[@ServiceId=" + serviceid + "]/Facet/FacetSpecificationData/Description/ShortServiceDescription/SingleTerm/QueryTerm/MatchTerm[@MatchValue]");
				matchvalues = GetSingleTermMatchValue(qid, xnRes);
			}

			// This runs even without precisClicked, but matchvalues is empty then.
			for (int i = 0; i < matchvalues.Count; i++ )
			{
				// Each 0.2-wide band maps to one to five stars. For example, 0.45 gives 3stars. A
				// value of 0 or less, or above 1.0, adds no line at all, which shifts this column
				// against the term columns. Values are parsed with the invariant culture.
				double value = Convert.ToDouble(matchvalues[i], CultureInfo.InvariantCulture);
				if (value > 0.0 && value <= 0.2)
				{
					matchValue.Text += "<img src='images/star.JPG' border=0 /> ";
					matchValue.Text += "<br>";
				}
				else if(value > 0.2 && value <= 0.4)
				{
					matchValue.Text += "<img src='images/2stars.JPG' border=0 /> ";
					matchValue.Text += "<br>";
				}
				else if(value > 0.4 && value <= 0.6)
				{
					matchValue.Text += "<img src='images/3stars.JPG' border=0 /> ";
					matchValue.Text += "<br>";
				}
				else if(value > 0.6 && value <= 0.8)
				{
					matchValue.Text += "<img src='images/4stars.JPG' border=0 /> ";
					matchValue.Text += "<br>";
				}
				else if(value > 0.8 && value <= 1.0)
				{
					matchValue.Text += "<img src='images/5stars.JPG' border=0 /> ";
					matchValue.Text += "<br>";
				}
			}
 		
		}

		
		/**************************************************************
		 * Hilfsmethoden zum Arbeiten mit der Xml-Datei *
		 * ************************************************************/

		/// <summary>
		/// Holen der QueryTerms aus der Xml-Datei
		/// </summary>
		/// <param name="SelNodes">Selektierte XmlNodes</param>
		/// <param name="qid">Query-ID</param>
		/// <returns></returns>
		private ArrayList GetQueryTermsFromXml(int qid, XmlNodeList SelNodes) 
		{			
			// Null checks on enumerated nodes have no effect here, because XmlNodeList does not
			// yield null. The attribute is guaranteed by the [@QueryTerm] predicate.
			foreach (XmlNode xNode in SelNodes)
			{
				if(xNode != null)  
				{			   	
					queryterms.Add(xNode.Attributes["QueryTerm"].Value.ToString());
				}
			}
			return queryterms;
		}

		
		/// <summary>
		/// Holen der MatchTerms aus der Xml-Datei
		/// </summary>
		/// <param name="selNode">Selektierter XmlNode</param>
		/// <param name="qid">Query-ID</param>
		/// <returns></returns>
		private ArrayList GetMatchTermsFromXml(int qid, XmlNodeList selNode) 
		{			
			foreach (XmlNode xNode in selNode)
			{
				if(xNode != null)  
				{							   	
					matchterms.Add(xNode.InnerText.ToString());
				}
			}
			return matchterms;
		}


		/// <summary>
		/// Counts the MatchTerm nodes whose parent's QueryTerm attribute equals qterm exactly,
		/// untrimmed and case-sensitive. The parent must carry a QueryTerm attribute, or this
		/// throws.
		/// </summary>
		private int GetNumOfTerms(string qterm, int qid, XmlNodeList selNode)
		{
			int count = 0;
			foreach (XmlNode xNode in selNode)
			{
				if(xNode != null)  
				{
					if (xNode.ParentNode.Attributes["QueryTerm"].Value == qterm)
					{
						count++;
					}
				}
			}
			return count;
		}


		/// <summary>
		/// Methode zum Holen des Attributes des ElternNodes für die MatchTerms
		/// </summary>
		/// <param name="mterm">MatchTerm</param>
		/// <param name="qid">Query-ID</param>
		/// <returns>string</returns>
		private string GetMatchTermsParent(string mterm, int qid, XmlNodeList selNode)
		{
			string parentterm = "";
			
			foreach (XmlNode xNode in selNode)
			{
				if(xNode != null)  
				{
					if (xNode.InnerText.ToString() == mterm)
					{
						// Unlike GetNumOfTerms, this comparison value is trimmed, so a query term
						// with surrounding spaces still compares equal in GetMatchTerms.
						parentterm = xNode.ParentNode.Attributes["QueryTerm"].Value.ToString().Trim();
					}
				}
			}
			return parentterm;
		}


		/// <summary>
		/// Methode zum Holen des Attributes 'ExpansionType' für die SingleTerm's der Queries (Querybedingungen)
		/// </summary>
		/// <param name="mterm">MatchTerm</param>
		/// <param name="qid">Query-ID</param>
		/// <returns>string</returns>
		private string GetSingleTermExpansionType(string mterm, int qid, XmlNodeList expanNode) 
		{
			// Holds the ExpansionType, not a parent term. It returns an empty string when no
			// node's text matches, and the last match wins when there are duplicates.
			string parentterm = "";

			
			foreach (XmlNode xNode in expanNode)
			{
				if(xNode != null)  
				{
					if (xNode.InnerText.ToString() == mterm)
					{
						parentterm = xNode.Attributes["ExpansionType"].Value.ToString();
					}
				}
			}			
			return parentterm;
		}


		/// <summary>
		/// Methode zum Holen des 'MatchValues' aus der Xml-Datei (Attribute 'MatchValue' eines MatchTerms - ChildNode von MatchService)
		/// </summary>
		/// <returns>ArrayList</returns>
		private ArrayList GetSingleTermMatchValue(int qid, XmlNodeList selNode) 
		{
			foreach (XmlNode xNode in selNode)
			{
				if(xNode != null)  
				{							   	
					matchvalues.Add(xNode.Attributes["MatchValue"].Value.ToString());
				}
			}
			return matchvalues;
		}
		
		protected void submit_Click(object sender, System.EventArgs e)
		{
			// Closes the popup window on the client. This page is expected to have been opened by
			// script.
			Response.Write( "<script language = Javascript>var win=window.close();</script>");
		}
	}
}

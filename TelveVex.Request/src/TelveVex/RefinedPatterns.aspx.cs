/*
 * Lists the refined patterns matched for the query in Session["CurrentQueryID"], read from
 * RefinedPatterns_<id>.xml in the folder given by the XmlFilePath setting, with every row checked
 * by default. On the first request Page_Load counts the patterns, binds the grid and checks all
 * rows; later postbacks rely on the grid's view state. Save2 removes each unchecked pattern from
 * that file, writes it back and reloads the page so the grid shows the trimmed list. A row command
 * stores the pattern and query in session and opens the detail page, using the query ID kept in
 * the QueryID label.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Data.SqlClient;
using ClassComponents;

namespace TelveVex
{
	/// <summary>
	/// Summary description for RefinedPatterns.
	/// </summary>
	public class RefinedPatterns : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label QueryID;
		protected System.Web.UI.WebControls.Label NumOfPatterns;
		protected System.Web.UI.WebControls.Button BackToOriService;
		protected System.Web.UI.WebControls.Label Label1;
		protected skmDataGrid.PrettyDataGrid PatternDataGrid;
		protected ArrayList functionalReqTypes = new ArrayList();
		protected ArrayList nonFunctionalReqTypes = new ArrayList();
		protected System.Collections.ArrayList selectedActions = new ArrayList();
		protected System.Collections.SortedList selectedActionsTemp = new SortedList();
		private  XmlDocument xmlDoc=new XmlDocument();
		protected System.Web.UI.WebControls.Label Label2;		
		protected System.Web.UI.WebControls.Button Save2;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				
				// Binding only on the first request keeps the user's checkbox choices on postback,
				// which StoreDisSelectedPatterns reads during Save2.
				if (!this.Page.IsPostBack)
				{
					if (Session["CurrentQueryID"] != null)
					{
						int reqID=0;	
						reqID = GetQueryID();
						this.QueryID.Text = reqID.ToString();
					
						ArrayList allPatterns = new ArrayList();
						allPatterns = GetAllPatterns(reqID);
						// The count is the number of PatternId nodes in the file; three nodes give
						// "There are 3 pattern(s)".
						this.NumOfPatterns.Text = "There are "+allPatterns.Count + " pattern(s)";
					
						if (allPatterns.Count!=0)
						{

							BindGridPatterns(reqID);
							// Runs after binding so every row starts selected; unchecking a row is
							// what marks a pattern for removal on save.
							CheckAllPatterns();
						}
						else
						{
							Label2.Text="There are no patterns found!";					
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				// Any failure, such as a missing refined file, is traced and a general message is
				// written into the page instead of the grid.
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred while loading the patterns.");
			}

		}
		
		//To get Queid.
		private int GetQueryID()
		{
			// Callers check that the session value is present before calling.
			int qid = System.Convert.ToInt32(Session["CurrentQueryID"]);
			return qid;
		}

		//To return XMLDocument for matched patterns
		private XmlDocument GetXmlDoc(int qid)
		{
			// For query 42 this loads XmlFilePath +
			// MatchedPatterns\Detailed\MatchedPatterns_42.xml, the detailed file rather than the
			// refined one the rest of the page uses.
			xmlDoc.Load(SettingsTool.GetSetting("XmlFilePath")
				+"MatchedPatterns\\Detailed\\MatchedPatterns_"
				+qid+".xml");
			return xmlDoc;
		}

		//Check all patterns
		private void CheckAllPatterns()
		{
			DataGridItemCollection patternGridItems = this.PatternDataGrid.Items;
			for (int i=0;i<patternGridItems.Count;i++)
			{
				CheckBox chkbox;
				chkbox=((System.Web.UI.WebControls.CheckBox)(patternGridItems[i].FindControl("selectPattern")));
				if (chkbox!=null)
				{
					if (chkbox.Checked==false) chkbox.Checked=true;
				}				
			}
		}
		

		//To bind patterns with patterGrid
		private void BindGridPatterns(int qid)
		{
			DataSet dsMatchedPatterns=new DataSet();
			// ReadXml builds tables from the file's element structure, and the grid binds to the
			// data set's first table.
			dsMatchedPatterns.ReadXml(SettingsTool.GetSetting("XmlFilePath")+
			"MatchedPatterns\\Refined\\RefinedPatterns_"
			+qid+".xml");		
			this.PatternDataGrid.DataSource=dsMatchedPatterns;
			this.PatternDataGrid.DataBind();
		}

		//Get All patterns from RefinedPatterns_xxx.xml file
		private ArrayList GetAllPatterns(int qid)
		{
			ArrayList allMatchedPatterns = new ArrayList();
			XmlDocument xmlDoc=new XmlDocument();
			xmlDoc.Load(SettingsTool.GetSetting("XmlFilePath")
			+"MatchedPatterns\\Refined\\RefinedPatterns_"
			+qid+".xml");						
			// Selects the PatternId child of each MatchedPattern under the MatchedPatterns root
			// and keeps their text in document order.
			XmlNodeList matchedPatternsNodes = xmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern/PatternId");
			string tempPattern;
			foreach (XmlNode patternNode in matchedPatternsNodes) 
			{
				if (patternNode!=null)
				{
					tempPattern=patternNode.InnerText;								
					allMatchedPatterns.Add(tempPattern);					
				}
			}
			return allMatchedPatterns;
		}

		//get dis-selected patterns
		private ArrayList StoreDisSelectedPatterns() 
		{
			ArrayList disselectedPatterns = new ArrayList();
			foreach (DataGridItem dgItem in PatternDataGrid.Items)
			{
				// The non-short-circuit & still needs all three tests to pass, so header, footer
				// and pager rows are skipped.
				if (dgItem.ItemType!=ListItemType.Header & dgItem.ItemType!=ListItemType.Footer & dgItem.ItemType!=ListItemType.Pager)
				{
					// The selection checkbox is expected in the fifth cell of each data row.
					bool select=((System.Web.UI.WebControls.CheckBox)(dgItem.Cells[4].FindControl("selectPattern"))).Checked;
					if (select==false) 
					{
						string tempPattern="";
						// The row's data key is the pattern value later compared with each pattern
						// element in the refined file.
						tempPattern=(PatternDataGrid.DataKeys[dgItem.ItemIndex]).ToString();
						disselectedPatterns.Add(tempPattern);
					}
				}
			}			
			return disselectedPatterns;
		}

		protected void BackToOriService_Click(object sender, System.EventArgs e)
		{
			// Reopens the pattern matching page in the popup window named big and then closes this
			// window.
			Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('PatternMatching.aspx','big','width=770,height=800,resizable=yes','true');</script>");
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}

		protected void PatternDataGrid_PatternMatchingCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				string patternID = e.Item.Cells[0].Text.ToString();//current pattern ID
				string patternName = e.Item.Cells[1].Text.ToString();//current pattern name
				// The query ID comes from the label set on first load, which view state keeps
				// across postbacks.
				int qid = System.Convert.ToInt32(this.QueryID.Text);//current query ID  

				Session["CurrentPatternID"] = patternID;
				Session["CurrentQueryID"] = qid;
				Session["CurrentPatternName"] = patternName;

				//redirect to the page: ViewPatternMatching.aspx (show details about the selected pattern)
				Response.Redirect("ViewPatternMatching.aspx");
			}
			catch(System.Exception ex)
			{
				Session["ErrorMsg"] = ex.Message;
				Response.Write("<script language = Javascript> var newWindow = null; if (newWindow){ if (!newWindow.closed){ newWindow.focus(); }} var win=window.open('ErrorPage.aspx','big','width=670,height=385,resizable=yes','true');</script>");
			}
		}

		protected void Save2_Click(object sender, System.EventArgs e)
		{
			if (Page.IsValid) 
			{
				try 
				{
					if (Session["CurrentQueryID"] != null)
					{
						int reqID = GetQueryID();	
						XmlDocument xmlDoc = new XmlDocument();
						// The reader holds the refined file open until it is closed below, before
						// the writer opens the same path.
						XmlTextReader xmlReader = new XmlTextReader(SettingsTool.GetSetting("XmlFilePath")+"MatchedPatterns\\Refined\\RefinedPatterns_"+reqID+".xml");
						xmlDoc.Load(xmlReader);
						ArrayList dissselectedPatterns = new ArrayList();	
						dissselectedPatterns=StoreDisSelectedPatterns();					
						XmlNodeList matchedPatternsNodes = xmlDoc.SelectNodes("/MatchedPatterns");
						
						foreach (XmlNode root in matchedPatternsNodes)
						{
							if (root!=null)
							{
								for(int i=0;i<dissselectedPatterns.Count;i++)
								{
									foreach(XmlNode child in root)
									{
										if (child!=null)
										{
											// Matches on the text of each pattern element's first
											// child against the unchecked pattern value.
											if (child.FirstChild.InnerText==dissselectedPatterns[i].ToString())
											{
												root.RemoveChild(child);
											}
										}
									}
								}
						
								xmlReader.Close();
								XmlTextWriter xmlWriter = new XmlTextWriter (SettingsTool.GetSetting("XmlFilePath")+"MatchedPatterns\\Refined\\RefinedPatterns_"+reqID+".xml", null);
								xmlWriter.Formatting = Formatting.Indented;
								xmlWriter.Indentation = 4;
								xmlDoc.Save(xmlWriter);
								xmlWriter.Flush();
								xmlWriter.Close();
								// Redirecting to this page gives a fresh first request, so
								// Page_Load rereads the saved file and rebinds the grid.
								Response.Redirect("RefinedPatterns.aspx");
							}
						}						
					}
				}
				catch(System.Exception err)
				{
					// Redirect raises ThreadAbortException, which this catch also traps, so it is
					// traced on a successful save as well.
					System.Diagnostics.Trace.TraceError(err.ToString());
					Response.Write("An error occurred.");
				}			
			} 
		}
	}
}

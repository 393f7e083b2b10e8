/*
 * Lets the user review the patterns matched for the query held in Session["CurrentQueryID"]. A
 * first load reads MatchedPatterns\Basic\Basic_MatchedPatterns_{id}.xml under the XmlFilePath
 * setting twice: once to count PatternId nodes and once to bind the grid, where every row starts
 * checked. On save, the ids of unchecked rows are removed from a fresh copy of that file. The
 * result goes to MatchedPatterns\Refined\RefinedPatterns_{id}.xml, and the page then moves to
 * RefinedPatterns.aspx.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ClassComponents;
using XMLProc;
using System.Xml;

namespace TelveVex
{
	/// <summary>
	/// Summary description for PatternMatching.
	/// </summary>
	public class PatternMatching : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;		
		protected System.Web.UI.WebControls.Label QueryID;
		protected System.Web.UI.WebControls.Label NumOfPatterns;
		protected System.Web.UI.WebControls.Label Label1;
		protected skmDataGrid.PrettyDataGrid PatternDataGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton Save2;
		
		/// <summary>
		/// All of this runs only on the first request. Without a query id in session, the page
		/// stays empty and shows no message.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{			
				if (!Page.IsPostBack)
				{					
					if(Session["CurrentQueryID"]!=null)
					{
						int QueryID1 = 0;

						QueryID1 = Convert.ToInt32(Session["CurrentQueryID"]);						
						QueryID.Text = QueryID1.ToString();
			
						// The pattern count only chooses between binding the grid and showing the
						// empty message.
						ArrayList PatternArray = GetAllPatterns(QueryID1);
						NumOfPatterns.Text = "There are " + PatternArray.Count.ToString() + " pattern(s)";

						if(PatternArray.Count!=0)
						{
							BindGridPatterns(QueryID1);
							// Runs right after DataBind, because the checkboxes exist only once
							// the grid rows have been created.
							CheckAllPatterns();
						}
						else
						{
							Label2.Text = "There are no patterns found!";
						}						
					}
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred while loading the patterns.");
			}
		}

		private int GetQueryID()
		{					
			int QueryID = Convert.ToInt32(Session["CurrentQueryID"]);
			return QueryID;
		}

		/// <summary>
		/// Ticks the selectPattern checkbox on every row, so by default a save keeps every pattern.
		/// Only rows the user unticks are removed.
		/// </summary>
		private void CheckAllPatterns()
		{
			DataGridItemCollection col = PatternDataGrid.Items;				

			for (int i=0; i<col.Count; i++)
			{
				CheckBox cb = (CheckBox)col[i].FindControl("selectPattern");

				if (cb != null)
				{
					if (cb.Checked == false)
						cb.Checked = true;
				}
			}
		}

		private void BindGridPatterns(int qid)
		{	
			DataSet ds = new DataSet();
			// Reads the same file that GetAllPatterns counted, so the count and the grid rows come
			// from one source.
			ds.ReadXml(SettingsTool.GetSetting("XmlFilePath")+"MatchedPatterns\\Basic\\Basic_MatchedPatterns_"+qid+".xml");			
			PatternDataGrid.DataSource = ds;
			PatternDataGrid.DataBind();					
		}		

		private ArrayList GetAllPatterns(int qid)
		{
			ArrayList MatchedPatternArray = new ArrayList();
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(SettingsTool.GetSetting("XmlFilePath")+"MatchedPatterns\\Basic\\Basic_MatchedPatterns_" +qid+ ".xml"); 
			// Collects one string for each PatternId under a MatchedPattern element. Save2_Click
			// relies on this same element being the first child of each MatchedPattern.
			foreach(XmlNode node in xmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern/PatternId")) 
			{
				if (node != null)
				{
					string temp = node.InnerText;
					MatchedPatternArray.Add(temp);
				}				
			}
			return MatchedPatternArray;
		}
		
		/// <summary>
		/// Returns the grid data keys of the unchecked rows, meaning the patterns to drop, not the
		/// ones to keep.
		/// </summary>
		private ArrayList StoreDisSelectedPatterns()
		{
			ArrayList PatternArray = new ArrayList();
			foreach (DataGridItem dgi in PatternDataGrid.Items)
			{
				if (!(dgi.ItemType == ListItemType.Header | dgi.ItemType == ListItemType.Footer | dgi.ItemType == ListItemType.Pager))
				{					
					Boolean checkTemp;
					// The checkbox is looked up in the fifth cell (index 4), so the column order
					// in the page markup must keep it there.
					checkTemp = ((CheckBox)(dgi.Cells[4].FindControl("selectPattern"))).Checked;
					if(checkTemp == false)
					{
						//string needs to remove
						
						string selectedItem = PatternDataGrid.DataKeys[dgi.ItemIndex].ToString(); 
						PatternArray.Add(selectedItem);						
					}	
				}//if not header
			}//foreach
			return PatternArray;
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    			
			this.Save2.Click += new System.Web.UI.ImageClickEventHandler(this.Save2_Click);
		}
		#endregion

		private void Save2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Stays false when validation fails or no query id is in session, so in those cases
			// the redirect still happens without writing a file.
			bool saveFailed = false;
			if(Page.IsValid)
			{
				try
				{															
					if(Session["CurrentQueryID"]!=null)
					{
						int qid = GetQueryID();						
						XmlDocument xmlDoc = new XmlDocument();
						XmlTextReader reader = new XmlTextReader(SettingsTool.GetSetting("XmlFilePath")+"MatchedPatterns\\Basic\\Basic_MatchedPatterns_" +qid+ ".xml");
						// With no resolver, external resources referenced by the file are not
						// fetched while it loads.
						reader.XmlResolver = null;
						xmlDoc.Load(reader);												
						ArrayList dispatArray = new ArrayList();
						dispatArray = StoreDisSelectedPatterns();						
		
						// Selects the root element. Each of its MatchedPattern children is checked
						// against every removed id.
						XmlNodeList nodeList = xmlDoc.SelectNodes("/MatchedPatterns");
						foreach (XmlNode parentNode in nodeList) 
						{
							if (parentNode != null)
							{
								for(int i=0; i<dispatArray.Count; i++)
								{	
									foreach (XmlNode childNode in parentNode) 
									{
										if(childNode!=null)
										{
											// Compares the text of the first child of each pattern
											// node, expected to be PatternId, with the grid key of
											// an unchecked row.
											if(childNode.FirstChild.InnerText == dispatArray[i].ToString())
											{
												parentNode.RemoveChild(childNode);
											}
										}
									}
								}//for						

								// The refined file is written under a separate Refined folder, so
								// the Basic file read on page load is never changed.
								XmlTextWriter writer = new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath")+"MatchedPatterns\\Refined\\RefinedPatterns_" +qid+ ".xml", null);
								writer.Formatting = Formatting.Indented;
								writer.Indentation = 4;                
								xmlDoc.Save(writer);
								writer.Flush();
								writer.Close();
							}//if not null
						}
						// The reader is closed only after the save, and it is skipped if an
						// exception is thrown first.
						reader.Close();
					}
				}
				catch(Exception ex)
				{
					System.Diagnostics.Trace.TraceError(ex.ToString());
					Response.Write("An error occurred.");
					saveFailed = true;
				}																
			}			

			// The kept patterns are shown next in this window; a failed save stays here with its
			// error text.
			if(!saveFailed)
				Response.Redirect("RefinedPatterns.aspx");
		}
	}
}

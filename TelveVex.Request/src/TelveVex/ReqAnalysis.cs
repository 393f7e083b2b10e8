/*
 * Shows the query ID held in session under CurrentQueryID when the page is first requested, and
 * closes the browser window when the save button is clicked. Apart from that session value,
 * nothing is read or written.
 */
using System;
using System.Data.Odbc;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ClassComponents;
using DBUpdate_;
using DBSelect_;
using DBInsert_;

namespace TelveVex
{
	public class ReqAnalysis : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.Label QueryID;
		protected AllReqDataGrid2 AllReqDataGrid21;
		protected System.Web.UI.WebControls.Button Save2;

		// xmlDoc
		private System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument(); 

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (!Page.IsPostBack)
				{
					// Without a current query ID the label stays as designed in markup.
					if (Session["CurrentQueryID"] != null)
					{	
						int queryID = 0;
						// Convert.ToInt32 throws on a session value that is not numeric. The catch
						// below then logs the error and writes a generic message.
						queryID = Convert.ToInt32(Session["CurrentQueryID"]);
						QueryID.Text = queryID.ToString();
					}
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred.");
			}				
		}

		protected void Save2_Click(object sender, System.EventArgs e)
		{
			// Only closes the browser window; nothing is saved here.
			Response.Write("<script language = Javascript>"+
				"var win=window.close();</script>");
		}
	}
}

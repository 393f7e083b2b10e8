/*
 * Shows the current query id from session on the first load, alongside the non-functional
 * requirement grid control, and lets Save2 close the popup.
 */
namespace TelveVex
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DBSelect_;
	using DBUpdate_;
	/// <summary>
	///Summary description for NFR.
	/// </summary>
	public class NFR : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.Label QueryID;
		protected AllNFReqDataGrid AllNFReqDataGrid1;
		protected System.Web.UI.WebControls.Button Save2;
		System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();


		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				if(!this.Page.IsPostBack)
				{
					if(Session["CurrentQueryID"] != null)
					{
						int qid = 0;
						// A non-numeric session value makes this throw, and the catch below traces
						// it.
						qid = Convert.ToInt32(Session["CurrentQueryID"]);
						QueryID.Text = qid.ToString();
					}
				}
			}
			catch(Exception E)
			{
				System.Diagnostics.Trace.TraceError(E.ToString());
				Response.Write("An error occurred.");
			}
		}

		protected void Save2_Click(object sender, System.EventArgs e)
		{
			// Only closes the browser window; nothing is saved here.
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}

	}
}

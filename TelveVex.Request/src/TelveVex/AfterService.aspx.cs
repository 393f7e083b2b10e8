namespace TelveVex
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DBUpdate_;
	using DBSelect_;
	using DBInsert_;
	using DBDelete_;
	using System.Data.OleDb;
	using System.Web.Security;
	using ClassComponents;

	using WSD;	
	
	/// <summary>
	///Summary description for SuccessPattern.
	/// </summary>
	public class SuccessPattern : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button OkButton;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The compared value is a constant, so the session entry is always written before the popup
		/// closes.
		/// </summary>
		protected void OkButton_Click(object sender, System.EventArgs e)
		{
			string successPattern = "Success";

			if(successPattern == "Success")
				Session["PatternSuccess"] = successPattern;

			Response.Write("<script language = javascript>");
			// Reloads the opener on the query construction page so it can pick up the stored
			// pattern, then closes this popup.
			Response.Write("window.opener.location.href='ConstructQueryUC.aspx?section_ID=16&module_ID=64';");
			Response.Write("window.close()</script>");
			Response.Write("<script language = Javascript>var win=window.close();</script>");
		}
	}
}

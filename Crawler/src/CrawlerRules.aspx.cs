/*
 * Lists crawler rules in one data grid and lets the user drill into a multi-rule, edit or delete a
 * rule, go back, or open the add-rule wizard. BindGrid fills the grid with all rules, and
 * BindMultiRuleGrid reuses the same grid for the parts of one multi-rule, so both set the same
 * column indexes. BackButton is shown only in the multi-rule view. The header text of column 2 is
 * kept in view state so a later bind can undo the "No Rules!" placeholder.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using Crawler.DataService_;
using Crawler.DBSelect_;
using Crawler.DBInsert_;
using Crawler.DBUpdate_;
using Crawler.DBDelete_;

namespace Crawler
{
	/// <summary>
	/// Summary description for CrawlerRules.
	/// </summary>
	public class CrawlerRules : System.Web.UI.Page
	{
		protected skmDataGrid.PrettyDataGrid PrettyDataGrid1;
		protected System.Web.UI.WebControls.ImageButton AddRule;
		protected System.Web.UI.WebControls.LinkButton AddRuleWizard;
		protected System.Web.UI.WebControls.LinkButton BackButton;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request; postbacks keep the grid from view state,
			// and handlers rebind themselves when the data changes.
			if(!IsPostBack)
				BindGrid();
		}

		protected void PrettyDataGrid1_EditCommand(object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Only rows whose "Multi" image is visible switch the grid. The text of cell 0 is
			// parsed as the rule id, so that column must render the id as plain text.
			if(((System.Web.UI.WebControls.Image)e.Item.Cells[0].FindControl("Multi")).Visible)
				BindMultiRuleGrid(Convert.ToInt32(e.Item.Cells[0].Text));
		}

		protected void BindGrid()
		{
			DBSelect dbs = new DBSelect();
			dbs.GetAllActiveRules();
			DataSet ds = dbs.GetAllRulesDS();
			// Saved once, before an empty-list bind can replace the header with "No Rules!", so
			// the else branch can put the real header back.
			if(ViewState["RuleHeader"] == null)
				ViewState["RuleHeader"] = PrettyDataGrid1.Columns[2].HeaderText;
			
			if(ds.Tables[0].Rows.Count == 0)
			{
				// An empty table would render no rows, so one blank row is added to show a header
				// carrying the "No Rules!" message while the data columns are hidden.
				ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
				PrettyDataGrid1.Columns[0].Visible = false;
				PrettyDataGrid1.Columns[1].Visible = false;
				PrettyDataGrid1.Columns[2].HeaderText = "No Rules!";
				PrettyDataGrid1.Columns[3].Visible = false;
				PrettyDataGrid1.Columns[4].Visible = false;
				PrettyDataGrid1.Columns[5].Visible = false;
				PrettyDataGrid1.Columns[6].Visible = false;		
				PrettyDataGrid1.DataSource = ds; 
				PrettyDataGrid1.DataBind();
			}
			else
			{
				PrettyDataGrid1.Columns[2].ItemStyle.Width = new Unit(300);
				PrettyDataGrid1.Columns[2].HeaderText = (string)ViewState["RuleHeader"];
				PrettyDataGrid1.Columns[0].Visible = true;
				PrettyDataGrid1.Columns[1].Visible = true;
				PrettyDataGrid1.Columns[3].Visible = true;
				PrettyDataGrid1.Columns[4].Visible = true;
				PrettyDataGrid1.Columns[5].Visible = true;
				PrettyDataGrid1.Columns[6].Visible = true;
				PrettyDataGrid1.AutoGenerateColumns = false; 
				PrettyDataGrid1.DataSource = ds; 
				PrettyDataGrid1.DataBind();
			}
			BackButton.Visible = false;
		}

		protected void BindMultiRuleGrid(int RuleID)
		{
			DBSelect dbs = new DBSelect();
			DataSet ds = dbs.GetThePartsOfTheMultiRule(RuleID);
			
			if(ds.Tables[0].Rows.Count == 0)
			{
				ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
				PrettyDataGrid1.Columns[0].Visible = false;
				PrettyDataGrid1.Columns[1].Visible = false;
				PrettyDataGrid1.Columns[2].HeaderText = "No Rules!";
				PrettyDataGrid1.Columns[3].Visible = false;
				PrettyDataGrid1.Columns[4].Visible = false;
				PrettyDataGrid1.Columns[5].Visible = false;		
				PrettyDataGrid1.DataSource = ds; 
				PrettyDataGrid1.DataBind();
			}
			else
			{
				PrettyDataGrid1.Columns[0].Visible = false;
				PrettyDataGrid1.Columns[1].Visible = false;
				PrettyDataGrid1.AutoGenerateColumns = false; 
				PrettyDataGrid1.DataSource = ds; 
				PrettyDataGrid1.DataBind();
			}
			BackButton.Visible = true;
		}

		protected void editButton_Click(object sender, System.EventArgs e)
		{
			// CommandArgument carries the rule id, passed in the query string that EditRule reads
			// as RuleID.
			Response.Redirect("EditRule.aspx?mode=edit&RuleID="+((LinkButton)sender).CommandArgument);
		}

		protected void deleteButton_Click(object sender, System.EventArgs e)
		{
			DBDelete dbd =  new DBDelete();
			dbd.DeleteRule(Convert.ToInt32(((LinkButton)sender).CommandArgument));
			// Rebinding after the delete redraws the full list, which also leaves a multi-rule
			// view.
			BindGrid();
		}

		protected void PrettyDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

		}

		protected void AddRuleWizard_Click(object sender, System.EventArgs e)
		{
			  // Writes an inline script into the response that opens CrawlerRuleWizard.aspx in a
			  // resizable 670 by 405 window named 'big'.
			  Response.Write("<script language = Javascript> " + 
				"var newWindow = null; " + 
				"if (newWindow){ " + 
				"if (!newWindow.closed){ " + 
				"newWindow.focus(); }} " + 
				"var win=window.open('CrawlerRuleWizard.aspx','big'" +
				",'width=670,height=405,resizable=yes','true');</script>");
	
		}

		protected void BackButton_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}
	}
}

/*
 * Loads one crawler rule, chosen by the RuleID request parameter, into an edit form, validates the
 * edited values and writes them back with the rule's class mappings. On the first request
 * BindElements fills the controls from the rule. On postbacks Page_Load reloads the rule, and
 * Submit_Click overwrites its properties from the controls before calling DBUpdate.UpdateRule. The
 * type-of-check radio list decides which value panel is shown and which controls feed Operator,
 * Value1 and Value2. Class mappings are rows of a class id and a flag: 1 for the true list box, 0
 * for the false one.
 */
using System;
using System.IO;
using System.Data;
using System.Xml.XPath;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Crawler.DataService_;
using Crawler.DBInsert_;
using Crawler.DBUpdate_;
using Crawler.DBSelect_;

namespace Crawler
{
	/// <summary>
	/// Summary description for EditRule.
	/// </summary>
	public class EditRule : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl RuleElements;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label infoName;
		protected System.Web.UI.WebControls.Label Label_Name;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label infoFacet;
		protected System.Web.UI.WebControls.Label Label_Facet;
		protected System.Web.UI.WebControls.DropDownList dropFacet;
		protected System.Web.UI.WebControls.Label LabelFacetValidate;
		protected System.Web.UI.WebControls.Label LabelOther;
		protected System.Web.UI.WebControls.TextBox txtOtherFacet;
		protected System.Web.UI.WebControls.Label infoPath;
		protected System.Web.UI.WebControls.Label Label32;
		protected System.Web.UI.WebControls.TextBox txtPath;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.Label LabelXPathError;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label infoTypeOfCheck;
		protected System.Web.UI.WebControls.Label LabelTypeOfCheck;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonListTypeOfCheck;
		protected System.Web.UI.WebControls.Label infoValue;
		protected System.Web.UI.WebControls.Label Label_Value;
		protected System.Web.UI.WebControls.DropDownList dropExistence;
		protected System.Web.UI.WebControls.Panel panelSpecValue;
		protected System.Web.UI.WebControls.DropDownList dropSpecValue;
		protected System.Web.UI.WebControls.TextBox txtSpecValue;
		protected System.Web.UI.WebControls.Panel panelCardinality;
		protected System.Web.UI.WebControls.DropDownList dropCardinality;
		protected System.Web.UI.WebControls.TextBox txtCardinality;
		protected System.Web.UI.WebControls.Panel panelRange;
		protected System.Web.UI.WebControls.Label LabelFrom;
		protected System.Web.UI.WebControls.TextBox txtFrom;
		protected System.Web.UI.WebControls.Label LabelTo;
		protected System.Web.UI.WebControls.TextBox txtTo;
		protected System.Web.UI.WebControls.Panel panelKeyword;
		protected System.Web.UI.WebControls.DropDownList dropKeyword;
		protected System.Web.UI.WebControls.TextBox txtKeywords;
		protected System.Web.UI.WebControls.Label ValidateSummaryStep2;
		protected System.Web.UI.WebControls.Label Labell12;
		protected System.Web.UI.WebControls.Label infoWeight;
		protected System.Web.UI.WebControls.Label LabelWeight;
		protected System.Web.UI.WebControls.TextBox txtWeight;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.Label infoActive;
		protected System.Web.UI.WebControls.Label LabelActive;
		protected System.Web.UI.WebControls.CheckBox CheckBoxActive;
		protected System.Web.UI.WebControls.Label infoMultiRule;
		protected System.Web.UI.WebControls.Label infoMultiple;
		protected System.Web.UI.WebControls.CheckBox CheckBoxMultiRule;
		protected System.Web.UI.WebControls.Label Heading4Label;
		protected System.Web.UI.WebControls.Label LabelRuleTrue;
		protected System.Web.UI.WebControls.ListBox ListBoxRuleTrue;
		protected System.Web.UI.WebControls.Label LabelRuleFalse;
		protected System.Web.UI.WebControls.ListBox ListBoxRuleFalse;
		protected System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
		protected System.Web.UI.WebControls.Label ValidateSummaryStep4;
		protected System.Web.UI.WebControls.ImageButton Cancel;
		protected System.Web.UI.WebControls.ImageButton Submit;
		protected System.Web.UI.WebControls.Label ErrorLabel;

		/// <summary>
		/// Set in Page_Load on every request; it is null when no rule matches the id, which
		/// BindElements shows as an error.
		/// </summary>
		private Rule rule;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				BindElements();		
			}
			else
			{
				DBSelect dbs = new DBSelect();
				// The page object is created anew for each request, so the rule and its mappings
				// are fetched again before Submit_Click or the list-box DataBound handler use
				// them.
				rule = dbs.GetRule(Convert.ToInt32(Request.Params["RuleID"]));
				if(rule != null)
					rule.ClassMapping = dbs.GetAllMappingsByRuleID(rule.RuleID);
			}
		}

		private void BindElements()
		{
			// retrieve data
			DBSelect dbs = new DBSelect();
			// A missing RuleID converts to 0, while a non-numeric one throws.
			rule = dbs.GetRule(Convert.ToInt32(Request.Params["RuleID"])); 
			
			if(rule != null)
			{
				// hide some panels
				panelSpecValue.Visible = false;
				// All value controls start hidden; the switch below shows only the one that
				// matches the rule's type.
				dropExistence.Visible = false;
				panelCardinality.Visible = false;
				panelRange.Visible = false;
				panelKeyword.Visible = false;

				Label_Value.Visible = false;
			
				// if it is multi hide the paths and some facets
				if(rule.MultiIdentifier > 0)
				{
					// A positive MultiIdentifier hides the class-mapping list boxes and their
					// labels.
					LabelRuleTrue.Visible = false;
					LabelRuleFalse.Visible = false;
					ListBoxRuleTrue.Visible = false;
					ListBoxRuleFalse.Visible = false;
					Heading4Label.Visible = false;
				}

				// bind elements
				txtName.Text = rule.Name; 
			
				// A facet that is not among the drop-down values is shown as "Other", with its
				// text in txtOtherFacet. This is the same branch Submit_Click reads back, so
				// custom facets round-trip.
				ListItem facetItem = dropFacet.Items.FindByValue(rule.Facet);
				if(facetItem != null)
				{
					dropFacet.SelectedValue = facetItem.Value;
					txtOtherFacet.Enabled = false;
				}
				else
				{
					dropFacet.SelectedValue = "Other";
					txtOtherFacet.Enabled = true;
					txtOtherFacet.Text = rule.Facet;
				}

				txtPath.Text = rule.Path;
				
				// The stored TypeOfRule is used directly as the radio index. The indexes in this
				// switch and in Submit_Click must therefore match both the radio item order and
				// the Rule_Types values: 0 existence, 1 specific value, 2 cardinality, 3 range, 4
				// keyword.
				RadioButtonListTypeOfCheck.SelectedIndex = rule.TypeOfRule;

				switch(RadioButtonListTypeOfCheck.SelectedIndex)
				{
					case 2:
						dropCardinality.SelectedValue = rule.Operator;
						txtCardinality.Text = rule.Value1;
						panelCardinality.Visible = true;
						break;
					case 0:
						// Existence rules keep the chosen drop-down value in Value1 and set no
						// Operator.
						dropExistence.SelectedValue = rule.Value1;
						dropExistence.Visible = true;
						break;
					case 4:
						dropKeyword.SelectedValue = rule.Operator;
						txtKeywords.Text = rule.Value1;
						panelKeyword.Visible = true;
						break;
					case 3:
						// Range rules are the only type that uses Value2, which holds the upper
						// bound.
						txtFrom.Text = rule.Value1;
						txtTo.Text = rule.Value2;
						panelRange.Visible = true;
						break;
					case 1:
						dropSpecValue.SelectedValue = rule.Operator;
						txtSpecValue.Text = rule.Value1;
						panelSpecValue.Visible = true;
						break;
				}

				txtWeight.Text = rule.Weight.ToString(); 
				CheckBoxActive.Checked = rule.Active;
				CheckBoxMultiRule.Checked = rule.Multiple;

				// get the rule mapping 
				rule.ClassMapping = dbs.GetAllMappingsByRuleID(rule.RuleID);
			}
			else
			{
				RuleElements.Visible = false;
				ErrorLabel.Visible = true; 
			}
		}

		protected void dropFacet_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clears the facet error; a later Validate call shows it again if it still applies.
			LabelFacetValidate.Visible = false;
			
			// Choosing "Other" enables the free-text facet; any other choice disables and clears
			// it.
			if(dropFacet.SelectedValue == "Other" )
			{
				LabelOther.Enabled = true;
				txtOtherFacet.Enabled = true;
			}
			else
			{
				LabelOther.Enabled = false;
				txtOtherFacet.Enabled = false;
				txtOtherFacet.Text = "";
			}
		}

		protected void RadioButtonListTypeOfCheck_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Each branch shows one value control and hides the rest, matched by the radio item's
			// value text. A value not listed here leaves the panels as they were.
			Label_Value.Visible = true;

			if(RadioButtonListTypeOfCheck.SelectedValue == "existence")
			{
				panelSpecValue.Visible = false;
				dropExistence.Visible = true;
				panelCardinality.Visible = false;
				panelRange.Visible = false;
				panelKeyword.Visible = false;

				infoValue.Text = "Choose when this rule will be true regarding the existence of the selected node.<BR>Example: choosing yes the rule will be true if the node you selected exists.";
			}
			else if(RadioButtonListTypeOfCheck.SelectedValue == "specific value")
			{
				panelSpecValue.Visible = true;
				dropExistence.Visible = false;
				panelCardinality.Visible = false;
				panelRange.Visible = false;
				panelKeyword.Visible = false;

				infoValue.Text = "Input exactly a value to match the data of the selected node for the rule to be true.<BR>Tip: you can leave it blank to match a node with no data.";

			}
			else if(RadioButtonListTypeOfCheck.SelectedValue == "cardinality")
			{
				panelSpecValue.Visible = false;
				dropExistence.Visible = false;
				panelCardinality.Visible = true;
				panelRange.Visible = false;
				panelKeyword.Visible = false;
				
				infoValue.Text = "Input the number of the selected nodes you want to exist for the rule to be true.<BR>Note: the input must be a decimal.";
			}
			else if(RadioButtonListTypeOfCheck.SelectedValue == "range")
			{
				panelSpecValue.Visible = false;
				dropExistence.Visible = false;
				panelCardinality.Visible = false;
				panelRange.Visible = true;
				panelKeyword.Visible = false;
				
				infoValue.Text = "Input a range of numeric values.<BR>Tip: use * for infinite.";
			}
			else if(RadioButtonListTypeOfCheck.SelectedValue == "keyword")
			{
				panelSpecValue.Visible = false;
				dropExistence.Visible = false;
				panelCardinality.Visible = false;
				panelRange.Visible = false;
				panelKeyword.Visible = true;

				infoValue.Text = "Input keywords that you would appear in the selected node. Use a new line to add more than one.";
			}
		}

		private bool Validate()
		{
			// An active rule must be mapped to at least one class in either list; an inactive rule
			// may have none. The checks run in order (mapping, facet, XPath, value, radio choice),
			// and the first failure returns, so only its message is shown.
			if(ListBoxRuleTrue.SelectedIndex == -1 && ListBoxRuleFalse.SelectedIndex == -1 && CheckBoxActive.Checked == true)
			{
				ValidateSummaryStep4.Text = "Please associate this rule with at least one class.";
				return false;
			}
			else
			{
				ValidateSummaryStep4.Text = "";

				// hide labelFacetValidate error labels
				LabelFacetValidate.Visible = false;

				// validations
				if(dropFacet.SelectedIndex == 0 || (dropFacet.SelectedValue == "Other" && txtOtherFacet.Text == string.Empty))
				{
					// Index 0 is the placeholder entry, and "Other" needs non-empty text.
					LabelFacetValidate.Visible = true;
					return false;
				}
				else
				{
					try
					{
						// clean LabelXPathError
						LabelXPathError.Text = "";
				
						// Compiling the full expression only checks its syntax; no document is
						// read. For example, facet ServiceSpecification with path /Name compiles
						// /CompleteService/Name, while facet X compiles
						// /CompleteService/Facet/LanguageSpecificSpecification[FacetType='X']/Name.
						if(dropFacet.SelectedValue == "ServiceSpecification")
							XPathExpression.Compile("/CompleteService" + txtPath.Text);
						
						else if(dropFacet.SelectedValue == "Other")
							XPathExpression.Compile("/CompleteService/Facet/LanguageSpecificSpecification[FacetType='" + txtOtherFacet.Text +"']" + txtPath.Text);
						else
							XPathExpression.Compile("/CompleteService/Facet/LanguageSpecificSpecification[FacetType='" + dropFacet.SelectedValue +"']" + txtPath.Text);
					}
					catch(XPathException)
					{
						// set the error label
						LabelXPathError.Text = "The XPath you typed is not valid!";
						// invalidate
						return false;
					}
		
					// Type of check validation 
					if(RadioButtonListTypeOfCheck.SelectedValue == "specific value" && txtSpecValue.Text == string.Empty)
					{
						ValidateSummaryStep2.Text = "This field cannot be blank.";
						return false;
					}
					// validating Cardinality
					else if(RadioButtonListTypeOfCheck.SelectedValue == "cardinality")
					{
						// The cardinality must parse as an Int32: "3" passes, while "3.5" or an
						// empty box fails.
						try
						{
							// convert the value to check if its int
							Convert.ToInt32(txtCardinality.Text);
						}
						catch(Exception)
						{
							ValidateSummaryStep2.Text = "The value of this field is invalid.";
							return false;
						}	
					}
					// validating range
					else if(RadioButtonListTypeOfCheck.SelectedValue == "range")
					{
						try
						{
							// Both bounds must parse as doubles. Any conversion failure is
							// accepted when txtTo holds "*", the marker the info text gives for
							// infinite.
							Convert.ToDouble(txtFrom.Text);
							Convert.ToDouble(txtTo.Text);
						}
						catch(Exception)
						{
							if(txtTo.Text == "*")
							{
							}
							else
							{
								ValidateSummaryStep2.Text = "The value of this field is invalid.";
								return false;
							}

						}	
					}
					// validating keywords
					else if(RadioButtonListTypeOfCheck.SelectedValue == "keyword" && txtKeywords.Text == string.Empty)
					{
						ValidateSummaryStep2.Text = "This field cannot be blank.";
						return false;	
					}
					// validating radiobutton
					if(RadioButtonListTypeOfCheck.SelectedIndex == -1)
					{
						// With no option chosen, SelectedValue matches none of the value checks
						// above, so control reaches this check, which reports the missing choice.
						ValidateSummaryStep2.Text = "Please choose an option.";
						return false;
					}

					return true;
				}
			}
		}

		protected void Submit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Validate also writes the message for the failing field; nothing is saved when it
			// returns false.
			if(Validate())
			{
				rule.Name = txtName.Text;
				
				// Both the placeholder and "Other" fall back to the free-text facet, although
				// Validate already rejects the placeholder at index 0.
				if(dropFacet.SelectedValue != "Other" && dropFacet.SelectedValue != "[Select Facet]")
					rule.Facet = dropFacet.SelectedValue;
				else
					rule.Facet = txtOtherFacet.Text;

				rule.Path = txtPath.Text;

				// Only the controls of the chosen type are copied. Operator and Value2 keep their
				// loaded values when the new type does not set them.
				switch(RadioButtonListTypeOfCheck.SelectedIndex)
				{
					case 2:
						rule.TypeOfRule = (int)Rule.Rule_Types.cardinality;
						rule.Operator = dropCardinality.SelectedValue;
						rule.Value1 = txtCardinality.Text;
						break;
					case 0:
						rule.TypeOfRule = (int)Rule.Rule_Types.existence;
						rule.Value1 = dropExistence.SelectedValue;
						break;
					case 4:
						rule.TypeOfRule = (int)Rule.Rule_Types.keyword;
						rule.Operator = dropKeyword.SelectedValue;
						rule.Value1 = txtKeywords.Text;
						break;
					case 3:
						rule.TypeOfRule = (int)Rule.Rule_Types.range;
						rule.Value1 = txtFrom.Text;
						rule.Value2 = txtTo.Text;
						break;
					case 1:
						rule.TypeOfRule = (int)Rule.Rule_Types.specificValue;
						rule.Operator = dropSpecValue.SelectedValue;
						rule.Value1 = txtSpecValue.Text;
						break;
				}

				rule.Active = CheckBoxActive.Checked;
				// An empty weight is stored as 0; any other text is parsed with the current
				// culture.
				rule.Weight =Convert.ToDouble(txtWeight.Text == string.Empty ? "0" : txtWeight.Text);
 
				//mapping

				int [,] mapping = new int[ListBoxRuleTrue.Items.Count, 2]; // NBRules - true | mapping containig the true and false mapping 
				// counter is the number of rows filled so far in mapping, which is sized for the
				// worst case of one row per class.
				int counter = 0; 
				
				for(int i = 0; i < ListBoxRuleTrue.Items.Count; i++)
				{
					// A class selected in exactly one list gets a row; a class selected in both
					// lists or in neither is left out. For example, with three classes where the
					// first is selected only in the true list, the second in both and the third
					// only in the false list, counter ends at 2 with rows (first id, 1) and (third
					// id, 0). This relies on both lists holding the same classes at the same
					// indexes.
					if(ListBoxRuleTrue.Items[i].Selected == true && ListBoxRuleFalse.Items[i].Selected == false)
					{
						mapping[counter, 0] = Convert.ToInt32(ListBoxRuleTrue.Items[i].Value); // set classid
						mapping[counter, 1] = 1;	// true
						counter++;
					}
					else if(ListBoxRuleTrue.Items[i].Selected == false && ListBoxRuleFalse.Items[i].Selected == true)
					{
						mapping[counter, 0] = Convert.ToInt32(ListBoxRuleFalse.Items[i].Value); // set classid
						mapping[counter, 1] = 0; // false
						counter++;
					}
				}

				// Copied into an array of exactly counter rows, so the mapping passed on holds no
				// unused zero rows.
				int [,] finalmapping = new int[counter, 2];

				for(int j = 0; j < counter; j++)
				{
					finalmapping[j, 0] = mapping[j, 0];
					finalmapping[j, 1] = mapping[j, 1];
				}


				rule.ClassMapping = finalmapping;

				DBUpdate dbu = new DBUpdate();
				// UpdateRule also replaces the stored class mappings from finalmapping, since
				// ClassMapping is set.
				dbu.UpdateRule(rule);
	
				Response.Write("<script language = Javascript> " + 
					"var newWindow = null; " + 
					"if (newWindow){ " + 
					"if (!newWindow.closed){ " + 
					"newWindow.focus(); }} " + 
					"var win=window.open('CrawlerAddRuleSuccess.aspx");	
				Response.Redirect("CrawlerRules.aspx");
			}
		}

		protected void Cancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("CrawlerRules.aspx");
		}

		protected void ListBoxRuleFalse_DataBound(object sender, System.EventArgs e)
		{
			// Preselects list items from the loaded mapping. For each index, a row with flag 1
			// selects the matching class in the true list, and a row with flag 0 selects it in the
			// false list. The false list is indexed by the true list's count, so both lists must
			// hold at least that many items.
			for(int source = 0; source < ListBoxRuleTrue.Items.Count; source++ )
			{	
				for(int destination = 0; destination < rule.ClassMapping.GetLength(0); destination++ )
				{
					if(rule.ClassMapping[destination,1] == 1 && ListBoxRuleTrue.Items[source].Value == rule.ClassMapping[destination,0].ToString())
						ListBoxRuleTrue.Items[source].Selected = Convert.ToBoolean(rule.ClassMapping[destination,0]);
					else if(rule.ClassMapping[destination,1] == 0 && ListBoxRuleFalse.Items[source].Value == rule.ClassMapping[destination,0].ToString())
						ListBoxRuleFalse.Items[source].Selected = Convert.ToBoolean(rule.ClassMapping[destination,0]);
				}
			}
		}


	}
}

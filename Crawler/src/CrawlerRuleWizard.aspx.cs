/*
 * Drives a four-step wizard that builds crawler rules and saves them through DBInsert. Each rule
 * tests an XPath under a chosen facet of a service document. Rules gather in a session-held
 * RulesCollection that Page_Load starts on the first request. The step-change handler checks each
 * step's input and sends the user back on failure, and the type-of-check handler shows only the
 * matching value inputs. The finish handler appends the current rule; for a multi-rule it clears
 * the form and loops back to step 0, otherwise it attaches the class mapping, inserts the first
 * rule, and inserts the rest linked to its database id.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Crawler.DBInsert_;
using Crawler.DBSelect_;
using System.Xml.XPath;
using System.IO;

namespace Crawler
{
    public partial class CrawlerRuleWizard : System.Web.UI.Page
    {
        /// <summary>
        /// Static only in syntax: the value lives in Session, so each user session has its own set
        /// of rules in progress. It survives postbacks across the wizard's steps and across its
        /// loops for multi-rules.
        /// </summary>
        static RulesCollection rc
        {
            get { return (RulesCollection)HttpContext.Current.Session["CrawlerRuleWizard.Rules"]; }
            set { HttpContext.Current.Session["CrawlerRuleWizard.Rules"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            
            // Only the first request starts a new set; postbacks keep the rules already added,
            // which a multi-rule needs between passes through the wizard.
            if (!Page.IsPostBack) 
            {

                rc = new RulesCollection();


                // The value inputs stay hidden until a type of check is picked, when
                // RadioButtonListTypeOfCheck_SelectedIndexChanged shows one of them.
                panelSpecValue.Visible = false;
                dropExistence.Visible = false;
                panelCardinality.Visible = false;
                panelRange.Visible = false;
                panelKeyword.Visible = false;
                

                Label_Value.Visible = false;
            }

            

        }




        protected void Wizard1_FinishButtonClick(object sender, WizardNavigationEventArgs e)
        {

            // A rule that is active must be mapped to at least one class. An inactive rule may be
            // saved with no mapping, and so may a rule followed by another of its set (its
            // mapping lists are hidden; the set is mapped on its last rule).
            if (ListBoxRuleTrue.SelectedIndex == -1 && ListBoxRuleFalse.SelectedIndex == -1 && CheckBoxActive.Checked && !CheckBoxMultiRule.Checked)
            {
                ValidateSummaryStep4.Text = "Please associate this rule with at least one class.";
                return;
            }
            else
            {
                ValidateSummaryStep4.Text = "";
            }
            // The rule is built from whatever the steps left in the controls; only the fields for
            // the chosen type of check are filled.
            Rule myRule = new Rule();
            myRule.Name = txtName.Text;

            // Both '[Select Facet]' and 'Other' take the facet from txtOtherFacet, which
            // dropFacet_SelectedIndexChanged clears whenever a value other than 'Other' is chosen.
            if (dropFacet.SelectedValue != "Other" && dropFacet.SelectedValue != "[Select Facet]")
                myRule.Facet = dropFacet.SelectedValue;
            else
                myRule.Facet = txtOtherFacet.Text;

            myRule.Path = txtPath.Text;


            // The list position becomes TypeOfRule unchanged (0 existence, 1 specific value, 2
            // cardinality, 3 range, 4 keyword), so the list's item order must stay in step with
            // these cases. With nothing selected the index is -1, no case runs and TypeOfRule is
            // not set here.
            switch (RadioButtonListTypeOfCheck.SelectedIndex)
            {
                case 2://cardinality
                    myRule.TypeOfRule = 2;
                    myRule.Operator = dropCardinality.SelectedValue;
                    myRule.Value1 = txtCardinality.Text;
                    break;
                case 0://existence
                    myRule.TypeOfRule = 0;
                    myRule.Value1 = dropExistence.SelectedValue;
                    break;
                case 4://keyword
                    myRule.TypeOfRule = 4;
                    myRule.Operator = dropKeyword.SelectedValue;
                    myRule.Value1 = txtKeywords.Text;
                    break;
                case 3://range
                    myRule.TypeOfRule = 3;
                    myRule.Value1 = txtFrom.Text;
                    myRule.Value2 = txtTo.Text;
                    break;
                case 1://specific value
                    myRule.TypeOfRule = 1;
                    myRule.Operator = dropSpecValue.SelectedValue;
                    myRule.Value1 = txtSpecValue.Text;
                    break;

            }

            myRule.Multiple = CheckBoxMultiRule.Checked;
            myRule.Active = CheckBoxActive.Checked;
            // A blank weight counts as 0. Rules after the first in a set get the first rule's
            // weight, copied into the locked box when the form is reset.
            myRule.Weight = Convert.ToDouble(txtWeight.Text==string.Empty ? "0" : txtWeight.Text);


            // The rule is added before either branch, so a multi-rule's pending rules are already
            // in rc when the form is reset, and the final rule is the last entry when the set is
            // saved.
            rc.Add(myRule);

            if (CheckBoxMultiRule.Checked == false)
            {

                // start checking for mapping
                int[,] temp = new int[ListBoxRuleTrue.Items.Count, 2];
                // j counts the rows filled so far; temp has room for one row per class in the
                // lists.
                int j = 0;

                // The two list boxes are read by the same index, so they must list the same
                // classes in the same order. A class chosen in both lists or in neither gives no
                // row. Example: values 5, 7, 9, with 5 chosen under true, 9 under false and 7
                // under both, gives rows [5,1] and [9,0], so j is 2.
                for (int i = 0; i < ListBoxRuleTrue.Items.Count; i++)
                {
                    if (ListBoxRuleTrue.Items[i].Selected == true && ListBoxRuleFalse.Items[i].Selected == false)
                    {
                        // Each mapping row is [class id, 1] when the rule being true places the
                        // service in that class, and [class id, 0] when the rule being false does.
                        temp[j, 0] = Convert.ToInt32(ListBoxRuleTrue.Items[i].Value);
                        temp[j, 1] = 1;
                        j++;
                    }
                    else if (ListBoxRuleTrue.Items[i].Selected == false && ListBoxRuleFalse.Items[i].Selected == true)
                    {
                        temp[j, 0] = Convert.ToInt32(ListBoxRuleFalse.Items[i].Value);
                        temp[j, 1] = 0;
                        j++;
                    }
                }

                // temp is trimmed to the j filled rows, so the mapping holds no empty trailing
                // rows.
                int[,] mapping = new int[j, 2];

                for (int i = 0; i < j; i++)
                {
                    mapping[i, 0] = temp[i, 0];
                    mapping[i, 1] = temp[i, 1];
                }
                // The mapping chosen on the last step is stored on the set's first rule, the one
                // inserted first and whose id the others point to.
                rc[0].ClassMapping = mapping;
                

                // end mapping

                string s = "";


                DBSelect ds = new DBSelect();
                DBInsert di = new DBInsert();
                s += di.InsertRule(rc[0]);
                // The id read right after the first insert is taken as that rule's id; each later
                // rule stores it as MultiIdentifier to join the set.
                int temp_id = ds.GetLastID();
                if (rc.Count > 1)
                {
                    for (int i = 1; i < rc.Count; i++)
                    {
                        // Only the first rule keeps Multiple as it was entered; the rules
                        // following it are saved with Multiple false and link back through
                        // MultiIdentifier.
                        rc[i].Multiple = false;
                        rc[i].MultiIdentifier = temp_id;
                        s += di.InsertRule(rc[i]);
                    }
                }

                // InsertRule returns text that is collected in s. The page redirects only when
                // every insert returned an empty string; otherwise it stays put, says so, and
                // starts a new set, so that a retry does not save the set's rules twice.
                if (s == string.Empty)
                    Response.Redirect("CrawlerAddRuleSuccess.aspx");
                else
                {
                    // The collected text goes to the trace log; the user sees only a short
                    // message.
                    System.Diagnostics.Trace.TraceError(s);
                    ValidateSummaryStep4.Text = "The rule could not be saved.";
                    rc = new RulesCollection();
                }
                
            }
            else
            {
                // Multi-rule branch: the form is cleared for the next rule of the set while rc
                // keeps the rules added so far.
                panelSpecValue.Visible = false;
                dropExistence.Visible = false;
                panelCardinality.Visible = false;
                panelRange.Visible = false;
                panelKeyword.Visible = false;
                Label_Value.Visible = false;


                txtName.Enabled = false;
                // The name is fixed to the first rule's name plus the next position: after the
                // first rule rc.Count is 1, so a set named Alpha gets 'Alpha (2)', then 'Alpha
                // (3)'.
                txtName.Text = rc[0].Name + " (" + (rc.Count + 1) + ")";
                dropFacet.SelectedIndex = 0;
                txtOtherFacet.Text = "";
                txtPath.Text = "";
                // -1 clears the choice, so the step 2 check asks for a type of check again before
                // going on.
                RadioButtonListTypeOfCheck.SelectedIndex = -1;
                infoValue.Text = "";
                dropExistence.SelectedIndex = 0;
                dropSpecValue.SelectedIndex = 0;
                txtSpecValue.Text = "";
                dropCardinality.SelectedIndex = 0;
                txtCardinality.Text = "";
                txtFrom.Text = "";
                txtTo.Text = "";
                dropKeyword.SelectedIndex = 0;
                txtKeywords.Text = "";
                txtWeight.Text = rc[0].Weight.ToString();
                txtWeight.Enabled = false;
                // The checkbox is unchecked so the next rule ends the set unless the user asks for
                // another one.
                CheckBoxActive.Checked = true;
                CheckBoxMultiRule.Checked = false;
                infoMultiple.Text = "Do you want to add another rule to this ruleset?";
                // Jumping to step 0 starts the next rule from the facet choice.
                Wizard1.ActiveStepIndex = 0;
                // Not cancelled, Mono's Wizard puts the finishing step back after this handler.
                e.Cancel = true;


            }


        }

        /// <summary>
        /// Hides the facet warning and turns the free-text facet on only for 'Other'. Clearing the
        /// box otherwise keeps an old custom facet from being used by the finish handler.
        /// </summary>
        protected void dropFacet_SelectedIndexChanged(object sender, EventArgs e)
        {
            LabelFacetValidate.Visible = false;
            if (dropFacet.SelectedValue == "Other")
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




        /// <summary>
        /// Checks run on arrival at a step and so validate the step just left; on failure the
        /// handler sets ActiveStepIndex back one step and leaves a message. Arriving at steps 1, 2
        /// and 3 thus checks the facet and path, checks the value inputs, and sets up the mapping
        /// step.
        /// </summary>
        protected void Wizard1_ActiveStepChanged(object sender, EventArgs e)
        {
            if (Wizard1.ActiveStepIndex == 1)
            {
                LabelFacetValidate.Visible = false;
                // Index 0 is the placeholder entry; 'Other' also needs a typed facet name.
                if (dropFacet.SelectedIndex == 0 || ((dropFacet.SelectedValue == "Other") && (txtOtherFacet.Text == string.Empty)))
                {
                    LabelFacetValidate.Visible = true;
                    Wizard1.ActiveStepIndex = 0;

                }
                try
                {

                    LabelXPathError.Text = "";

                    // The path is checked only for XPath syntax, behind the prefix the facet
                    // implies. ServiceSpecification uses the service root; any other facet uses
                    // the LanguageSpecificSpecification element chosen by FacetType. Example:
                    // facet X and path '/Name' compile as
                    // /CompleteService/Facet/LanguageSpecificSpecification[FacetType='X']/Name.
                    // The compiled expression is discarded.
                    if (dropFacet.SelectedValue == "ServiceSpecification")
                        XPathExpression.Compile("/CompleteService" +  txtPath.Text);
                    else
                        if (dropFacet.SelectedValue == "Other")
                            XPathExpression.Compile("/CompleteService/Facet/LanguageSpecificSpecification[FacetType='" + txtOtherFacet.Text + "']" + txtPath.Text);
                        else
                            XPathExpression.Compile("/CompleteService/Facet/LanguageSpecificSpecification[FacetType='" + dropFacet.SelectedValue + "']" + txtPath.Text);
                }
                catch (XPathException)
                {
                    LabelXPathError.Text = "The XPath you typed is not valid!";
                    Wizard1.ActiveStepIndex = 0;
                }
            }
            else
                if (Wizard1.ActiveStepIndex == 2)
                {
                    // Only the inputs of the chosen type are checked; existence needs none. The -1
                    // test comes last because with nothing chosen SelectedValue matches none of
                    // the named types.
                    if (RadioButtonListTypeOfCheck.SelectedValue == "specific value" && (txtSpecValue.Text == string.Empty))
                    {
                        ValidateSummaryStep2.Text = "This field cannot be blank.";
                        Wizard1.ActiveStepIndex = 1;
                    }
                    else
                        if (RadioButtonListTypeOfCheck.SelectedValue == "cardinality")
                        {
                            try
                            {
                                // Only whether the text parses as an int matters; the result is
                                // discarded and any exception counts as invalid.
                                Convert.ToInt32(txtCardinality.Text);
                            }
                            catch (Exception)
                            {
                                ValidateSummaryStep2.Text = "The value of this field is invalid.";
                                Wizard1.ActiveStepIndex = 1;
                            }
                        }
                        else
                            if (RadioButtonListTypeOfCheck.SelectedValue == "range")
                            {
                                try
                                {
                                    Convert.ToDouble(txtFrom.Text);
                                    Convert.ToDouble(txtTo.Text);
                                }
                                catch (Exception)
                                {

                                    if (txtTo.Text != "*")
                                    {
                                        ValidateSummaryStep2.Text = "The value of this field is invalid.";
                                        Wizard1.ActiveStepIndex = 1;
                                    }
                                }

                            }
                            else
                                if (RadioButtonListTypeOfCheck.SelectedValue == "keyword" && (txtKeywords.Text == string.Empty))
                                {
                                    ValidateSummaryStep2.Text = "This field cannot be blank.";
                                    Wizard1.ActiveStepIndex = 1;
                                }
                                else
                                    if (RadioButtonListTypeOfCheck.SelectedIndex == -1)
                                    {
                                        ValidateSummaryStep2.Text = "Please choose an option.";
                                        Wizard1.ActiveStepIndex = 1;
                                    }
                }
                else
                    if (Wizard1.ActiveStepIndex == 3)
                    {
                        // For a multi-rule the mapping lists are hidden, since the mapping is
                        // chosen only with the set's final rule; otherwise they are shown for it.
                        if (CheckBoxMultiRule.Checked == true)

                        {
                            FinallLabel.Text = "<br><br>You will now have the chance to add another rule in order to form a multi-rule. Click on Save to store the current rule.";
                            FinallLabel.CssClass = "txt_bold";
                            ListBoxRuleFalse.Visible = false;
                            ListBoxRuleTrue.Visible = false;
                            LabelRuleFalse.Visible = false;
                            LabelRuleTrue.Visible = false;
                            Heading4Label.Text = "Add another rule";
                        }
                        else
                        {
                            FinallLabel.Text = "Please set the mappings between the rule and the service classes. Click on Save to store the entire rule.";
                            FinallLabel.CssClass = "";
                            ListBoxRuleFalse.Visible = true;
                            ListBoxRuleTrue.Visible = true;
                            LabelRuleFalse.Visible = true;
                            LabelRuleTrue.Visible = true;
                            Heading4Label.Text = "Taxonomy - Rule Mapping";
                        }
                    }
        }

        /// <summary>
        /// Clears the step 2 message and shows the one input, and its hint, for the chosen type.
        /// The other panels are hidden, so only the inputs the finish handler reads for that type
        /// are on screen.
        /// </summary>
        protected void RadioButtonListTypeOfCheck_SelectedIndexChanged(object sender, EventArgs e)
        {

            ValidateSummaryStep2.Text = "";
            Label_Value.Visible = true;


            if (RadioButtonListTypeOfCheck.SelectedValue == "existence")
            {
                panelSpecValue.Visible = false;
                dropExistence.Visible = true;
                panelCardinality.Visible = false;
                panelRange.Visible = false;
                panelKeyword.Visible = false;
                infoValue.Text = "Choose when this rule will be true regarding the existence of the selected node.<BR>Example: choosing yes the rule will be true if the node you selected exists.";

            }
            else
                if (RadioButtonListTypeOfCheck.SelectedValue == "specific value")
                {
                    panelSpecValue.Visible = true;
                    dropExistence.Visible = false;
                    panelCardinality.Visible = false;
                    panelRange.Visible = false;
                    panelKeyword.Visible = false;
                    infoValue.Text = "Input exactly a value to match the data of the selected node for the rule to be true.<BR>Tip: you can leave it blank to match a node with no data.";

                }
                else
                    if (RadioButtonListTypeOfCheck.SelectedValue == "cardinality")
                    {
                        panelSpecValue.Visible = false;
                        dropExistence.Visible = false;
                        panelCardinality.Visible = true;
                        panelRange.Visible = false;
                        panelKeyword.Visible = false;
                        infoValue.Text = "Input the number of the selected nodes you want to exist for the rule to be true.<BR>Note: the input must be a decimal.";

                    }
                    else
                        if (RadioButtonListTypeOfCheck.SelectedValue == "range")
                        {
                            panelSpecValue.Visible = false;
                            dropExistence.Visible = false;
                            panelCardinality.Visible = false;
                            panelRange.Visible = true;
                            panelKeyword.Visible = false;
                            infoValue.Text = "Input a range of numeric values.<BR>Tip: use * for infinite.";

                        }
                        else
                            if (RadioButtonListTypeOfCheck.SelectedValue == "keyword")
                            {
                                panelSpecValue.Visible = false;
                                dropExistence.Visible = false;
                                panelCardinality.Visible = false;
                                panelRange.Visible = false;
                                panelKeyword.Visible = true;
                                infoValue.Text = "Input keywords that you would appear in the selected node. Use a new line to add more than one.";

                            }

        }






    }
}

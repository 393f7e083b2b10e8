/*
 * Renders an HTML page that sets a request's target description beside the matched sources found
 * for it. On first load it deserializes a request and a detailed response from XML files under the
 * XmlFilePath setting. It then writes one target panel from the request's first target and one
 * source panel for each matched source. In each source description, the text covered by each
 * matched predicate becomes a highlighted link whose mouse-over calls showfloatie with popup HTML
 * from CreateLiteralSimilarityHtml or CreatePredicateHtml. Value and object terms inside that
 * phrase get their own spans. The phrase and term data reach the Highlight overloads as flat
 * triples in _highlightPhrases and _highlightTerms, which are cleared for each predicate.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Text.RegularExpressions;
using System.IO;

using ClassComponents;
using IAntique;
using System.Xml.Serialization;
using IAntique.RequestXmlSerialized;
using IAntique.ResponseDetailedXmlSerialized;
using QueryMatching;
using XMLProc;

public class DisplayAntiqueResponse : System.Web.UI.Page
{
    /// <summary>
    /// Opening span markup for each highlight class, closed by EndTag; the Highlight overloads
    /// write the same class names as inline literals.
    /// </summary>
    const string StartTagPredicateValueTarget = "<span class=highlightPredicateValueTarget>";
    const string StartTagObjectTarget = "<span class=highlightObjectTarget>";
    const string StartTagPredicateValueSource = "<span class=highlightPredicateValueSource>";
    const string StartTagObjectSource = "<span class=highlightObjectSource>";
    const string StartTagPhrase = "<span class=highlightPhrase>";
    const string StartTagPhrase2 = "<span class=highlightPhrase2>";
    const string StartTagSourceName = "<span class=highlightSourceName>";
    const string EndTag = "</span>";

    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.ImageButton Query;
    /// <summary>
    /// Filled through InnerHtml by CreateTargetPanelHtml with the request's target sections.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl Target;
    /// <summary>
    /// Filled through InnerHtml by CreateSourcePanelHtml with one header and content block for each
    /// matched source.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl Sources;

    /// <summary>
    /// Holds one flat triple of phrase text, position kind ("phrase") and popup HTML for the
    /// predicate being processed.
    /// </summary>
    protected List<string> _highlightPhrases=new List<string>();
    /// <summary>
    /// Holds flat triples of regex fragment, position kind and item index for the value and object
    /// terms of the current predicate.
    /// </summary>
    protected List<string> _highlightTerms= new List<string>();
    protected string _currentTargetName = "Car Park Booking Service";

    protected System.Web.UI.WebControls.TextBox testss= new System.Web.UI.WebControls.TextBox();
    protected void Page_Load(object sender, EventArgs e)
    {

        try {
            
                if (!Page.IsPostBack)
                {
                    // The id is fixed at 1 and used in both file names, so the request and
                    // response files loaded together always share the same number.
                    int queryID = 1;
                    
                    // The setting is joined to the relative path with no separator, so it must end
                    // with a backslash; for id 1 the file name is AntiqueMatchedServices_1.xml.
                    string responsePath = SettingsTool.GetSetting("XmlFilePath") + @"MatchedServices\Detailed\Antique\AntiqueMatchedServices_" + queryID + ".xml";
                    AntiqueResponse response = CreateResponseObject(responsePath);
    
                    string requestPath = SettingsTool.GetSetting("XmlFilePath") + @"Query\Antique\AntiqueQuery_" + queryID + ".xml";
                    AntiqueRequest request = CreateRequestObject(requestPath);

                    // The target panel is built before the sources, so an exception here also
                    // leaves the source panel unrendered.
                    CreateTargetPanelHtml(request);
                    CreateSourcePanelHtml(response);
                }
        } catch (Exception ex) {
            // Any load or render failure is traced, and a general message is written
            // into the page instead of the panels.
            System.Diagnostics.Trace.TraceError(ex.ToString());
            Response.Write("An error occurred while loading the response.");
        }
        
    }
     
    private int GetQueryID()
    {
        // ToInt32 yields 0 when the session value is missing.
        int queryID = System.Convert.ToInt32(Session["CurrentQueryID"]);
        return queryID;
    }

  
    /// <summary>
    /// Deserializes the request file at xmlUri through the project's ObjectXMLSerializer;
    /// CreateTargetPanelHtml reads the first entry of its Target list.
    /// </summary>
    public AntiqueRequest CreateRequestObject(string xmlUri)
    {
        AntiqueRequest request = ObjectXMLSerializer<AntiqueRequest>.Load(xmlUri);
        return request;
    }

    /// <summary>
    /// Deserializes the detailed response file, whose MatchedSources list drives
    /// CreateSourcePanelHtml.
    /// </summary>
    public AntiqueResponse CreateResponseObject(string xmlUri)
    {
        AntiqueResponse response = ObjectXMLSerializer<AntiqueResponse>.Load(xmlUri);
        return response;
    }
    

    /// <summary>
    /// Wraps each whole-word, case-insensitive match of Search_Str in a highlight span plus a link
    /// whose mouse-over opens floatieText in a popup. The "phrase" kind puts the link outside the
    /// span, while the other kinds put it inside. floatieText is part of the replacement pattern,
    /// so any $ sequence in it is read as a substitution.
    /// </summary>
    private string Highlight(string Search_Str, string InputTxt, string pos, string floatieText)
    {
        // Search_Str is inserted unescaped, so it acts as a regex pattern; $1 restores the matched
        // text with its original casing.
        if (pos.Equals("predicateValueTarget")) return Regex.Replace(InputTxt, @"\b(" + Search_Str + @")\b", "<span class=highlightPredicateValueTarget><a href=\"#\" onMouseover=\"showfloatie('" + floatieText + "', event, '#D9FFD9', 250, 300)\">$1</a></span>", RegexOptions.IgnoreCase);
        else if (pos.Equals("predicateValueSource")) return Regex.Replace(InputTxt, @"\b(" + Search_Str + @")\b", "<span class=highlightPredicateValueSource><a href=\"#\" onMouseover=\"showfloatie('" + floatieText + "', event, '#D9FFD9', 250, 300)\">$1</a></span>", RegexOptions.IgnoreCase);
        else if (pos.Equals("objectTarget")) return Regex.Replace(InputTxt, @"\b(" + Search_Str + @")\b", "<span class=highlightObjectTarget><a href=\"#\" onMouseover=\"showfloatie('" + floatieText + "', event, '#D9FFD9', 250, 300)\">$1</a></span>", RegexOptions.IgnoreCase);
        else if (pos.Equals("objectSource")) return Regex.Replace(InputTxt, @"\b(" + Search_Str + @")\b", "<span class=highlightObjectSource><a href=\"#\" onMouseover=\"showfloatie('" + floatieText + "', event, '#D9FFD9', 250, 300)\">$1</a></span>", RegexOptions.IgnoreCase);
        else if (pos.Equals("phrase")) return Regex.Replace(InputTxt, @"\b(" + Search_Str + @")\b", "<a href=\"#\" onMouseover=\"showfloatie('" + floatieText + "', event, '#D9FFD9', 250, 300)\"><span class=highlightPhrase>$1</span></a>", RegexOptions.IgnoreCase);
        else return InputTxt;
    }

    /// <summary>
    /// Wraps every whole-word, case-insensitive match in a span whose class depends on pos, and
    /// returns the input unchanged for an unknown pos. For example, pattern "par\w{0,4}" with pos
    /// "predicateValueSource" turns "Parking" into a highlightPredicateValueSource span around
    /// "Parking".
    /// </summary>
    private string Highlight(string Search_Str, string InputTxt, string pos)
    {
        // For the value and object kinds the search string is used as a pattern, which lets
        // callers append \w quantifiers to catch word endings.
        if (pos.Equals("predicateValueTarget")) return Regex.Replace(InputTxt, @"\b(" + Search_Str + @")\b", "<span class=highlightPredicateValueTarget>$1</span>", RegexOptions.IgnoreCase);
        else if (pos.Equals("predicateValueSource")) return Regex.Replace(InputTxt, @"\b(" + Search_Str + @")\b", "<span class=highlightPredicateValueSource>$1</span>", RegexOptions.IgnoreCase);
        else if (pos.Equals("objectTarget")) return Regex.Replace(InputTxt, @"\b(" + Search_Str + @")\b", "<span class=highlightObjectTarget>$1</span>", RegexOptions.IgnoreCase);
        else if (pos.Equals("objectSource")) return Regex.Replace(InputTxt, @"\b(" + Search_Str + @")\b", "<span class=highlightObjectSource>$1</span>", RegexOptions.IgnoreCase);
        else if(pos.Equals("phrase")) return Regex.Replace(InputTxt, @"\b(" + Regex.Escape(Search_Str) + @")\b", "<span class=highlightPhrase>$1</span>", RegexOptions.IgnoreCase);
        else return InputTxt;
    }

    /// <summary>
    /// Reads matchTextList as pairs of search text and position kind and applies each pair in turn
    /// to the result of the previous one.
    /// </summary>
    private string Highlight(List<string> matchTextList, string textToHighlight)
    {
        string highlightedText = textToHighlight;

        // The i + 1 bound drops a trailing element that has no partner.
        for (int i = 0; i + 1 < matchTextList.Count; i += 2)
        {
            highlightedText = Highlight(matchTextList[i].ToString(), highlightedText, matchTextList[i + 1].ToString());
        }

        return highlightedText;
    }

   
    /// <summary>
    /// For each phrase triple, highlights the terms within the phrase text alone and wraps the
    /// result in a popup link. It then substitutes that markup for every occurrence of the phrase
    /// in the whole text. Because the terms are applied to the phrase rather than the full text,
    /// term spans only appear inside covered phrases.
    /// </summary>
    private string Highlight(List<string> matchPhrases, List<string> matchTerms, string textToHighlight)
    {
        string highlightedText = textToHighlight;

        // The i + 2 bound skips a trailing incomplete triple.
        for (int i = 0; i + 2 < matchPhrases.Count; i += 3) {   //for each 3 as each item in the list is assoicated with its 2 elements
            string searchStr = matchPhrases[i].ToString();
            string posStr = matchPhrases[i + 1].ToString();
            string floatieTextStr = matchPhrases[i + 2].ToString();

            // Starts from the bare phrase, so term highlighting is confined to it before it is
            // placed back into the text.
            string highlightedPhraseText = searchStr;

            for (int j = 0; j + 2 < matchTerms.Count; j += 3) {     //for each 3 as each item in the list is assoicated with its 2 elements
                string searchText = matchTerms[j].ToString();
                string posText = matchTerms[j + 1].ToString();
                string itemPos = matchTerms[j + 2].ToString();

                // Each term pattern runs on the output of the previous one, so later patterns also
                // see span markup added by earlier ones.
                highlightedPhraseText = Highlight(searchText, highlightedPhraseText, posText);
            }

            // i advances by 3, so i = 0, 3, 6 give even, odd, even and consecutive phrases
            // alternate between highlightPhrase and highlightPhrase2. With the single triple
            // passed from CreateSourcePanelHtml, i is 0 and highlightPhrase is used.
            if ((i & 1) == 0)   // if even 
                highlightedPhraseText = "<a href=# onMouseover=\"showfloatie('" + floatieTextStr + "', event, 'white', 300, 400)\"><span class=highlightPhrase>" + highlightedPhraseText + "</span></a>";
            else    // if odd
                highlightedPhraseText = "<a href=# onMouseover=\"showfloatie('" + floatieTextStr + "', event, 'white', 300, 400)\"><span class=highlightPhrase2>" + highlightedPhraseText + "</span></a>";

            // This is a plain, case-sensitive string replacement of every occurrence of the
            // phrase, not a regex. It runs on text already carrying markup from earlier calls.
            highlightedText = highlightedText.Replace(searchStr, highlightedPhraseText);

        }

        return highlightedText;
    }
   
    private void CreateTargetPanelHtml(AntiqueRequest request)
    {
        // Only the first target of the request is rendered. An empty Target list throws, and that
        // exception is traced by Page_Load.
        Target.InnerHtml = "<div><div class=\"panelHeaderTarget\">Car Park Booking Application</div>" +
                                                 "<div  class=\"panelContentTarget\">" + CreateNestedAccordionTargetHtml(request.Target[0]) + "</div></div>";
    }

    private string CreateNestedAccordionTargetHtml(AntiqueRequestTarget target) 
    {
        // Sections are appended only for the parts of the target that are non-null, so a target
        // with neither yields an empty accordion div.
        string html = "<div class=\"nestedAccordionTarget\">";

        // The overload of CreateNestedTargetHtml is chosen by the static type of each property.
        if (target.TargetDescription != null)           html += CreateNestedTargetHtml("Description", target.TargetDescription);
        if (target.TargetNormalCourse!= null) html += CreateNestedTargetHtml("Normal Course", target.TargetNormalCourse);
        
        html += "</div>";

        return html;
    }

    /// <summary>
    /// Places the content into the page as raw HTML under a bold heading, followed by two line
    /// breaks.
    /// </summary>
    private string CreateNestedTargetHtml(string targetElementName, string targetElementContent)
    {
        string html = "<div><div class=\"txt_bold_grey\">" + targetElementName + "</div><br>"
                        + "<div class=\"nestedPanelContentTarget1\">"
                        + targetElementContent
                        + "<br><br></div>"
                        + "</div>";
        return html;
    }


    /// <summary>
    /// Renders one single-row table per action with its ActionId and Value cells. An empty list
    /// yields only the heading, and the leading break separates this section from the description.
    /// </summary>
    private string CreateNestedTargetHtml(string targetElementName, List<AntiqueRequestTargetAction> targetElementContent)
    {
        string html = "<br><div><div class=\"txt_bold_grey\">"+ targetElementName + "</div><br>";

        for (int i = 0; i < targetElementContent.Count; i++)
        {
            AntiqueRequestTargetAction action = targetElementContent[i];
            html = html + "<div class=\"nestedPanelContentTarget1\"><table>"
                             + "<tr class=\"txt_bold_grey\"><td class=\"txt_bold_grey\">" + action.ActionId + "</td>"
                             + "<td class=\"txt_bold_grey\">" + action.Value + "</td></tr></table></div>";
        }

        html = html + "</div>";

        return html;
    }

    
      private void CreateSourcePanelHtml(AntiqueResponse response)
    {
        // The opening div set here is closed after the loop, so each source block sits inside one
        // wrapper.
        Sources.InnerHtml = "<div>";
        
        for (int i = 0; i < response.MatchedSources.MatchedSource.Count; i++)
        {
            MatchedSource matchedSource = response.MatchedSources.MatchedSource[i];

            // This is cleared once per matched source and again for each predicate, so only the
            // current predicate's phrase is applied.
            _highlightPhrases.Clear();
            // Working copy of the description, rewritten by each predicate's highlighting in turn
            // before it is written into the panel.
            string sourceDescription=matchedSource.SourceDescription.Text;

            // Predicates are handled in list order, and each one sees the markup added by the ones
            // before it.
            foreach (MatchedPredicate matchedPredicate in matchedSource.SourceDescription.Items.MatchedPredicate) {
                string searchStr = matchedPredicate.SourceTextCovered;
                string posStr = "phrase";
                string floatieTextStr = "";
                
                // The popup is chosen by match type: syntactic matches get the term table and
                // semantic matches get the mapping view. Any other type leaves the popup text
                // empty.
                if (matchedPredicate.MatchType.Equals(SimilarityType.SyntacticSimilarity))
                    floatieTextStr = CreateLiteralSimilarityHtml(matchedPredicate, matchedSource.SourceName);
                else if (matchedPredicate.MatchType.Equals(SimilarityType.SemanticSimilarity))
                    floatieTextStr = CreatePredicateHtml(matchedPredicate, matchedSource.SourceName);

               // Only this predicate's phrase is kept, so the Highlight call below treats it as
               // the first triple.
               _highlightPhrases.Clear();
               _highlightPhrases.Add(searchStr);
               _highlightPhrases.Add(posStr);
               _highlightPhrases.Add(floatieTextStr);
               
              // Terms are reset per predicate so one predicate's terms never highlight another's
              // phrase.
              _highlightTerms.Clear();
                for (int j = 0; j < matchedPredicate.TargetItem.Count; j++)
                {
                    TargetItem targetItem = matchedPredicate.TargetItem[j];
                    
                    if (targetItem.MatchProperty.Equals(TargetItemMatchProperty.Predicate_Value))
                    {
                        // Drops the last two characters before a suffix pattern is appended, so
                        // "parks" becomes "par" and the pattern "par\w{0,4}" matches "park",
                        // "parks" and "parking". This changes the deserialized object itself, but
                        // the popup was built above from the full text. Text shorter than two
                        // characters makes Substring throw, and Page_Load catches that exception.
                        targetItem.SourceItem.Text = targetItem.SourceItem.Text.Substring(0, targetItem.SourceItem.Text.Length - 2);
                        string searchText = targetItem.SourceItem.Text + @"\w{0,4}";
                        string posText = "predicateValueSource";
                        string itemPos = j.ToString();
                        _highlightTerms.Add(searchText);
                        _highlightTerms.Add(posText);
                        _highlightTerms.Add(itemPos);
                    }
                    else if (targetItem.MatchProperty.Equals(TargetItemMatchProperty.Object1) || targetItem.MatchProperty.Equals(TargetItemMatchProperty.Object2))
                    {
                        // Object terms keep their full text and allow up to two extra word
                        // characters, so "car" also matches "cars". Other match properties add no
                        // term.
                        string searchText = targetItem.SourceItem.Text + @"\w{0,2}"; ;
                        string posText = "objectSource";
                        string itemPos = j.ToString();
                        _highlightTerms.Add(searchText);
                        _highlightTerms.Add(posText);
                        _highlightTerms.Add(itemPos);
                    }

                }

                // This runs once per predicate. _highlightPhrases is cleared per predicate, so
                // each call applies only the current predicate's phrase.
                sourceDescription = Highlight(_highlightPhrases, _highlightTerms, sourceDescription);
            }

            // The source name and the highlighted description are inserted as raw HTML into one
            // accordion block for this source.
            Sources.InnerHtml += "<div class=\"panelHeaderSource\">" + matchedSource.SourceName + "</div>"
                                 + "<div  class=\"panelContentSource\"><div class=\"nestedAccordionSource\">"
                                 + "<div><div class=\"txt_bold_grey\">Source Description</div><br>"
                                 + "<div class=\"nestedPanelContentSource1\">" + sourceDescription + "<br><br></div></div></div></div>";
        }
       
        Sources.InnerHtml += "</div>";
    }
      
    
    /// <summary>
    /// Builds a stacked view for every predicate in the list: a match-value box followed by Object
    /// 1, Predicate Value and Object 2 boxes, each pairing the source text with the target term.
    /// </summary>
    private string CreatePredicateHtml(MatchedPredicates matchedPredicates)
    {
        string targetObject1Name = "";
        string targetObject2Name = "";
        string targetPredicateName = "";
        string sourceObject1Name = "";
        string sourceObject2Name = "";
        string sourcePredicateName = "";
        string targetObject1SimValue = "";
        string targetObject2SimValue = "";
        string targetPredicateSimValue = "";
        string html = "";
       
        for (int i = 0; i < matchedPredicates.MatchedPredicate.Count; i++)
        {
            MatchedPredicate matchedPredicate = matchedPredicates.MatchedPredicate[i];

            html = html + "<div id=\"Predicate\" runat=\"server\" class=\"box\">" +
                                "<div id=\"MatchValue\" runat=\"server\" class=\"handle\">" + matchedPredicate.MatchValue.ToString() + "</div>";

            // For each property the last matching item wins; a property with no item shows "***"
            // below.
            for (int j = 0; j < matchedPredicate.TargetItem.Count; j++)
            {
                TargetItem targetItem = matchedPredicate.TargetItem[j];

                if (targetItem.MatchProperty.Equals(TargetItemMatchProperty.Object1))
                {
                    targetObject1Name = targetItem.Term;
                    sourceObject1Name = targetItem.SourceItem.Text;
                    targetObject1SimValue = targetItem.SourceItem.MatchValue.ToString();
                }
                else if (targetItem.MatchProperty.Equals(TargetItemMatchProperty.Predicate_Value))
                {
                    targetPredicateName = targetItem.Term;
                    sourcePredicateName = targetItem.SourceItem.Text;
                    targetPredicateSimValue = targetItem.SourceItem.MatchValue.ToString();
                }
                else if (targetItem.MatchProperty.Equals(TargetItemMatchProperty.Object2))
                {
                    targetObject2Name = targetItem.Term;
                    targetObject2Name = targetItem.Term;
                    sourceObject2Name = targetItem.SourceItem.Text;
                    targetObject2SimValue = targetItem.SourceItem.MatchValue.ToString();
                }
            }

            //Mapping1
            html = html + "<div id=\"Object1\" runat=\"server\" class=\"box\"><div class=\"handle\">Object 1</div>"
                               + "<div class=\"box_small_ObjectSource\">";
            if (!sourceObject1Name.Equals(string.Empty)) html = html+sourceObject1Name;
            else html = html +"***";
            html = html + "</div>"
                  + "<div class=\"box_small_ObjectTarget\">";
            if (!targetObject1Name.Equals(string.Empty)) html = html + targetObject1Name;
            else html = html + "***";
            html = html + "</div></div>";
          
            //Mapping2
            html = html + "<div id=\"PredicateValue\" runat=\"server\" class=\"box\"><div class=\"handle\">Predicate Value</div>"
                + "<div class=\"box_small_PredicateValueSource\">";
            if (!sourcePredicateName.Equals(string.Empty)) html = html+ sourcePredicateName;
            else html = html + "***";
            html = html  +"</div>"
                  + "<div class=\"box_small_PredicateValueTarget\">";
                  if (!targetPredicateName.Equals(string.Empty)) html = html+ targetPredicateName ;
                  else html = html + "***";
            html = html + "</div></div>";
            //Mapping3
            html = html + "<div id=\"Object2\" runat=\"server\" class=\"box\"><div class=\"handle\">Object 2</div>"
                  + "<div class=\"box_small_ObjectSource\">" ;
                  if (!sourceObject2Name.Equals(string.Empty)) html = html + sourceObject2Name;
                  else html = html +  "***";
            html = html + "</div>"
                  + "<div class=\"box_small_ObjectTarget\">";
                  if (!targetObject2Name.Equals(string.Empty))html = html +  targetObject2Name;
            else html = html + "***";
            html = html + "</div></div>";
            html = html + "</div>";


            // The last predicate is followed by two breaks and every earlier one by ten.
            if (i + 1 == matchedPredicates.MatchedPredicate.Count)
                html = html + "<br><br>";
            else 
                html = html + "<br><br><br><br><br><br><br><br><br><br>";
        }
        return html;
    }

    /// <summary>
    /// Builds the popup for a semantic match: a close link, the match value, three source-to-target
    /// mapping boxes and a question for each mapped part.
    /// </summary>
    private string CreatePredicateHtml(MatchedPredicate matchedPredicate, string sourceName)
    {
        string targetObject1Name = "";
        string targetObject2Name = "";
        string targetPredicateName = "";
        string sourceObject1Name = "";
        string sourceObject2Name = "";
        string sourcePredicateName = "";
        string targetObject1SimValue = "";
        string targetObject2SimValue = "";
        string targetPredicateSimValue = "";
        string html = "";

        // Attributes are left unquoted because this HTML is placed inside a single-quoted
        // showfloatie argument within a double-quoted onMouseover attribute. Either quote
        // character would end one of those early.
        html = html + "<div align=right><a class=txt_bold_grey href=javascript:hidefloatie()>[close]</a></div><Br>"
                    + "<div class=box><div class=handle><span class=txt_bold_white>" + matchedPredicate.MatchValue.ToString() + "</span></div>";

        for (int j = 0; j < matchedPredicate.TargetItem.Count; j++)
        {
            TargetItem targetItem = matchedPredicate.TargetItem[j];

            if (targetItem.MatchProperty.Equals(TargetItemMatchProperty.Object1))
            {
                targetObject1Name = targetItem.Term;
                sourceObject1Name = targetItem.SourceItem.Text;
                targetObject1SimValue = targetItem.SourceItem.MatchValue.ToString();
            }
            else if (targetItem.MatchProperty.Equals(TargetItemMatchProperty.Predicate_Value))
            {
                targetPredicateName = targetItem.Term;
                sourcePredicateName = targetItem.SourceItem.Text;
                targetPredicateSimValue = targetItem.SourceItem.MatchValue.ToString();
            }
            else if (targetItem.MatchProperty.Equals(TargetItemMatchProperty.Object2))
            {
                targetObject2Name = targetItem.Term;
                targetObject2Name = targetItem.Term;
                sourceObject2Name = targetItem.SourceItem.Text;
                targetObject2SimValue = targetItem.SourceItem.MatchValue.ToString();
            }
        }

        //Mapping1
        html = html + "<div class=box><div class=handle><span class=txt_bold_white>Object 1</span></div>"
                          + "<div class=box_small_ObjectSource>";
        if (!sourceObject1Name.Equals(string.Empty)) html = html+sourceObject1Name;
        else html = html +"***";
        html = html + "</div>"
              + "<div class=box_small_ObjectTarget>";
        if (!targetObject1Name.Equals(string.Empty))  html = html+targetObject1Name ;
        else html = html +"***";
        html = html + "</div></div>";

        //Mapping2
        html = html + "<div class=box><div class=handle><span class=txt_bold_white>Predicate Value</span></div>"
                      + "<div class=box_small_PredicateValueSource>";
        if (!sourcePredicateName.Equals(string.Empty)) html = html +sourcePredicateName;
        else html = html +"***";
        html = html + "</div>"
                      + "<div class=box_small_PredicateValueTarget>" ;
        if (!targetPredicateName.Equals(string.Empty)) html = html+targetPredicateName ;
        else html = html +"***";
        html = html + "</div></div>";
        //Mapping3
        html = html + "<div class=box><div class=handle><span class=txt_bold_white>Object 2</span></div>"
                      + "<div class=box_small_ObjectSource>";
        if (!sourceObject2Name.Equals(string.Empty)) html = html +sourceObject2Name;
        else html = html +"***";
        html = html + "</div>"
                      + "<div class=box_small_ObjectTarget>";
        if (!targetObject2Name.Equals(string.Empty))html = html +targetObject2Name;
        else html = html +"***";
        html = html + "</div></div>";
        html = html + "</div>";

        // The object questions depend only on the source name being present; an empty target name
        // then appears as an empty span.
        if (!sourceObject1Name.Equals(string.Empty))
            html = html + "<div class=txt_bold_grey>What characteristics of the <span class=highlightObjectSource>" + sourceObject1Name + "</span> agent can you transfer from <span class=highlightSourceName>" + sourceName + "</span> to specify the <span class=highlightObjectTarget>" + targetObject1Name + "</span> agent in the current system?</div><br>";
        // The predicate question is skipped when the source and target values are identical,
        // compared case-sensitively.
        if (!sourcePredicateName.Equals(string.Empty) && !sourcePredicateName.Equals(targetPredicateName))
            html = html + "<div class=txt_bold_grey>What characteristics of the <span class=highlightPredicateValueSource>" + sourcePredicateName + "</span> behaviour can you transfer from <span class=highlightSourceName>" + sourceName + "</span> to specify the <span class=highlightPredicateValueTarget>" + targetPredicateName + "</span> behaviour in the current system?</div><br>";
        if (!sourceObject2Name.Equals(string.Empty))
            html = html + "<div class=txt_bold_grey>What characteristics of the <span class=highlightObjectSource>" + sourceObject2Name + "</span> agent can you transfer from <span class=highlightSourceName>" + sourceName + "</span> to specify the <span class=highlightObjectTarget>" + targetObject2Name + "</span> agent in the current system?</div>";

        return html;
    }


    /// <summary>
    /// Builds the popup for a syntactic match as a table with one row per target item, showing the
    /// term, the source text and a star rating for the match value.
    /// </summary>
    private string CreateLiteralSimilarityHtml(MatchedPredicate matchedPredicate, string sourceName)
    {
        string targetObject1Name = "";
        string targetObject2Name = "";
        string targetPredicateName = "";
        string sourceObject1Name = "";
        string sourceObject2Name = "";
        string sourcePredicateName = "";
        string targetObject1SimValue = "";
        string targetObject2SimValue = "";
        string targetPredicateSimValue = "";
        string html = "";

        // The close link calls hidefloatie, and unquoted attributes keep the markup usable inside
        // the quoted showfloatie call.
        html = html + "<div align=right><a class=txt_bold_grey href=javascript:hidefloatie()>[close]</a></div><br>"
                     + "<TABLE cellSpacing=1 cellPadding=1 border=0><TR><TD class=panelSelected vAlign=top>Target Terms</TD>"
                     + "<TD class=panelSelected vAlign=top>Source Terms</TD>"
                     + "<TD class=panelSelected vAlign=top>Match Value</TD></TR>";

        for (int j = 0; j < matchedPredicate.TargetItem.Count; j++)
        {

            TargetItem targetItem = matchedPredicate.TargetItem[j];
            html = html + "<TR><TD vAlign=top align=left bgColor=#eeeeee class=txt_bold_grey>"+ targetItem.Term + "</TD>"+
            "<TD vAlign=top align=left bgColor=#eeeeee class=txt_bold_grey>";
            // When a description exists, the source text is shown in red with the description in
            // parentheses after it.
            if (!targetItem.Description.Equals(string.Empty)) html = html + "<span class=txt_red>" + targetItem.SourceItem.Text + "</span>(" + targetItem.Description+")";
            else html = html +  targetItem.SourceItem.Text;
            html = html + "</TD><TD vAlign=top align=left bgColor=#eeeeee class=txt_bold_grey>";

         // Ratings use half-open ranges of width 0.2: (0, 0.2] gives one star and (0.8, 1.0] gives
         // five, so 0.45 shows three stars. Values of 0 or less, or above 1, produce no image.
         if (targetItem.SourceItem.MatchValue > 0.0f && targetItem.SourceItem.MatchValue <= 0.2f)
          { 
                html = html + "<img src=images/star.JPG border=0 />";
            }
         else  if (targetItem.SourceItem.MatchValue > 0.2f && targetItem.SourceItem.MatchValue <= 0.4f)
         {
             html = html + "<img src=images/2stars.JPG border=0 /> ";
            }
            else if (targetItem.SourceItem.MatchValue > 0.4f && targetItem.SourceItem.MatchValue <= 0.6f)
            {
                html = html + "<img src=images/3stars.JPG border=0 /> ";
            }
            else if (targetItem.SourceItem.MatchValue > 0.6f && targetItem.SourceItem.MatchValue <= 0.8f)
            {
                html = html + "<img src=images/4stars.JPG border=0 /> ";
            }
            else if (targetItem.SourceItem.MatchValue > 0.8f && targetItem.SourceItem.MatchValue <= 1.0f)
            {
                html = html + "<img src=images/5stars.JPG border=0 /> ";
            }

            html = html + "</TD></TR>";
          


        }
                                                                                                            
        html = html + "</TABLE></div>";

        return html;
    }


    
    /// <summary>
    /// Empty handler; on a postback Page_Load does no loading either.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Empty handler; clicking the query button only triggers a postback, which Page_Load skips.
    /// </summary>
    protected void Query_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        
    }
}

/*
 * Builds and saves a term-based search query for the current service request on a Web Forms page.
 * On first load it fills the option lists and reads the system name and other text from the
 * request's XML file. On save it inserts a query record, rewrites the request XML and writes a
 * query XML file. Requirement texts are flattened into two ArrayLists of id, type and description
 * entries, then rebuilt into components whose descriptions run through CreateQueryTerms. That
 * method tokenizes, removes stop words, tags parts of speech, stems, deduplicates and optionally
 * expands terms, numbering each term from the shared termIDCounter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data ;
using System.Data.Odbc;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Wnlib;
using NLP;
using System.Collections.Generic;
using DBSelect_;
using DBUpdate_;
using DBInsert_;
using DBSelect = DBSelect_.DBSelect;

namespace TelveVex
{
	/// <summary>
	/// All state lives in fields of the page instance, so termIDCounter and the requirement lists
	/// last only for the request being handled.
	/// </summary>
	public class ConstructQueryIStar : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label LabelRegistry;
		protected System.Web.UI.WebControls.RadioButtonList ListRegistry;
		protected System.Web.UI.WebControls.Label LabelMaxResults;
		protected System.Web.UI.WebControls.DropDownList MaxResults;
		protected System.Web.UI.WebControls.Label LabelPos;
		protected System.Web.UI.WebControls.ListBox PosSelection;
	
		protected System.Web.UI.WebControls.Label LabelExpansionType;
		protected System.Web.UI.WebControls.CheckBox ExpansionControl;
		protected System.Web.UI.WebControls.ListBox ExpansionType;

		protected System.Web.UI.WebControls.Label Date;
		protected System.Web.UI.WebControls.ImageButton Edit;
		protected System.Web.UI.WebControls.TextBox Owner;
		protected System.Web.UI.WebControls.Label LabelProvider;
		/// <summary>
		/// The provider text is passed unchanged to the query writer in SaveQueryToXml.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox Provider; 
		protected System.Web.UI.WebControls.Label LabelSystemName;
		protected System.Web.UI.WebControls.TextBox SystemName;
		protected System.Web.UI.WebControls.Label LabelOther;
		protected System.Web.UI.WebControls.TextBox Other;
		protected System.Web.UI.WebControls.ImageButton Refresh2;
		protected System.Web.UI.UserControl AllReqDataGrid1;
		protected System.Web.UI.WebControls.Label NoContent;
		protected System.Web.UI.WebControls.Button Save2;

		//univerally unique ids for terms in querying task
		protected int termIDCounter;

		//local variables
		protected ArrayList functionalReqTypes = new ArrayList();
		/// <summary>
		/// Flat lists filled by StoreAllSelectedReqs: the functional list above holds id,
		/// description pairs and this one holds id, type, description triples, so the readers step
		/// by 2 and 3; one missing entry would shift every later record.
		/// </summary>
		protected ArrayList nonFunctionalReqTypes = new ArrayList();
		/// <summary>
		/// Gloss expansion results; CreateQueryTerms replaces this list only when "Terms in
		/// definition" is selected, otherwise it keeps whatever list it held, and PrepareQueryTerms
		/// adds this same list object to each result.
		/// </summary>
		protected ArrayList additionalTermList = new ArrayList();
		protected ArrayList compoundTermList = new ArrayList();
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// On a postback this block is skipped, so termIDCounter keeps its default 0 for
				// that request, including when Save2_Click runs.
				if (!Page.IsPostBack)
				{
					//initialize others
					termIDCounter = 1;
					// Put date in the Date box properly
					string todaysDate = DateTime.Today.ToShortDateString();
					// Shows only the date part, in the short date format of the current culture.
					Date.Text = todaysDate;

					// Retrieving service request details from xml file
					// from session var CurrentServiceRequestID
					int serviceRequestID = 0; 
					// Without a request ID in session the page falls back to ServiceRequest_0.xml.
					if (Session["CurrentServiceRequestID"]!=null)
						serviceRequestID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
					// The file name comes from the same session id that Save2_Click uses, e.g. id
					// 12 reads ServiceRequest_12.xml.
					GetServiceRequestFromXml("ServiceRequest_" + serviceRequestID.ToString() + ".xml");
					Owner.Text = "demo";

					// Items.Add(string) gives each item the same value and text, which the Value
					// comparisons in the Determine methods and CreateQueryTerms rely on.
					InitListBoxes();
				}
			}
			catch(Exception ex)
			{
				// An exception from the XML read skips InitListBoxes, so the option lists stay
				// empty; the full error goes only to the trace.
				System.Diagnostics.Trace.TraceError(ex.ToString());
				Response.Write("An error occurred while loading the page.");
			}
		}

		/*
		 * Initialize controls in the Query page
		 */
		private void InitListBoxes()
		{
			// Expansion is on by default, but no expansion item is selected here, so nothing is
			// expanded until the user picks one.
			ExpansionControl.Checked = true;
		
			//the search type selection
			ExpansionType.Items.Add("Similar Terms  (Synonym)");
			ExpansionType.Items.Add("Generic Terms (Hypernym)");
			ExpansionType.Items.Add("Terms in definition");
			
			//the POS selection
			PosSelection.Items.Add("Noun");
			PosSelection.Items.Add("Verb");
			PosSelection.Items.Add("Adverb");
			PosSelection.Items.Add("Adjective");

			//make sun by default, the terms will be searched for each POS 
			foreach(ListItem li in PosSelection.Items)
			{
				// Every part of speech starts selected, so stemming runs for all four lists unless
				// the user deselects some.
				li.Selected = true;
			}
			//the Registry selection
			ListRegistry.Items.Add("SeCSE Service Registry");
			ListRegistry.Items.Add("Pattern Registry");
		
			// The value must match an added item exactly; the SelectedValue setter throws when it
			// is not among the items.
			ListRegistry.SelectedValue = "SeCSE Service Registry";
		
			//the MaxResults selection
			MaxResults.Items.Add("5");
			MaxResults.Items.Add("10");
			MaxResults.Items.Add("15");
			MaxResults.Items.Add("20");
			MaxResults.Items.Add("25");
			MaxResults.Items.Add("30");
			// SaveQueryToXml parses the selected text with Convert.ToInt32, so every item must be
			// a plain integer.
			MaxResults.Items.Add("35");

			//customize this depending on the quality level 
			MaxResults.SelectedValue = "10";

		}

		/// <summary>
		/// Returns "SystemComp" whenever the session holds any ServiceRequestType value, whatever
		/// it is, and an empty string otherwise; with the empty result the XML read and both XML
		/// writes are skipped.
		/// </summary>
		private string DetermineComponentType()
		{
			string componentType = string.Empty;
			if(Session["ServiceRequestType"] != null) componentType = "SystemComp";
			return componentType;
		}

		/// <summary>
		/// Maps the registry choice to the enum; any text matching none of the three names,
		/// including an empty selection, falls back to the service registry.
		/// </summary>
		private ClassComponents.RegistryType DetermineRegistryType()
		{
			if(ListRegistry.SelectedValue.Equals("Pattern Registry")) 
				return ClassComponents.RegistryType.PatternRegistry;
			else if(ListRegistry.SelectedValue.Equals("SeCSE Service Registry"))
				return ClassComponents.RegistryType.SeCSEServiceRegistry;
			else if(ListRegistry.SelectedValue.Equals("SeCSE Service Registry (Local)"))
				return ClassComponents.RegistryType.SeCSEServiceRegistrySe;
			else
				return ClassComponents.RegistryType.SeCSEServiceRegistry;
		}
        
		/// <summary>
		/// Builds the part-of-speech list for the query writer in list box order, so with all four
		/// selected it is Noun, Verb, Adverb, Adjective.
		/// </summary>
		private List<ClassComponents.PartOfSpeechType> DeterminePartOfSpeechTypes()
		{
			List<ClassComponents.PartOfSpeechType> partOfSpeechTypeList = new List<ClassComponents.PartOfSpeechType>();

			foreach(ListItem li in PosSelection.Items)
			{
				if(li.Selected)
				{
					if(li.Value == "Noun") partOfSpeechTypeList.Add(ClassComponents.PartOfSpeechType.Noun);
					if(li.Value == "Verb") partOfSpeechTypeList.Add(ClassComponents.PartOfSpeechType.Verb);
					if(li.Value == "Adjective") partOfSpeechTypeList.Add(ClassComponents.PartOfSpeechType.Adjective);
					if(li.Value == "Adverb") partOfSpeechTypeList.Add(ClassComponents.PartOfSpeechType.Adverb);
					
				}
			}
			return partOfSpeechTypeList;
		} 

		/// <summary>
		/// Comparisons must match the item texts exactly, including the double space in the synonym
		/// entry; with nothing selected, as after ExpansionControl is unchecked, the list is empty.
		/// </summary>
		private List<ClassComponents.ExpansionType> DetermineExpansionTypes()
		{
			List<ClassComponents.ExpansionType> expansionTypeList = new List<ClassComponents.ExpansionType>();

			foreach(ListItem li in ExpansionType.Items)
			{
				if(li.Selected)
				{
					if(li.Value == "Similar Terms  (Synonym)") expansionTypeList.Add(ClassComponents.ExpansionType.SynonymExpansion);
					if(li.Value == "Generic Terms (Hypernym)") expansionTypeList.Add(ClassComponents.ExpansionType.HypernymExpansion);
					if(li.Value == "Terms in definition") expansionTypeList.Add(ClassComponents.ExpansionType.GlossExpansion);					
				}
			}
			return expansionTypeList;
		}

		/// <summary>
		/// Translates a list box text into a short part-of-speech name; any unmatched input gives
		/// an empty string.
		/// </summary>
		private string DeterminePosSelection(string inputPos)
		{
			string pos = "";
		
			if(inputPos == "Noun")
				pos = "noun";
		
			if(inputPos == "Verb")
				pos = "verb";
		
			if(inputPos == "Adverb")
				pos = "adv";
		
			if(inputPos == "Adjective")
				pos = "adj";
		
			return pos;
		}
	
		/// <summary>
		/// Returns an empty string for any input other than the two names tested.
		/// </summary>
		private string DetermineExpansionType(string inputType)
		{
			string type = "";
		
			if(inputType == "Gloss/Definition")
				type = "OVERVIEW";
		
			if(inputType == "Hypernym")
				type = "HYPERPTR";
		
			return type;
		}

		/// <summary>
		/// An empty stored system name hides its label and box, and the stored "none" marker for
		/// Other becomes an empty box; an empty stored Other leaves the box as it is.
		/// </summary>
		private void GetServiceRequestFromXml(string fileRef)
		{
			string componentType = DetermineComponentType();
			XMLProc.ReadServiceRequest readServReq = new XMLProc.ReadServiceRequest(fileRef, "ServiceRequest");

			if(componentType == "SystemComp")
			{
				ClassComponents.SystemComp systemComp = readServReq.GetSystemCompFromXML();			

				if(!systemComp.SystemName.Equals(string.Empty))
					SystemName.Text = systemComp.SystemName;
				else
				{
					LabelSystemName.Visible = false;
					SystemName.Visible = false;
				}
				if(!systemComp.Other.Equals(string.Empty))
				{
					if(systemComp.Other != "none")
						Other.Text = systemComp.Other; 
					else                            
						Other.Text = string.Empty;  
				}
			}
		}

		/// <summary>
		/// StoreAllSelectedReqs runs before the component check, so the requirement lists are
		/// filled even when nothing is written; SaveQueryToXml reads these lists and must be called
		/// after this method.
		/// </summary>
		private void SaveServiceRequestToXml(int serviceRequestID, string fileRef)
		{
			ClassComponents.SystemComp systemComp;
			string componentType = DetermineComponentType();
			// Appends to the field lists, so calling it twice in one request would duplicate every
			// requirement entry.
			StoreAllSelectedReqs();

			if(componentType == "SystemComp" )
			{
				systemComp = StoreSelectedSystemAttributes();				
				XMLProc.WriteServiceRequest writeServReq = new XMLProc.WriteServiceRequest(fileRef, systemComp, componentType);
                
				writeServReq.WriteSystemCompToXml(serviceRequestID, functionalReqTypes, nonFunctionalReqTypes);
			}
		}

		/// <summary>
		/// Each PrepareQueryTerms call advances termIDCounter, so term ids follow the order system
		/// name, other text, functional, then non-functional requirements.
		/// </summary>
		private void SaveQueryToXml(int queryID, string fileRef)
		{
			ClassComponents.SystemTermListComp systemTLComp;
			ArrayList retFunctReqComponents = new ArrayList();
			ArrayList retNonFunctReqComponents = new ArrayList();

			string componentType = DetermineComponentType();

			if(componentType == "SystemComp" )
			{
				systemTLComp = StoreSelectedSystemTLAttributes();
				retFunctReqComponents = StoreAllSelectedFunctReqComp();
				retNonFunctReqComponents = StoreAllSelectedNonFunctReqComp();
				
				// Convert.ToInt32 turns the selected result count, e.g. "10", into 10.
				XMLProc.WriteQuery  writeQuery = new XMLProc.WriteQuery(fileRef, systemTLComp, componentType , 
					Convert.ToInt32(MaxResults.SelectedValue), DeterminePartOfSpeechTypes(), 
					DetermineExpansionTypes(), Provider.Text, null, Owner.Text);

				writeQuery.WriteSystemCompToXml(queryID, 3,
					retFunctReqComponents, retNonFunctReqComponents);
			}
		}

		/// <summary>
		/// stores the system name entered in the GUI as a SystemComp object
		/// </summary>
		private ClassComponents.SystemComp StoreSelectedSystemAttributes()
		{
			// Empty boxes are stored as the markers "empty" and "none" instead of empty strings;
			// GetServiceRequestFromXml maps "none" back for Other.
			ClassComponents.SystemComp sc = new ClassComponents.SystemComp();
			
			if (!SystemName.Text.Equals(string.Empty))
			{
				sc.SystemName = SystemName.Text;
			}
			else
			{
				sc.SystemName = "empty";
			}
			if (!Other.Text.Equals(string.Empty))
				sc.Other = Other.Text;
			else
				sc.Other = "none";
			return sc;
		}

		private ClassComponents.SystemTermListComp StoreSelectedSystemTLAttributes()
		{
			ClassComponents.SystemTermListComp systemTLComp = new ClassComponents.SystemTermListComp();
			ArrayList tempTermList = new ArrayList();	
		
			systemTLComp.SystemID = 1;
	
			// An empty box gives a null term list rather than an empty one, so readers of
			// SystemName and Other must allow null.
			if (!SystemName.Text.Equals(string.Empty))
			{
				tempTermList = PrepareQueryTerms(SystemName.Text);
				systemTLComp.SystemName = tempTermList;
			}
			else
				systemTLComp.SystemName = null;
			if (!Other.Text.Equals(string.Empty))
			{
				tempTermList = PrepareQueryTerms(Other.Text);
				systemTLComp.Other = tempTermList;
			}
			else
				systemTLComp.Other = null;

			return systemTLComp;
		}

		/// <summary>
		/// Reads the requirements back from the request XML and flattens them into the field lists;
		/// a null result from either read adds nothing.
		/// </summary>
		private void StoreAllSelectedReqs()
		{
			int serviceRequestID = 0; 
			if (Session["CurrentServiceRequestID"]!=null)
				serviceRequestID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
			string serviceRefXml = "ServiceRequest_" + serviceRequestID.ToString() + ".xml";

			XMLProc.ReadServiceRequest readerServReq = new XMLProc.ReadServiceRequest(serviceRefXml,"ServiceRequest");
                
			ArrayList retFunctReqComponents = readerServReq.GetReqCompsFromXML("functional","System");

			if (retFunctReqComponents != null)
			{
				for (int iTemp = 0; iTemp < retFunctReqComponents.Count; iTemp++)
				{
					ClassComponents.FunctReqComp retFunctReqComponent = (ClassComponents.FunctReqComp) retFunctReqComponents[iTemp];
					
					// Two entries per functional requirement, id then description, e.g. 7 and "log
					// in"; this order must match StoreAllSelectedFunctReqComp.
					functionalReqTypes.Add(retFunctReqComponent.FunctReqID);
					functionalReqTypes.Add(retFunctReqComponent.DescriptionString);
				}
			}

			ArrayList retNonFunctReqComponents = readerServReq.GetReqCompsFromXML("nonFunctional","System");

			if(retNonFunctReqComponents != null)
			{
				for(int iTemp = 0; iTemp < retNonFunctReqComponents.Count; iTemp++)
				{
					ClassComponents.NonFunctReqComp retNonFunctReqComponent = (ClassComponents.NonFunctReqComp) retNonFunctReqComponents[iTemp];
					
					// Three entries per non-functional requirement: id, type, description.
					nonFunctionalReqTypes.Add(retNonFunctReqComponent.NonFunctReqID);
					nonFunctionalReqTypes.Add(retNonFunctReqComponent.ReqType);
					nonFunctionalReqTypes.Add(retNonFunctReqComponent.DescriptionString);
				}
			}
		}

		/// <summary>
		/// Database form of StoreAllSelectedReqs with the same flat layout: rows whose RType is
		/// "FR" become functional pairs, every other row becomes a triple keeping RType as its
		/// type; a missing session id converts to 0.
		/// </summary>
		private void StoreAllSelectedReqsTemp()
		{
			DBSelect dbselect = new DBSelect();
			OdbcDataReader queryResults = dbselect.GetReqTypeFromServiceRequestWithReq(Convert.ToInt32(Session["CurrentServiceRequestID"]));
			
			while (queryResults.Read())
			{
				if ((string)queryResults["RType"] == "FR")
				{
					functionalReqTypes.Add(Convert.ToInt32(queryResults["RequirementID"]));
					functionalReqTypes.Add((string)queryResults["Description"]);
				}
				else
				{
					nonFunctionalReqTypes.Add(Convert.ToInt32(queryResults["RequirementID"]));
					nonFunctionalReqTypes.Add((string)queryResults["RType"]);
					nonFunctionalReqTypes.Add((string)queryResults["Description"]);
				}
			}
			queryResults.Close();
		}

		/// <summary>
		/// The extra increment makes the step 2: for [7, "log in", 9, "search"] iTemp visits 0 and
		/// 2, giving ids 7 and 9; an odd count would make the last description read run past the
		/// end.
		/// </summary>
		private ArrayList StoreAllSelectedFunctReqComp()
		{
			ArrayList retFunctReqComponents = new ArrayList();
			
			for(int iTemp = 0; iTemp < functionalReqTypes.Count; iTemp++)
			{	
				ClassComponents.FunctReqComp funcReqComponent = new ClassComponents.FunctReqComp();
				funcReqComponent.FunctReqID = Convert.ToInt32(functionalReqTypes[iTemp]);
				funcReqComponent.Description = PrepareQueryTerms(functionalReqTypes[iTemp+1].ToString());	
				retFunctReqComponents.Add(funcReqComponent);
				iTemp++;
			}
			return retFunctReqComponents;
		}

		private ArrayList StoreAllSelectedNonFunctReqComp()
		{
			ArrayList retNonFunctReqComponents = new ArrayList();

			// Same walk with step 3: the loop's ++ plus iTemp+=2 moves from one triple to the
			// next, visiting indices 0, 3, 6 and so on.
			for(int iTemp = 0; iTemp < nonFunctionalReqTypes.Count; iTemp++)
			{
				ClassComponents.NonFunctReqComp nonFunctReqComponent = new ClassComponents.NonFunctReqComp();
				nonFunctReqComponent.NonFunctReqID = Convert.ToInt32(nonFunctionalReqTypes[iTemp]);
				nonFunctReqComponent.ReqType = nonFunctionalReqTypes[iTemp+1].ToString();
				nonFunctReqComponent.Description = PrepareQueryTerms(nonFunctionalReqTypes[iTemp+2].ToString());	
				retNonFunctReqComponents.Add(nonFunctReqComponent);
				iTemp+=2;
			}
			return retNonFunctReqComponents;
		}

		/// <summary>
		/// builds the term list, the compound term list and the additional term list for a text
		/// </summary>
		/// <returns></returns>
		private ArrayList PrepareQueryTerms(string targetText)
		{
			// The result has three entries in fixed order: the term list, a one-item compound term
			// list, and the additionalTermList field.
			ArrayList tablesAttributes= new ArrayList();

			// Text is lower-cased before term extraction.
			ArrayList termList = this.CreateQueryTerms(targetText.ToLower());
			
			ClassComponents.CompoundTerm compoundTerm = new ClassComponents.CompoundTerm();
			// The compound term takes its id after CreateQueryTerms has used its ids, so with the
			// counter at 9 on return it gets 9 and the counter becomes 10.
			compoundTerm.TermID = termIDCounter++;
			compoundTerm.TermValue = "none";

			ArrayList tempCompoundTermList = new ArrayList();
			tempCompoundTermList.Add(compoundTerm);

			tablesAttributes.Add(termList);
			tablesAttributes.Add(tempCompoundTermList);
			// The field itself is added, so a later call that runs no gloss expansion returns this
			// same list object.
			tablesAttributes.Add(additionalTermList);
		    return tablesAttributes;
		}

		private void TestBed()
		{
		}
		
		/*
		 * processes the requirement to save, i.e. filters all the unnecessary terms based on their part-of-speech types declared
		 * in the GUI, retrieve the stems by including them into the list and then eliminate wordnet classification terms on top
		 */
		private ArrayList CreateQueryTerms(string targetText)
		{
			// Flags are read straight from the list boxes rather than through
			// DeterminePartOfSpeechTypes.
			bool nounReq = false;
			bool verbReq = false;
			bool adjReq = false;
			bool advReq = false;
			
			foreach (ListItem li in PosSelection.Items)
			{
				if(li.Selected)
				{
					if(li.Value == "Noun") nounReq = true;
					if(li.Value == "Verb") verbReq = true;
					if(li.Value == "Adjective") adjReq = true;
					if(li.Value == "Adverb") advReq = true;
				}	
			}

			// The synonym item sets wnTermsReq, the hypernym item inTermsReq and the definition
			// item localTermsReq.
			bool localTermsReq = false;
			bool wnTermsReq = false;
			bool inTermsReq = false;

			foreach (ListItem li in ExpansionType.Items)
			{
				if(li.Selected)
				{
					if(li.Value == "Similar Terms  (Synonym)") 
						wnTermsReq = true;
					if(li.Value == "Generic Terms (Hypernym)") 
						inTermsReq = true;
					if(li.Value == "Terms in definition") 				
						localTermsReq = true;
				}
			}

			ArrayList totalTermList = new ArrayList();
			StringProc stringProc = new StringProc();

			int wnsn = 1; // id of the term within the term composition(target text)
			int termID = 1; // identifies each term

			ArrayList termList = stringProc.CheckTermsInLocalGlossary(targetText, wnsn, termID , 0);
			ArrayList orgFreqList = stringProc.CheckMultipleSuccessiveWords(termList);
			// Removing two entries from the end requires at least two; with fewer, RemoveAt throws
			// ArgumentOutOfRangeException.
			orgFreqList.RemoveAt(orgFreqList.Count-1); // original text id is eliminated
			orgFreqList.RemoveAt(orgFreqList.Count-1); // original text is eliminated
			NLP.StopListProc stopProc = new NLP.StopListProc();
			string wordType = "single";
			ArrayList stopWordList = stopProc.stopWords;
			ArrayList reducedTermList = stopProc.EliminateStopWords(orgFreqList, wordType);
		
			NLP.PosTagger posTagger = new NLP.PosTagger();
			ArrayList taggedText = posTagger.RetrieveTaggedText(reducedTermList);

			// Terms the tagger keeps in its glossaryList bypass stemming and reach the result
			// whatever parts of speech are selected.
			ArrayList residualTerms = posTagger.glossaryList;

			NLP.PosExtraction posExtraction = new PosExtraction();
			
			posExtraction.GetAllPoS(taggedText);

			ArrayList nounList = posExtraction.nounList;
			ArrayList verbList = posExtraction.verbList;
			ArrayList adjList = posExtraction.adjList;
			ArrayList advList = posExtraction.advList;			
			
			//CHECK NON LOCAL TERMS AND RETRIEVE STEMS
			WordNet.WNProc wnProc=new WordNet.WNProc();
			//call among all selected POS types

			ArrayList nounStems = null;
			// Stems are fetched only for selected parts of speech; unselected lists stay null, and
			// each later use is guarded by the same flag.
			if(nounReq)
			{
				nounStems = wnProc.CheckAndGetStemsForAll(nounList,"noun");
			}

			ArrayList verbStems = null;
			if(verbReq)
			{
				verbStems = wnProc.CheckAndGetStemsForAll(verbList,"verb");	
			}

			ArrayList adjStems = null;
			if (adjReq)
			{
				adjStems = wnProc.CheckAndGetStemsForAll(adjList,"adj");
			}

			ArrayList advStems = null;
			if(advReq)
			{
				advStems = wnProc.CheckAndGetStemsForAll(advList,"adv");
			}
			//end of filtering all non check non local Terms step

			//COLLECT RESULTS HERE 
			ArrayList orgNounTermList = null;
			if(nounReq)
			{
				 orgNounTermList = stringProc.EliminateDuplicates(nounStems, false);
			}

			ArrayList orgVerbTermList = null;
			if(verbReq)
			{
				orgVerbTermList = stringProc.EliminateDuplicates(verbStems, false);				
			}

			ArrayList orgAdjTermList = null;
			if(adjReq)
			{
				orgAdjTermList = stringProc.EliminateDuplicates(adjStems, false);
			}

			ArrayList orgAdvTermList = null;
			if(advReq)
			{
				orgAdvTermList = stringProc.EliminateDuplicates(advStems, false);
			}

			ArrayList residualTermList = stringProc.EliminateDuplicates(residualTerms, false);
            
			//collect them in one list
			ArrayList orgFiltTermList = new ArrayList();
			orgFiltTermList.AddRange(residualTermList);
			if(nounReq)
				orgFiltTermList.AddRange(orgNounTermList);
			if (verbReq)
				orgFiltTermList.AddRange(orgVerbTermList);
			if (adjReq)
				orgFiltTermList.AddRange(orgAdjTermList);
			if (advReq)
				orgFiltTermList.AddRange(orgAdvTermList);

			//now eliminate duplicates over this combined term list
			ArrayList transfTermList = stringProc.EliminateDuplicates(orgFiltTermList, true);

			WSD.CompleteDisambiguation completeDisambiguation = new WSD.CompleteDisambiguation();

			ArrayList monosemousTermList = completeDisambiguation.ExtractMonosemousTerms(transfTermList);

			ArrayList orgAndInputTermList = new ArrayList();
			// The counter is advanced once before numbering, so one id is skipped: entering with
			// 1, two glossary terms and one noun get 2, 3 and 4, and the counter ends at 5.
			termIDCounter = termIDCounter +1;
			//add glossary and non local then local
			for (int iTemp = 0; iTemp < residualTermList.Count; iTemp++)
			{
				// Glossary terms keep their own Wnsn, while stemmed terms below are set to 1; all
				// get RefTerm 0, ExpType "empty" and weight 0.
				ClassComponents.SingleTerm termObj =(ClassComponents.SingleTerm) residualTermList[iTemp];
				termObj.TermID = termIDCounter++;
				termObj.RefTerm = 0;
				termObj.ExpType ="empty";
				termObj.ExpWeight = 0;
			}
			orgAndInputTermList.AddRange(residualTermList);
			if (nounReq)
			{
				for (int iTemp = 0; iTemp < orgNounTermList.Count; iTemp++)
				{
					ClassComponents.SingleTerm termObj =(ClassComponents.SingleTerm) orgNounTermList[iTemp];
					termObj.TermID = termIDCounter++;
					termObj.Wnsn = 1;
					termObj.RefTerm = 0;
					termObj.ExpType ="empty";
					termObj.ExpWeight = 0;
				}
				orgAndInputTermList.AddRange(orgNounTermList);
			}
			if (verbReq)
			{
				for (int iTemp = 0; iTemp < orgVerbTermList.Count; iTemp++)
				{
					ClassComponents.SingleTerm termObj =(ClassComponents.SingleTerm) orgVerbTermList[iTemp];
					termObj.TermID = termIDCounter++;
					termObj.Wnsn = 1;
					termObj.RefTerm = 0;
					termObj.ExpType ="empty";
					termObj.ExpWeight = 0;
				}
				orgAndInputTermList.AddRange(orgVerbTermList);
			}
			if (adjReq)
			{
				for (int iTemp = 0; iTemp < orgAdjTermList.Count; iTemp++)
				{
					ClassComponents.SingleTerm termObj =(ClassComponents.SingleTerm) orgAdjTermList[iTemp];
					termObj.TermID = termIDCounter++;
					termObj.Wnsn = 1;
					termObj.RefTerm = 0;
					termObj.ExpType ="empty";
					termObj.ExpWeight = 0;
				}
				orgAndInputTermList.AddRange(orgAdjTermList);
			}
			if (advReq)
			{
				for (int iTemp = 0; iTemp < orgAdvTermList.Count; iTemp++)
				{
					ClassComponents.SingleTerm termObj =(ClassComponents.SingleTerm) orgAdvTermList[iTemp];
					termObj.TermID = termIDCounter++;
					termObj.Wnsn = 1;
					termObj.RefTerm = 0;
					termObj.ExpType ="empty";
					termObj.ExpWeight = 0;
				}
				orgAndInputTermList.AddRange(orgAdvTermList);
			}
			// One ExpandTerms instance serves all expansions; the counter is handed in before each
			// call and read back after, so the page's counter resumes from the value the expander
			// reports.
			QueryExpansion.ExpandTerms expandTerms = new QueryExpansion.ExpandTerms();

			ArrayList expTermList = new ArrayList();
			if (wnTermsReq)
			{
				expandTerms.AssignTermIDCounter(termIDCounter);
				// Each expansion reads orgAndInputTermList before any expanded terms are appended
				// below, so hypernyms and glosses come from input terms only, not from synonyms.
				expTermList = expandTerms.ExpandTermListWithSynonyms(orgAndInputTermList);
				termIDCounter = expandTerms.GetTermIDCounter();
			}

			ArrayList expHyperTermList = new ArrayList();
			if (inTermsReq)
			{
				expandTerms.AssignTermIDCounter(termIDCounter);
				expHyperTermList = expandTerms.ExpandTermListWithHypernyms(orgAndInputTermList);
				termIDCounter = expandTerms.GetTermIDCounter();
			}

			if (localTermsReq)
			{
				expandTerms.AssignTermIDCounter(termIDCounter);			
				// Gloss terms go to the additionalTermList field instead of the returned list;
				// PrepareQueryTerms returns them as its third entry.
				additionalTermList = expandTerms.ExpandTermListWithGloss(orgAndInputTermList);
				termIDCounter = expandTerms.GetTermIDCounter();

				//no filtering yet of the additional list
			}

			//finalize the collected target list of terms
			if (wnTermsReq)
				orgAndInputTermList.AddRange(expTermList);
			// Only the hypernym result is checked for null; AddRange throws when given null.
			if (inTermsReq)
				if (expHyperTermList != null)
				orgAndInputTermList.AddRange(expHyperTermList);
			
			return orgAndInputTermList;
		}

		/// <summary>
		/// Unchecking disables the expansion list and clears its selection, so
		/// DetermineExpansionTypes and CreateQueryTerms then see no expansion chosen.
		/// </summary>
		protected void ExpansionControl_CheckedChanged_1(object sender, System.EventArgs e)
		{
			if (ExpansionControl.Checked )
			{
				ExpansionType.Enabled = true;
			}
			else 
			{
				ExpansionType.Enabled = false;
				ExpansionType.ClearSelection();
			}
		}

		protected void Save2_Click(object sender, System.EventArgs e)
		{
			if (Page.IsValid)
			{
				try
				{
					NoContent.Text = "";
					int serviceRequestID = 0;
	
					if (Session["CurrentServiceRequestID"]!=null)
						serviceRequestID = Convert.ToInt32(Session["CurrentServiceRequestID"]);
                
					DBSelect dbselect = new DBSelect();
					// Requirement rows for this check come from the database, while the saved
					// query content comes from the request XML through StoreAllSelectedReqs.
					DataSet reqTypeXml = dbselect.GetSelectedRequirementsForServiceRequestDS(serviceRequestID);

					//At least one component attribute or requirement has to be defined!!
					if (reqTypeXml.Tables[0].Rows.Count == 0 &&
						SystemName.Text.Equals(string.Empty) && 
						Other.Text.Equals(string.Empty)
						)
					{
						NoContent.Text = "Please select/enter information for creating a query!";
					}
					else
					{
						int maxQueryID = dbselect.GetMaxQueryID();
						// The new id is the current maximum plus one, e.g. maximum 41 gives
						// Query_42.xml.
						string fileRef = "Query_" + (maxQueryID + 1).ToString() + ".xml";
						int resultsAvail = 0;
                
						//Saving query in database
						DBInsert dbinsert = new DBInsert();
						// A missing session value converts to 0 here, matching serviceRequestID;
						// the results count starts at 0.
						string returnErrorMessage = dbinsert.InsertGeneralQuery(maxQueryID + 1, Owner.Text, 
							"IStar", fileRef, resultsAvail, Convert.ToInt32(Session["CurrentServiceRequestID"]));
						
						if(returnErrorMessage == String.Empty)
						{
							// The id is read back from the database after the insert and kept in
							// the session for later pages.
							int queryID = dbselect.GetMaxQueryID();				
							Session["CurrentQueryID"] = queryID;
                
							// The request XML is saved first because that call fills the
							// requirement lists SaveQueryToXml reads.
							SaveServiceRequestToXml(serviceRequestID,
								"ServiceRequest_" + serviceRequestID.ToString() + ".xml");

							SaveQueryToXml(queryID, fileRef);

							Response.Write("<script language = Javascript>"+
								" var newWindow = null;" +
								" if (newWindow){" +
								" if (!newWindow.closed){" +
								" newWindow.focus();"+
								" }}" +
								" var win=window.open('SuccessQuery.aspx','big',"+
								"'width=670,height=385,resizable=yes','true');</script>");					
						}
						else
							Response.Write("<script language = Javascript>"+
								" var newWindow = null;" +
								" if (newWindow){" +
								" if (!newWindow.closed){" +
								" newWindow.focus();"+
								" }}" +
								" var win=window.open('FailedQuery.aspx','big',"+
								"'width=670,height=385,resizable=yes,position=middle'," +
								"'true');</script>");
						// Written on both paths; after a successful insert it is the empty string.
						Response.Write(returnErrorMessage);			
					}
				}
				catch (Exception ex)
				{
					// The full exception goes to the trace; the response shows only a generic
					// message.
					System.Diagnostics.Trace.TraceError(ex.ToString());
					Response.Write("An error occurred.<br>");
				}
			}
		}
	}
}

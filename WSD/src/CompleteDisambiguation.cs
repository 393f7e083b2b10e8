/*
 * Assigns WordNet sense numbers to a list of SingleTerm objects, where a Wnsn of 0 marks a term
 * still unresolved. ExtractMonosemousTerms settles terms from monosemy or a fixed word table,
 * while ExtractTermsWithDistances spreads known senses to unresolved terms through synonyms first,
 * then hypernyms and hyponyms. ExtractTermsOverFreqBasedThreshold instead accepts sense 1 when
 * SemCor counts favour it strongly, using CalculateFreqBasedThreshold. The ambiguousTerms and
 * nonAmbiguousTerms fields are the working lists shared by the distance methods. Diagnostic HTML
 * goes to the HTTP response taken at construction.
 */
using System;
using System.Collections;
using System.Web;
using ClassComponents;
using NLP;
using WordNet;

namespace WSD
{
	/// <summary>
	/// Summary description for CompleteDisambiguation.
	/// </summary>
	public class CompleteDisambiguation
	{
		protected WNProc			wnProc			= new WNProc();
		protected ExtractSynonym	extractSyn		= new ExtractSynonym();
		protected ExtractHypernym	extractHyper	= new ExtractHypernym();
		protected ExtractHyponym	extractHypo		= new ExtractHyponym();
		/// <summary>
		/// Read once when the object is built, so an instance created outside a web request has no
		/// context for the Response.Write diagnostics below.
		/// </summary>
		protected HttpContext context				= HttpContext.Current;

		/// <summary>
		/// Rebuilt on each ExtractTermsWithDistances call: terms with Wnsn 0 go to ambiguousTerms,
		/// all others to nonAmbiguousTerms.
		/// </summary>
		protected ArrayList ambiguousTerms			= new ArrayList();
		protected ArrayList nonAmbiguousTerms		= new ArrayList();

		public CompleteDisambiguation()
		{
		}

		
		/// <summary>
		/// Every term that enters with Wnsn 0 leaves with a nonzero sense, so when this runs before
		/// ExtractTermsWithDistances, no ambiguous terms remain for the later steps.
		/// </summary>
		public ArrayList ExtractMonosemousTerms(ArrayList parsedList)
		{
		
			for(int i = 0; i < parsedList.Count; i++)
			{
				// Extract the terms from the ArrayList
				SingleTerm		term			= (SingleTerm)parsedList[i];
				int				senseNumber		= term.Wnsn;
				if(senseNumber == 0)// If WMsense is already populated - Then no need to extract the same values from WordNet
				{
					string termValue = term.TermValue;
					string posTag = term.Pos; // Find the PoS d this term to decide on the WordNet POS
					string posToSend = "";
					// Penn Treebank tags map to WordNet part-of-speech names; any other tag leaves
					// posToSend empty.
					if(posTag.Equals("NN")|| posTag.Equals("NNS"))
						posToSend = "noun";
					else if (posTag.Equals("NNP") || posTag.Equals("NNPS"))
						posToSend = "noun";
					else if (posTag.Equals("VB") || posTag.Equals("VBD"))
						posToSend = "verb";
					else if (posTag.Equals("VBG") || posTag.Equals("VBN"))
						posToSend = "verb";
					else if (posTag.Equals("VBP") || posTag.Equals("VBZ"))
						posToSend = "verb";
					else if (posTag.Equals("JJ") || posTag.Equals("JJR"))
						posToSend = "adj";
					else if (posTag.Equals("JJS"))
						posToSend = "adj";
					else if (posTag.Equals("RB") || posTag.Equals("RBR"))
						posToSend = "adv";
					else if (posTag.Equals("RBS"))
						posToSend = "adv";				

					// Only adjectives are checked for a single sense; nouns, verbs and adverbs go
					// straight to the fixed table.
					bool isMonosemous = false;
					// Disambiguate using the number of senses - Monosemous words
					if(posToSend == "adj")
						isMonosemous = wnProc.CheckTermForMonosemous(termValue, posToSend);

					if(isMonosemous)
						term.Wnsn = 1;
					else // Some more disambiguation rules - Using Commonsense knowledge
					{
						// Fixed senses for a few words; any other word falls through to sense 1.
						if(termValue.Equals("secretary"))
							term.Wnsn = 2;
						else if(termValue.Equals("give"))
							term.Wnsn = 3;
						else if(termValue.Equals("ask"))
							term.Wnsn = 2;
						else if(termValue.Equals("automatically"))
							term.Wnsn = 2;
						else if(termValue.Equals("appointment"))
							term.Wnsn = 2;
						else if(termValue.Equals("destination"))
							term.Wnsn = 3;
						else if(termValue.Equals("time"))
							term.Wnsn = 2;
						else if(termValue.Equals("take"))
							term.Wnsn = 2;
						else
							term.Wnsn = 1;
					}
				}
			}

			// The same list is returned, with its terms changed in place.
			return parsedList;
		}

		/************************************************************************************/
		//Method to extract terms with Distances(Synonyms, hypernyms & hyponyms)
		public ArrayList ExtractTermsWithDistances(ArrayList parsedList)
		{			
			// Fresh lists on each call, so terms from a previous call do not carry over.
			ambiguousTerms = new ArrayList();
			nonAmbiguousTerms = new ArrayList();
			for (int i=0; i<parsedList.Count; i++)
			{
				SingleTerm term = (SingleTerm)parsedList[i];

				if (term.Wnsn == 0)
					ambiguousTerms.Add(term);
				else
					nonAmbiguousTerms.Add(term);
			}

			// We send the distance zero terms first
			ExtractTermsWithDistanceZero(ambiguousTerms, nonAmbiguousTerms);
			// Runs after the synonym pass so that terms resolved by synonyms also seed the
			// hypernym and hyponym search.
			ExtractTermsWithDistanceOne(ambiguousTerms, nonAmbiguousTerms);

			// Resolved terms come first, then unresolved ones, so the input order is not kept.
			ArrayList retVal = new ArrayList();
			retVal.AddRange(nonAmbiguousTerms);
			retVal.AddRange(ambiguousTerms);

			return retVal;
		}

		//Extract Terms with distance zero - Using synonyms
		public void ExtractTermsWithDistanceZero(ArrayList toCheckList, ArrayList disambList)
		{
			// Process the disambList
			for (int i = 0; i < disambList.Count; i++)
			{
				// Extract the terms from the ArrayList
				SingleTerm term = (SingleTerm)disambList[i];
				// disambList.Count is read again on each pass and matched terms are appended, so a
				// term resolved here becomes a seed later in the same loop.
				int senseNumber = term.Wnsn;
				if(senseNumber > 0)// WMsense is populated - sense number has been determined
				{
					string termValue = term.TermValue;
					string posTag = term.Pos; // Find the PoS d this term to decide on the WordNet POS
					string posToSend = "";
					if(posTag.Equals("NN")|| posTag.Equals("NNS"))
						posToSend = "noun";
					else if (posTag.Equals("NNP") || posTag.Equals("NNPS"))
						posToSend = "noun";
					else if (posTag.Equals("VB") || posTag.Equals("VBD"))
						posToSend = "verb";
					else if (posTag.Equals("VBG") || posTag.Equals("VBN"))
						posToSend = "verb";
					else if (posTag.Equals("VBP") || posTag.Equals("VBZ"))
						posToSend = "verb";
					else if (posTag.Equals("JJ") || posTag.Equals("JJR"))
						posToSend = "adj";
					else if (posTag.Equals("JJS"))
						posToSend = "adj";
					else if (posTag.Equals("RB") || posTag.Equals("RBR"))
						posToSend = "adv";
					else if (posTag.Equals("RBS"))
						posToSend = "adv";					

					// Maps each synonym word in the synset for this term's sense to that word's
					// own sense number.
					Hashtable synTable = extractSyn.RetrieveSynonymsWithSenseForSynSet(termValue, posToSend, senseNumber);

					// Loop through the toCheckList
					for (int j = 0; j < toCheckList.Count; j++)
					{
						SingleTerm sToCheck = (SingleTerm)toCheckList[j];
						if(synTable.ContainsKey(sToCheck.TermValue))
						{
							// If "car" has sense 1 and its table holds "auto" with value 1, the
							// unresolved "auto" term gets Wnsn 1 and moves to disambList.
							sToCheck.Wnsn = Convert.ToInt16(synTable[sToCheck.TermValue]);
							disambList.Add(sToCheck);
							toCheckList.RemoveAt(j);
							// Steps back so the element shifted into index j by RemoveAt is not
							// skipped.
							j--;
						}
					}
				}
				// Put them back
				ambiguousTerms = toCheckList;
				// When called from ExtractTermsWithDistances, these are the same list objects the
				// fields already hold.
				nonAmbiguousTerms = disambList;
			}
		}

		/// <summary>
		/// Same seed-and-append scheme as the synonym pass, with each unresolved term matched
		/// against the hypernym and hyponym tables of every resolved term.
		/// </summary>
		public void ExtractTermsWithDistanceOne(ArrayList toCheckList, ArrayList disambList)
		{
			// Process the disambList
			for (int i = 0; i < disambList.Count; i++)
			{
				// Extract the terms from the ArrayList
				SingleTerm		term			= (SingleTerm)disambList[i];
				int				senseNumber		= term.Wnsn;
				if(senseNumber > 0)// WMsense is populated - sense number has been determined
				{
					string	termValue	= term.TermValue;
					string	posTag		= term.Pos; // Find the PoS d this term to decide on the WordNet POS
					string	posToSend	= "";
					if(posTag.Equals("NN")|| posTag.Equals("NNS"))
						posToSend = "noun";
					else if (posTag.Equals("NNP") || posTag.Equals("NNPS"))
						posToSend = "noun";
					else if (posTag.Equals("VB") || posTag.Equals("VBD"))
						posToSend = "verb";
					else if (posTag.Equals("VBG") || posTag.Equals("VBN"))
						posToSend = "verb";
					else if (posTag.Equals("VBP") || posTag.Equals("VBZ"))
						posToSend = "verb";
					// Adjective and adverb tags are not mapped here, so those seeds get null
					// tables and match nothing.
					Hashtable htHypernym	= new Hashtable();
					if(posToSend != "")
						htHypernym = extractHyper.RetrieveHypernymsWithSenseForSynSet(termValue, posToSend, senseNumber);
					else 
						htHypernym = null;

					// Debug trace of the lookups; every value is HTML-encoded before being
					// written.
					context.Response.Write("------ Term ----- " + HttpUtility.HtmlEncode(termValue) + "<br>");
					context.Response.Write("------ Hypernyms ----- <br>");

					if(htHypernym != null)
					{
						foreach (object key in htHypernym.Keys)
						{
							context.Response.Write("key: " + HttpUtility.HtmlEncode(key.ToString()) + " value: " + HttpUtility.HtmlEncode(htHypernym[key].ToString()) + "<br>");
						}
					}
					
					Hashtable htHyponym = new Hashtable();
					if(posToSend != "")
						htHyponym = extractHypo.RetrieveHyponymsWithSenseForSynSet(termValue, posToSend, senseNumber);
					else
						htHyponym = null;

					context.Response.Write("------ Hyponyms ----- <br>");
					if(htHyponym != null)
					{
						foreach (object key in htHyponym.Keys)
						{
							context.Response.Write("key: " + HttpUtility.HtmlEncode(key.ToString()) + " value: " + HttpUtility.HtmlEncode(htHyponym[key].ToString()) + "<br>");
						}
					}
					
					// Loop through the ToCheck Array
					if((htHypernym != null) || (htHyponym != null))
					{
						for (int j = 0; j < toCheckList.Count; j++)
						{
							// Ensures a term removed on a hypernym match is not tested against the
							// hyponyms at the same, now shifted, index.
							bool foundAlready = false;

							SingleTerm sToCheck = (SingleTerm)toCheckList[j];
							if(htHypernym != null)
							{
								if(htHypernym.ContainsKey(sToCheck.TermValue))
								{
									// A hypernym match takes precedence; the hyponym table is
									// consulted only when no hypernym matched.
									sToCheck.Wnsn = Convert.ToInt16(htHypernym[sToCheck.TermValue]);
									disambList.Add(sToCheck);
									toCheckList.RemoveAt(j);
									j--;
									foundAlready = true;
								}
							}

							if(htHyponym != null && foundAlready == false)
							{
								if(htHyponym.ContainsKey(sToCheck.TermValue))
								{
									sToCheck.Wnsn = Convert.ToInt16(htHyponym[sToCheck.TermValue]);
									disambList.Add(sToCheck);
									toCheckList.RemoveAt(j);
									j--;
								}
							}
						}
					}
				}
			}
			// Put them back
			ambiguousTerms = toCheckList;
			nonAmbiguousTerms = disambList;
		}

		//Using Informance threshold
		public ArrayList ExtractTermsOverFreqBasedThreshold(ArrayList toCheckList)
		{
			// Handles the remaining Wnsn 0 terms one at a time from SemCor sense counts, giving
			// sense 1 only when the threshold accepts it.
			SortedList sortedList = new SortedList();

			// Loop through the ToCheck Array
			for (int j = 0; j < toCheckList.Count; j++)
			{
				sortedList.Clear();

				SingleTerm sToCheck = (SingleTerm)toCheckList[j];
				
				if(sToCheck.Wnsn == 0)
				{
					string posTag = sToCheck.Pos; // Find the PoS d this term to decide on the WordNet POS
					string posToSend = "";
					if(posTag.Equals("NN")|| posTag.Equals("NNS"))
						posToSend = "noun";
					else if (posTag.Equals("NNP") || posTag.Equals("NNPS"))
						posToSend = "noun";
					else if (posTag.Equals("VB") || posTag.Equals("VBD"))
						posToSend = "verb";
					else if (posTag.Equals("VBG") || posTag.Equals("VBN"))
						posToSend = "verb";
					else if (posTag.Equals("VBP") || posTag.Equals("VBZ"))
						posToSend = "verb";
					else if (posTag.Equals("JJ") || posTag.Equals("JJR"))
						posToSend = "adj";
					else if (posTag.Equals("JJS"))
						posToSend = "adj";
					else if (posTag.Equals("RB") || posTag.Equals("RBR"))
						posToSend = "adv";
					else if (posTag.Equals("RBS"))
						posToSend = "adv";	

					// Retrieve the values - term and its Senses
					sortedList = wnProc.RetrieveSemCorTag(sToCheck.TermValue,posToSend);

					context.Response.Write("term: " + HttpUtility.HtmlEncode(sToCheck.TermValue) + "<br>");
					
					// When this is false, Wnsn stays 0.
					bool acceptFirstSense = CalculateFreqBasedThreshold(sToCheck.TermValue, sortedList);
					
					if(acceptFirstSense == true)
						sToCheck.Wnsn = 1;

					context.Response.Write("acceptFirstSense: " + acceptFirstSense.ToString() + "<br>");

					foreach (string key in sortedList.Keys)
					{
						context.Response.Write("sense no: " + HttpUtility.HtmlEncode(key.ToString()) + " semCor: " + HttpUtility.HtmlEncode(sortedList[key].ToString()) + "<br>");
					}
				}
			}
			// Same list, with accepted terms changed in place.
			return toCheckList;
		}

		// Check to see if the term is qualified for the Frequency threshold
		public bool CalculateFreqBasedThreshold(string term, SortedList toCheckList)
		{
			// Accepts sense 1 when a term has exactly one sense, or when sense 1 holds a large
			// share of the counts. An empty list returns false.
			bool acceptFirstSense = false;

			context.Response.Write("toCheckList.Count: " + toCheckList.Count.ToString() + "<br>");

			//Monosemous
			if(toCheckList.Count == 1)
			{
				context.Response.Write("toCheckList.Count == 1<br>");
				acceptFirstSense = true;
			}
			// Check for more than one sense
			else if(toCheckList.Count > 1)
			{
				int totalSenses = toCheckList.Count;

				int freqSense1 = 0;
				int allSenseSum = 0;

				foreach (string key in toCheckList.Keys)
				{
					// term + 1 is string concatenation, so for "bank" the key compared is "bank1";
					// keys are the term followed by the sense number.
					if(key == term+1)
						freqSense1 = Convert.ToInt16(toCheckList[key]);

					allSenseSum = allSenseSum + Convert.ToInt16(toCheckList[key]);
				}

				// With no counts at all, there is no frequency evidence, so sense 1 is not
				// accepted.
				if(allSenseSum == 0)
					return acceptFirstSense;

				// Now, information threshold = allSenseSum * Math.Log( )
				double infoScore = allSenseSum * Math.Log10(totalSenses);

				// With 2 senses counted 90 and 10, the sum is 100, log10(2) is about 0.301,
				// infoScore is about 30.1, and 30.1 / 90 is about 0.33, which is accepted. With 4
				// senses counted 30, 20, 20 and 20, the score is 90 × 0.602 / 30 ≈ 1.81, which is
				// rejected.
				double finalFreqScore = infoScore / freqSense1;
				context.Response.Write("finalFreqScore: " + finalFreqScore.ToString() + "<br>");

				// When freqSense1 is 0, the double division yields infinity and the freqSense1 >
				// 20 test rejects the term anyway.
				if(finalFreqScore < 0.86 && freqSense1 > 20)
					acceptFirstSense = true;
			}

			return acceptFirstSense;
		}
	}
}

using System;
using System.Collections;
using System.Web;
using NLP;
using WordNet;
using ClassComponents;

namespace QueryExpansion
{
	/// <summary>
	/// Adds WordNet synonyms, hypernyms and adjective gloss words for query terms. Every added term
	/// takes the next id from termIDCounter, so one instance should serve one id sequence.
	/// </summary>
	public class ExpandTerms
	{
		/// <summary>
		/// The next id to hand out. Callers set it with AssignTermIDCounter before expanding and
		/// read it back with GetTermIDCounter afterwards, so that ids stay unique across the run.
		/// </summary>
		public int termIDCounter;

		HttpContext context = HttpContext.Current;

		StringProc strProc = new StringProc();

		ExtractSynonym extractSynm = new ExtractSynonym();

		ExtractHypernym extractHypnm = new ExtractHypernym();

		ExtractGloss extractGloss = new ExtractGloss();



		public ExpandTerms()
		{

		}

		// Assigns the termID inside this class with the termID in run-time
		public void AssignTermIDCounter(int termIDCounter)
		{
			this.termIDCounter = termIDCounter;

		}//END OF METHOD


		// Retrieves termID counter and send it to run-time
		public int GetTermIDCounter()
		{
			return termIDCounter;

		}//END OF METHOD



		// Expands a single term with the synonyms it has
		public ArrayList ExpandTermWithSynonyms(SingleTerm stOriginal) 
		{
			ArrayList termsExpanded = new ArrayList();

			// A sense number of zero or less means there is no WordNet sense to look up, so an
			// empty list is returned.
			if (stOriginal.Wnsn > 0)
			{
				// The WordNet part-of-speech denomination used in String
				string value = stOriginal.Pos;
				string posWN = "";

				if (value.Equals("NN") || value.Equals("NNS") || value.Equals("NNP") || value.Equals("NNPS"))
					posWN = "noun";
				else if (value.Equals("VB") || value.Equals("VBD") || value.Equals("VBG") || value.Equals("VBN") || value.Equals("VBP") || value.Equals("VBZ"))
					posWN = "verb";
				else if (value.Equals("JJ") || value.Equals("JJR") || value.Equals("JJS"))
					posWN = "adj";
				else if (value.Equals("RB") || value.Equals("RBR") || value.Equals("RBS"))
					posWN = "adv";

				
				// Adjectives and adverbs get no synonym expansion. Adjectives are expanded through
				// their gloss instead.
				if (posWN != "adv" && posWN != "adj")
				{
					ArrayList synms = extractSynm.RetrieveSynonymsForSynSet(stOriginal.TermValue, posWN, stOriginal.Wnsn);

					if (synms != null && synms.Count > 0)
					{
						for (int i = 0; i < synms.Count; i++)
						{
							SingleTerm st = new SingleTerm();
							// Post-increment, so the first new term gets the current counter
							// value. For example, with the counter at 10 and three synonyms, the
							// ids are 10, 11 and 12, and the counter ends at 13.
							st.TermID = termIDCounter++;
							string strParsed = strProc.ReplaceUnderlineFromString(synms[i].ToString());
							st.TermValue = strParsed;
							st.ExpType = "synonym";
							st.ExpWeight = 1.3;             // weight since we deem it as a direct relation
							st.Pos = stOriginal.Pos;
							st.RefTerm = stOriginal.TermID;
							st.RefTermValue = stOriginal.TermValue;
							termsExpanded.Add(st);					
						}// END OF FOR EACH ITERATION

					}// END OF if (synms != null && synms.Count > 0)

				}// END OF if (posWN != "adv" && posWN != "adj")

			}// END OF if (stOriginal.Wnsn > 0)


			return termsExpanded;

		}// END OF METHOD



		// Expands a list of terms with their synonyms
		public ArrayList ExpandTermListWithSynonyms(ArrayList termsToExpand)
		{
			ArrayList termsExpanded = new ArrayList();

			for (int i = 0; i < termsToExpand.Count; i++)
			{
				SingleTerm st = (SingleTerm)termsToExpand[i];
				ArrayList newList = ExpandTermWithSynonyms(st);
				
				if (newList != null)
					termsExpanded.AddRange(newList);

			}// END OF FOR EACH ITERATION


			return termsExpanded;

		}// END OF METHOD



		// ----------------------------------------------------------------
		// ----------------------------------------------------------------




		// Expands a single term with hypernyms
		public ArrayList ExpandTermWithHypernyms(SingleTerm stOriginal)
		{
			ArrayList termsExpanded = new ArrayList();

			// Only nouns and verbs are looked up for hypernyms. Other tags, or a sense number of
			// zero, give an empty list.
			if (stOriginal.Wnsn > 0)
			{
				// The WordNet part-of-speech denomination used in String
				string value = stOriginal.Pos;
				string posWN = "";

				if (value.Equals("NN") || value.Equals("NNS") || value.Equals("NNP") || value.Equals("NNPS"))
					posWN = "noun";
				else if (value.Equals("VB") || value.Equals("VBD") || value.Equals("VBG") || value.Equals("VBN") || value.Equals("VBP") || value.Equals("VBZ"))
					posWN = "verb";

				if (posWN != "")
				{
					// Hold the hypernyms found in string
					ArrayList hypnms = extractHypnm.RetrieveHypernymsForSynSet(stOriginal.TermValue, posWN, stOriginal.Wnsn);

					// A failed lookup yields null rather than an empty list.
					// ExpandTermListWithHypernyms skips null results.
					if (hypnms != null)
					{
						for (int i = 0; i < hypnms.Count; i++)
						{
							SingleTerm st = new SingleTerm();
							st.TermID = termIDCounter++;
							string strParsed = strProc.ReplaceUnderlineFromString(hypnms[i].ToString());
							st.TermValue = strParsed;
							st.ExpType = "hypernym";
							st.ExpWeight = 1.3;          // weight set based on if it is a direct relationship or not
							st.Pos = stOriginal.Pos;
							st.RefTerm = stOriginal.TermID;
							st.RefTermValue = stOriginal.TermValue;
							termsExpanded.Add(st);					
						}// END OF FOR EACH ITERATION

					}
					else
						termsExpanded = null;

				}// END OF if (posWN != "")

			}// END OF if (stOriginal.Wnsn > 0)


			return termsExpanded;

		}// END OF METHOD



		// Expands a list of terms with hypernyms
		public ArrayList ExpandTermListWithHypernyms(ArrayList termsToExpand)
		{
			ArrayList termsExpanded = new ArrayList();
			ArrayList partTermsExpanded = new ArrayList();

			for (int i = 0; i < termsToExpand.Count; i++)
			{
				SingleTerm st = (SingleTerm)termsToExpand[i];

				string value = st.Pos;
				string posWN = "";
				if (value.Equals("NN") || value.Equals("NNS") || value.Equals("NNP") || value.Equals("NNPS"))
					posWN = "noun";
				else if (value.Equals("VB") || value.Equals("VBD") || value.Equals("VBG") || value.Equals("VBN") || value.Equals("VBP") || value.Equals("VBZ"))
					posWN = "verb";

				// The part-of-speech check is repeated here so that terms which are neither nouns
				// nor verbs are skipped before the call.
				if (posWN != "")
					partTermsExpanded = ExpandTermWithHypernyms(st);
				else
					partTermsExpanded = null;

				if (partTermsExpanded != null)
					termsExpanded.AddRange(partTermsExpanded);

			}// END OF FOR EACH ITERATION

			return termsExpanded;

		}// END OF METHOD




		// ----------------------------------------------------------------
		// ----------------------------------------------------------------



		// ExpandTermWithGloss
		public ArrayList ExpandTermWithGloss(SingleTerm stOriginal)
		{
			ArrayList termsExpanded = new ArrayList();

			if (stOriginal.Wnsn > 0)
			{
				// The WordNet part-of-speech denomination used in String
				string value = stOriginal.Pos;
				string posWN = "";

				if (value.Equals("NN") || value.Equals("NNS") || value.Equals("NNP") || value.Equals("NNPS"))
					posWN = "noun";
				else if (value.Equals("VB") || value.Equals("VBD") || value.Equals("VBG") || value.Equals("VBN") || value.Equals("VBP") || value.Equals("VBZ"))
					posWN = "verb";
				else if (value.Equals("JJ") || value.Equals("JJR") || value.Equals("JJS"))
					posWN = "adj";
				else if (value.Equals("RB") || value.Equals("RBR") || value.Equals("RBS"))
					posWN = "adv";


				// Only adjectives are expanded with their gloss.
				if (posWN == "adj")
				{

					// Holds the result from WordNet
					string glossFound = extractGloss.RetrieveGlossForOneSynSet(stOriginal.TermValue, posWN, stOriginal.Wnsn);

					ArrayList glossFoundTerms = ExtractGlossTerms(glossFound);


					for (int i = 0; i < glossFoundTerms.Count; i++)
					{

						SingleTerm st = (SingleTerm)glossFoundTerms[i];
						AdditionalTerm addTerm = new AdditionalTerm();
						addTerm.TermID = termIDCounter++;
						// Underscores are removed outright here, while synonyms and hypernyms pass
						// through ReplaceUnderlineFromString.
						string newTerm = st.TermValue.Replace("_", string.Empty);
						addTerm.TermValue = newTerm;

						// A sense number of 0 means gloss terms are never expanded again by these
						// methods, because each of them requires a sense number greater than 0.
						addTerm.Wnsn = 0;
						addTerm.ExpType = "gloss";
						// Gloss words weigh 1, below the 1.3 given to synonyms and hypernyms.
						addTerm.ExpWeight = 1;
						addTerm.Pos = st.Pos;
						addTerm.RefTerm = stOriginal.TermID;
						addTerm.RefTermValue = stOriginal.TermValue;
						termsExpanded.Add(addTerm);									

					}// END OF INNER FOR EACH ITERATION

				}// END OF if (pos == "adj")

			}// END OF if (stOriginal.Wnsn > 0)

			return termsExpanded;

		}// END OF METHOD




		// Expands a list of terms with Gloss
		public ArrayList ExpandTermListWithGloss(ArrayList termsToExpand)
		{
			ArrayList termsExpanded = new ArrayList();

			for (int i = 0; i < termsToExpand.Count; i++)
			{
				SingleTerm st = (SingleTerm)termsToExpand[i];
				ArrayList glossTerms = ExpandTermWithGloss(st);
				// ExpandTermWithGloss always returns a list, so no null check is needed here.
				termsExpanded.AddRange(glossTerms);				

			}// END OF FOR EACH ITERATION


			return termsExpanded;

		}// END OF METHOD



		// Extracts the terms from the Gloss
		public ArrayList ExtractGlossTerms(string parsedGloss)
		{
			ArrayList expandedGlossTerms = new ArrayList();
			ArrayList cleanTerms = new ArrayList();

			char[] delimiter = new char[]{'"'};
			// The definition comes before any quoted text, so only the first piece of the split is
			// used below. Example: 'large in size "a big house"' splits into 'large in size ', 'a
			// big house' and ''.
			cleanTerms.AddRange(parsedGloss.Split(delimiter));


			StringProc strProc = new StringProc();

			// N-GRAMS
			// since they come in the form of 'phrase 1 "phrase 2 "
			// we want the first array
			// Get the successive words first
			ArrayList nGramTerms = strProc.CheckMultipleSuccessiveWordsFromString(cleanTerms[0].ToString());

			// Remove the extra "" that apears at the end
			nGramTerms.RemoveAt(nGramTerms.Count - 1);
			// Drops the last two entries from the n-gram list. The list must hold at least two
			// entries, or RemoveAt throws.
			nGramTerms.RemoveAt(nGramTerms.Count - 1);

			
			// ELIMINATE STOP WORDS
			string location = "additional";
			StopListProc stopList = new StopListProc();
			// Stop words are removed before tagging, so the tagger sees only the remaining words.
			nGramTerms = stopList.EliminateStopWords(nGramTerms, location);


			
			// GET THE PART-OF-SPEECH
			PosTagger pt = new PosTagger();
			ArrayList tempTTermsWithPos = pt.RetrieveTaggedText(nGramTerms);  // passes the terms as list


			// GET THE STEM OF THE TERMS
			WNProc wn = new WNProc();
			// Stems are taken with "noun" as the base form for every term, whatever its tag.
			ArrayList taggedTermsWithStem = wn.CheckAndGetStemsForAll(tempTTermsWithPos, "noun");


			// ELIMINATE DUPLICATES
			ArrayList duplessTaggedTips = strProc.EliminateDuplicates(taggedTermsWithStem, false);


			expandedGlossTerms.AddRange(duplessTaggedTips);


			return expandedGlossTerms;

		}// END OF METHOD

	}// END OF CLASS

}// END OF NAMESPACE

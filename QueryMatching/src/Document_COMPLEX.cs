/*
 * Turns a text into counts of terms. It looks terms up in a glossary scoped by domain, system and
 * use-case IDs read from the web cache, groups successive words, removes stop words, tags parts of
 * speech, stems each part of speech, and removes duplicates within each list. The surviving terms
 * are counted in words, keyed by TermValue, with the counts held as doubles.
 */
using System;
using System.Collections;
using System.Web;
namespace QueryMatching
{
	/// <summary>
	/// Document_COMPLEX: A more complete version of Document class. This one has support
	/// for relatives and metadata.
	/// </summary>
	public class Document_COMPLEX
	{
		public string content;
		/// <summary>
		/// Counts distinct keys, not total occurrences.
		/// </summary>
		public int DocWordCount { get { return words.Count; } }
		public string dockey;
		/// <summary>
		/// Captured when the object is created. The ID helpers read its Cache, so AddWords needs a
		/// current HTTP request.
		/// </summary>
		public HttpContext context =  System.Web.HttpContext.Current;
		//This one is for counting the number of times a word occurs in a document
		public Hashtable words = new Hashtable();
		public Hashtable relatives = new Hashtable();
		public Hashtable metadata = new Hashtable();

		// constructor
		public Document_COMPLEX(string dockey, string documentstring)
		{
			this.dockey = dockey;
			// Runs before content is set. Field initializers have already assigned context and
			// words.
			AddWords(documentstring);
			this.content = documentstring;
		}
		private int GetCurrentDomainID()
		{
			DBSelect ds = new DBSelect();
			string DN = "";
			// A missing cache entry passes an empty name to GetDomainID.
			if (context.Cache["DomainName"]!= null) DN = context.Cache["DomainName"].ToString();
			int ID = ds.GetDomainID(DN);
			return ID;
		}
		private int GetCurrentSystemID()
		{
			DBSelect ds = new DBSelect();
			string SN = "";
			if (context.Cache["SystemName"]!= null) SN = context.Cache["SystemName"].ToString();
			int ID = ds.GetSystemID(SN);

			return ID;
		}
		private int GetCurrentUseCaseID()
		{
			int CUC = 0;
			// Defaults to 0 when no use case is cached. A non-numeric cached value throws
			// FormatException.
			if (context.Cache["SelectedUCID"]!=null) CUC = Convert.ToInt32(context.Cache["SelectedUCID"]);
			return CUC;
		}
		public void AddWords(string documentstring)
		{
			int CD_ID = GetCurrentDomainID();
			int CS_ID = GetCurrentSystemID();
			int CU_ID = GetCurrentUseCaseID();
			NLP.StringProc sp = new NLP.StringProc();
			ArrayList tokenized = sp.CheckTermsInLocalGlossary(documentstring,CD_ID,CS_ID,CU_ID);
			ArrayList multipleWords = sp.CheckMultipleSuccessiveWords(tokenized);
			// The last two elements are removed, so a list with fewer than two elements throws
			// ArgumentOutOfRangeException.
			multipleWords.RemoveAt(multipleWords.Count-1);
			multipleWords.RemoveAt(multipleWords.Count-1);
			NLP.StopListProc sl = new NLP.StopListProc();
			
			//Eliminate stop words
			string wordType = "single";
			ArrayList others = sl.stopWords;
			ArrayList filtered = sl.EliminateStopWords(multipleWords,wordType);
			
			//Part-of-speech tagging
			NLP.PosTagger pt = new NLP.PosTagger();
			ArrayList ptWords = pt.RetrieveTaggedText(filtered);
			ArrayList glossaryTermList = pt.glossaryList;
			//Get nouns, verbs, adjectives, adverbs

			NLP.PosExtraction pe = new NLP.PosExtraction();
			pe.GetAllPoS(ptWords);
			ArrayList nouns = pe.nounList;
			ArrayList verbs = pe.verbList;
			ArrayList adjectives = pe.adjList;
			ArrayList adverbs = pe.advList;
			
			//Stemming
			WordNet.WNProc wp = new WordNet.WNProc();
			ArrayList stemmedNouns = wp.CheckAndGetStemsForAll(nouns,"noun");
			ArrayList stemmedVerbs = wp.CheckAndGetStemsForAll(verbs,"verb");
			ArrayList stemmedAdjectives = wp.CheckAndGetStemsForAll(adjectives,"adj");
			ArrayList stemmedAdverbs = wp.CheckAndGetStemsForAll(adverbs,"adv");

			
			//Eliminate duplicates
			ArrayList EL_nouns = sp.EliminateDuplicates(stemmedNouns,false);
			ArrayList EL_verbs = sp.EliminateDuplicates(stemmedVerbs,false);
			ArrayList EL_adjs = sp.EliminateDuplicates(stemmedAdjectives,false);
			ArrayList EL_advs = sp.EliminateDuplicates(stemmedAdverbs,false);
			ArrayList EL_glossary = sp.EliminateDuplicates(glossaryTermList,false);
			ArrayList tagWords = new ArrayList();
			// Lists are appended in this order: glossary, nouns, verbs, adjectives, adverbs.
			// Duplicates are removed only within each list, so a term found as both noun and verb
			// is counted 2.
			if (EL_glossary.Count>0) tagWords.AddRange(EL_glossary);
			if (EL_nouns.Count>0) tagWords.AddRange(EL_nouns);
			if (EL_verbs.Count>0) tagWords.AddRange(EL_verbs);
			if (EL_adjs.Count>0) tagWords.AddRange(EL_adjs);
			if (EL_advs.Count>0) tagWords.AddRange(EL_advs);

			//Common behavior for all
			for (int i=0;i<tagWords.Count;i++)
			{
				// Every element must be a SingleTerm, or the cast throws InvalidCastException.
				ClassComponents.SingleTerm st = (ClassComponents.SingleTerm)tagWords[i];
				string key = st.TermValue;
				double count = 0;
				object o = words[key];
				if (o==null)
				{
					count = 1;
				} else
				{
					// Counts are stored boxed as double, so unboxing must use double.
					count = (double)o;
					count++;
				}
				words[key] = count;
			}
		}
	}
}

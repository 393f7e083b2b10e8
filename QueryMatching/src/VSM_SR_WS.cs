/*
 * Scores service descriptions held in a matched-services XML file against the terms of a system,
 * use-case or action component, then writes matched terms and rescaled overall scores back to XML.
 * A public Match method turns each filled component field into a term table, selects one text per
 * service from the XML and calls CalculateScore. CalculateScore weights words by how many services
 * contain them, then indexes the query together with one service at a time. ReIndex and
 * IndexDocument sum word similarities into each document's relatives and collect the query's
 * matched terms in matchTerms, which ReIndex writes out, while MostSimilarToInitial and
 * AddUpOverallScoreForQueryElements add the query's scores into overallScoreValuesInitial. The
 * tables are instance state shared by every CalculateScore call of a run, so scores from all
 * fields add up per service until NormalizeServiceScores drops totals under 0.8 and rescales the
 * rest.
 */
using System;
using System.Collections;
using System.Web;
using System.Xml;
using ClassComponents;

namespace QueryMatching
{
	/// <summary>
	/// Holds the scoring state for one matching run; results carry from one CalculateScore call to
	/// the next until the totals are normalized.
	/// </summary>
	public class VSM_SR_WS
	{
	
		/// <summary>
		/// Only the field named by the constructor's componentType is set and the others stay null,
		/// so each Match method needs an instance built for its own component.
		/// </summary>
		public ClassComponents.SystemTermListComp systemTLComp;
		public ClassComponents.UseCaseTermListComp useCaseTLComp;
		public System.Collections.ArrayList actionTLCompList;
		public ClassComponents.ServiceReqComp serviceReqComp;
		/// <summary>
		/// Maps service id to the description text for the attribute being scored; each Select call
		/// replaces it, and NormalizeServiceScores reads the last one assigned.
		/// </summary>
		public System.Collections.SortedList serviceDescriptions;

		protected int maxResults;
		/// <summary>
		/// currentActionID and currentReqID are set by the Match methods just before
		/// CalculateScore, so that ReIndex can tag the matched terms it writes with the action and
		/// requirement being scored.
		/// </summary>
		protected int currentActionID;
		protected int currentReqID;
		/// <summary>
		/// xmlUri is the matched-services file read by every Select method and rewritten by the
		/// writers; NormalizeServiceScores replaces it with the writer's value.
		/// </summary>
		public string xmlPath;
		public string xmlUri;
		/// <summary>
		/// Running term id counters are handed to each new WriteMatchedServices_WS and read back
		/// after it writes, so ids keep counting across services and attributes within one
		/// instance.
		/// </summary>
		protected int queryTermIDCounter;
		protected int matchTermIDCounter;

		/// <summary>
		/// Hashtable returns null for a missing key, so an unindexed word yields null rather than
		/// an exception; CalculateScore relies on the same "word-" prefix when it removes entries
		/// directly.
		/// </summary>
		public WordIndex LoadWord(string key)
		{
			return (WordIndex) words["word-" + key];
		}

		public void SaveWord(string key, object obj)
		{
			words["word-" + key] = obj;
		}

		/// <summary>
		/// Returns null when nothing was saved under the key; AddDocument uses that to decide
		/// whether to build a document, and MostSimilarToInitial uses it to decide whether to skip.
		/// </summary>
		public Document LoadDoc(string key)
		{
			return (Document) docs["doc-" + key];
		}

		public void SaveDoc(string key, object obj)
		{
			docs["doc-" + key] = obj;
		}

		public ICollection Documents()
		{
			return docs.Values;
		}

		/// <summary>
		/// Captured from the current request when the instance is created, so it is null when the
		/// instance is built outside a web request.
		/// </summary>
		public System.Web.HttpContext context = System.Web.HttpContext.Current;

		/// <summary>
		/// allWords maps a word to the weight from GlobalTermWeighting; allWordsTemp maps a word to
		/// the number of service documents containing it, as counted by AddDocument.
		/// </summary>
		public Hashtable allWords = new Hashtable();
		public Hashtable allWordsTemp = new Hashtable();

		/// <summary>
		/// Maps each word to its weighted value for the document IndexDocument is processing; it is
		/// cleared at the start of each call, so it only ever holds one document.
		/// </summary>
		public Hashtable weightedWords = new Hashtable();
		public Hashtable weightedWordsDone = new Hashtable();
		/// <summary>
		/// Taken from the query Document when that document is built from a term table;
		/// IndexDocument looks up each query word here to find the QueryTerm it came from.
		/// </summary>
		public Hashtable stemmedQueryTerms = new Hashtable();
		
		/// <summary>
		/// Maps a service document key to the summed similarity of its words that also occur in the
		/// query; it is passed through every IndexDocument call and cleared by ReIndex.
		/// </summary>
		public Hashtable relativesHelp = new Hashtable();

		/// <summary>
		/// words and docs belong to this instance; the scoring methods clear them as they go.
		/// </summary>
		public Hashtable words = new Hashtable();
		public Hashtable docs = new Hashtable();
		protected NLP.StringProc strProc = new NLP.StringProc();
		/// <summary>
		/// Maps an original query term to the ArrayList of SingleTerm matches found while the query
		/// is indexed; ReIndex writes it out and CalculateScore clears it after each service.
		/// </summary>
		public Hashtable matchTerms = new Hashtable();
		
		public ArrayList matchedCompoundTermList = new ArrayList();

		/// <summary>
		/// overallScoreValuesInitial sums each service's positive scores over every CalculateScore
		/// call in a run; scoreValuesInitial holds one call's scores and is cleared at the end of
		/// it; scoreValues is filled only by MostSimilarTo.
		/// </summary>
		public LookupCollection overallScoreValuesInitial = new LookupCollection();
		public LookupCollection scoreValuesInitial = new LookupCollection();
		public LookupCollection scoreValues = new LookupCollection();

		//---- Constructor
		public VSM_SR_WS(string xmlUri, string xmlPath, Object requestComponent, string componentType, int maxResults) 
		{
			// The component is cast according to componentType; a string matching none of the four
			// leaves every component field null, and an object of the wrong type throws
			// InvalidCastException.
			this.maxResults = maxResults;
			queryTermIDCounter = 0;
			matchTermIDCounter = 0;
			this.xmlPath = xmlPath;
			this.xmlUri = xmlUri;
			if (componentType.Equals("SystemComp"))
				systemTLComp = (ClassComponents.SystemTermListComp) requestComponent;
			else if (componentType.Equals("UseCaseComp"))
				useCaseTLComp = (ClassComponents.UseCaseTermListComp) requestComponent;
			else if	(componentType.Equals("ActionComp"))
				actionTLCompList = (ArrayList) requestComponent;
			else if (componentType.Equals("ServiceReqComp"))
				serviceReqComp = (ClassComponents.ServiceReqComp) requestComponent;
		}

		public void AddDocument(string dockey, string documentstring)
		{
			// A document is built and saved only the first time its key is seen; a later call with
			// the same key reuses the saved document and ignores the new text, but still re-posts
			// its words.
			Document document = LoadDoc(dockey);
			int count;
			object existing;
			if (document == null)
			{
				document = new Document(dockey, documentstring, null);
				//count the documents each word appears in, the query excluded
				if (dockey != "query")
				{
					// The keys of document.words are distinct, so each service adds at most one to
					// a word's count; e.g. "order" appearing in two of three services ends with a
					// count of 2.
					foreach (object s in document.words.Keys)
					{
						count = 0;
						existing = allWordsTemp[s];
						if (existing == null)
						{
							count = 1;
						}
						else
						{
							count = (int) existing;
							count++;
						}
						allWordsTemp[s] = count;
					}
				}
				SaveDoc(dockey, document);
			}

			WordIndex wordindex;
			// Updates the inverted index: each word's WordIndex maps a document key to that word's
			// weight in the document, replacing any earlier weight stored for the same key.
			foreach (string w in document.words.Keys)
			{
				wordindex = LoadWord(w);
				if (wordindex == null)
					wordindex = new WordIndex();
				wordindex.documents[dockey] = document.words[w];
				SaveWord(w, wordindex);
			}
		}

		public void AddDocument(string dockey, Hashtable queryTerms)
		{
			Document document = LoadDoc(dockey);
			if (document == null)
			{
				// Builds the query document from the term table with empty text; query words are
				// never counted in allWordsTemp, so they get no allWords weight of their own.
				document = new Document(dockey, "", queryTerms);
				SaveDoc(dockey, document);
				// Only set when the query document is new; a second call with the same key keeps
				// the stemmedQueryTerms taken earlier.
				stemmedQueryTerms = document.stemmedQueryTerms;
			}

			WordIndex wordindex;
			foreach (string w in document.words.Keys)
			{
				wordindex = LoadWord(w);
				if (wordindex == null)
					wordindex = new WordIndex();
				wordindex.documents[dockey] = document.words[w];
				SaveWord(w, wordindex);
			}
		}

		/// <summary>
		/// This string overload clears the words and docs tables after every service, so
		/// each service is compared with the query alone. It applies no global inverse document
		/// frequency weights.
		/// </summary>
		private void CalculateScore(SortedList serviceDescriptions, string queryTerms, string componentType, string attributeType)
		{	
			string s = "";
			if (!queryTerms.Equals(string.Empty))
				AddDocument("query",queryTerms);
			//overall matching
			for (int i = 0; i < serviceDescriptions.Count; i++)
			{
				if (!serviceDescriptions.GetByIndex(i).ToString().Equals(string.Empty))
					AddDocument(serviceDescriptions.GetKey(i).ToString(),serviceDescriptions.GetByIndex(i).ToString());
				s = (serviceDescriptions.GetKey(i).ToString()).Trim();
				
				// Service keys must parse as Int64; a non-numeric id makes Convert.ToInt64 throw
				// FormatException.
				ReIndex(Convert.ToInt64(s),componentType, attributeType);
				//Grab the documents and calculate the similarity values
				MostSimilarToInitial("query", Convert.ToInt64(s), componentType, attributeType);
				
				words.Clear();
				docs.Clear();
				// matchTerms is emptied per service because ReIndex writes the whole table;
				// without this, the next service would also write this service's matches.
				matchTerms.Clear();
			}
			// Folds this call's positive scores into the running totals before scoreValuesInitial
			// is emptied.
			AddUpOverallScoreForQueryElements();
			scoreValuesInitial.Clear();
		}

		/// <summary>
		/// Scores one query against every service in two passes. The first pass counts document
		/// frequencies over all services to set word weights. The second indexes the query with one
		/// service at a time and records the query's similarity to that service.
		/// </summary>
		private void CalculateScore(SortedList serviceDescriptions, Hashtable queryTerms, string componentType, string attributeType)
		{
			//literal weighting
			words.Clear();
			// Starts from an empty index so that the counts reflect only this call's services.
			docs.Clear();

			TermWeighting tw = new TermWeighting();
			
			string s = "";
			// In the first pass only AddDocument's effect on allWordsTemp matters; the index it
			// builds is thrown away below.
			for (int i = 0; i < serviceDescriptions.Count; i++)
			{
				if (!serviceDescriptions.GetByIndex(i).ToString().Equals(string.Empty))
					AddDocument(serviceDescriptions.GetKey(i).ToString(),serviceDescriptions.GetByIndex(i).ToString());
			}
			

			// With N services, a word found in k of them gets ProbInverseDocumentFrequency(N, k)
			// as its weight; e.g. N = 4 and a word found in one service passes k = 1.
			GlobalTermWeighting(serviceDescriptions.Count);
			// Counts are cleared once the weights exist, because the second pass counts every word
			// again through AddDocument.
			allWordsTemp.Clear();

			//overall matching
			words.Clear();
			// The second pass starts from an empty index so that the query meets each service on
			// its own.
			docs.Clear();

			// With no query terms nothing is added here; MostSimilarToInitial then returns at once
			// and no service gets a score in this call.
			if (queryTerms.Count > 0)
				AddDocument("query",queryTerms);

			//Service Values
			for (int i = 0; i < serviceDescriptions.Count; i++)
			{
				if (!serviceDescriptions.GetByIndex(i).ToString().Equals(string.Empty))
					AddDocument(serviceDescriptions.GetKey(i).ToString(),serviceDescriptions.GetByIndex(i).ToString());
				s = (serviceDescriptions.GetKey(i).ToString()).Trim();
				// docs now holds only the query and the current service, so ReIndex relates just
				// these two.
				ReIndex(Convert.ToInt64(s),componentType, attributeType);
				MostSimilarToInitial("query", Convert.ToInt64(s), componentType, attributeType);

				// Removes this service's words and document so that the next service is indexed
				// with the query alone; removing a word key drops that word's whole WordIndex,
				// including the query's posting for it.
				foreach(string w in LoadDoc(serviceDescriptions.GetKey(i).ToString()).words.Keys)
				{
					words.Remove("word-"+w);
				}
				docs.Remove("doc-"+serviceDescriptions.GetKey(i).ToString());
				
				matchTerms.Clear();
			}
			AddUpOverallScoreForQueryElements();
			scoreValuesInitial.Clear();
			// Clearing the weights keeps this service set's values from weighting the next call,
			// which may select different services.
			allWordsTemp.Clear();
			allWords.Clear();
			weightedWordsDone.Clear();
		}

		/// <summary>
		/// Converts each document count in allWordsTemp into a weight in allWords; the counts are
		/// boxed ints and are read back with Convert.ToInt32.
		/// </summary>
		private void GlobalTermWeighting(int noOfDocs)
		{
			TermWeighting tw = new TermWeighting();
			int k;
			double weight;
			foreach (string s in allWordsTemp.Keys) 
			{
				k = Convert.ToInt32(allWordsTemp[s]);
				weight = tw.ProbInverseDocumentFrequency(noOfDocs,k);
				allWords[s] = (double) weight;
			}
		}

		/// <summary>
		/// Adds each positive score in scoreValuesInitial to that service's running total. Zero
		/// scores, including the 0.0 entries MostSimilarToInitial records for services with no
		/// overlap, never create a total. E.g. scores of 0.75 and then 0.5 for the same service on
		/// two attributes give 1.25.
		/// </summary>
		private void AddUpOverallScoreForQueryElements()
		{
			double test1, test2;
			Object u;
			foreach(Object s in scoreValuesInitial.Keys)
			{
				test1 = 0;
				test2 = Convert.ToDouble(scoreValuesInitial[s]);
				u = overallScoreValuesInitial[s];
				if (test2 > 0)
				{
					if (u == null)
					{
						test1 = test2;
						overallScoreValuesInitial.Add(s, test1);
					}
					else
					{
						test1 = (double) u;
						test1 = test1 + test2;
						overallScoreValuesInitial.Remove(s);
						overallScoreValuesInitial.Add(s, test1);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the similarities for every document in docs, then writes the query's matched
		/// terms for the current service to XML under the component and attribute being scored.
		/// </summary>
		public void ReIndex(Int64 currentServiceId, string componentType, string attributeType)
		{		
			Object o;

			foreach (Object o2 in docs.Values)
			{
				o = o2;
				
				if (o is Document)
				{
					Document document = (Document) o;
					// Relatives are rebuilt from scratch so that scores from a previous service do
					// not add into this one; relativesHelp is cleared in the same loop.
					document.relatives.Clear();
					relativesHelp.Clear();
				}
			}
			foreach (Object o2 in docs.Values)
			{
				o = o2;
				
				if (o is Document)
				{
					Document document = (Document) o;
					// Each document starts with fresh restrict tables and passes its own relatives
					// table, so the whole recursion below it adds into that document's scores.
					IndexDocument(document, document.relatives, relativesHelp, new Hashtable(), new Hashtable(), 1.0, 1, currentServiceId, componentType, attributeType);
				}
			}

			XMLProc.WriteMatchedServices_WS writerMatchedServices = new XMLProc.WriteMatchedServices_WS(xmlUri, xmlPath);

			// Only the query's indexing fills matchTerms, so nothing is written when no query word
			// occurs in another document.
			if (matchTerms.Count > 0)
			{
				// No branch handles "ServiceReqComp", so nothing is written for it. Requirement
				// attributes pass currentReqID and all others pass 0.
				if (componentType.Equals("SystemComp"))
				{
					// The counters are handed in before writing and read back afterwards, so the
					// next writer continues the term ids.
					writerMatchedServices.AssignTermIDCounter(queryTermIDCounter, matchTermIDCounter);
					if (attributeType.Equals("FunctReq") || attributeType.Equals("NonFunctReq"))
						writerMatchedServices.WriteSystemCompToXml(matchTerms, attributeType, currentServiceId, currentReqID);
					else
						writerMatchedServices.WriteSystemCompToXml(matchTerms, attributeType, currentServiceId, 0);
					
					queryTermIDCounter = writerMatchedServices.GetQueryTermIDCounter();
					matchTermIDCounter = writerMatchedServices.GetMatchTermIDCounter();
				}
				else if (componentType.Equals("UseCaseComp"))
				{
					writerMatchedServices.AssignTermIDCounter(queryTermIDCounter, matchTermIDCounter);
					if (attributeType.Equals("FunctReq") || attributeType.Equals("NonFunctReq"))
						writerMatchedServices.WriteUseCaseCompToXml(matchTerms, attributeType, currentServiceId, currentReqID);
					else
						writerMatchedServices.WriteUseCaseCompToXml(matchTerms, attributeType, currentServiceId, 0);
					
					queryTermIDCounter = writerMatchedServices.GetQueryTermIDCounter();
					matchTermIDCounter = writerMatchedServices.GetMatchTermIDCounter();
				}
				else if (componentType.Equals("ActionComp"))
				{
					writerMatchedServices.AssignTermIDCounter(queryTermIDCounter, matchTermIDCounter);
					if (attributeType.Equals("FunctReq") || attributeType.Equals("NonFunctReq"))
						writerMatchedServices.WriteActionCompToXml(matchTerms, attributeType, currentServiceId, currentActionID, currentReqID);
					else
						writerMatchedServices.WriteActionCompToXml(matchTerms, attributeType, currentServiceId, currentActionID, 0);
					
					queryTermIDCounter = writerMatchedServices.GetQueryTermIDCounter();
					matchTermIDCounter = writerMatchedServices.GetMatchTermIDCounter();
				}
			}
		}

		//Old indexing function
		public void ReIndex()
		{		
			Object o;

			// Only empties each document's relatives; relativesHelp and matchTerms are left as
			// they are, and no new scores are computed.
			foreach (Object o2 in docs.Values)
			{
				o = o2;
				
				if (o is Document)
				{
					Document document = (Document) o;
					document.relatives.Clear();
				}
			}
			foreach (Object o2 in docs.Values)
			{
				o = o2;
				
				if (o is Document)
				{
					Document document = (Document) o;
					
				}
			}
		}

		/// <summary>
		/// For every other document that shares a word with parent, adds that word's weight
		/// relative to parent's heaviest word into relatives, then recurses into those documents up
		/// to depth 9. The same relatives, relativesHelp and restrict tables are passed down, so
		/// every level adds into the starting document's relatives. The return value is always 0.
		/// </summary>
		private double IndexDocument(Document parent, Hashtable relatives, Hashtable relativesHelp, 
			Hashtable restrictwords, Hashtable restrictdocs, double relativeScore, int depth, 
			Int64 currentServiceId, string componentType, string attributeType)
		{
			double adjmax = 0.0;

			// Clearing here lets a recursive call replace the caller's weights; this is harmless
			// because the caller's word loops have finished before it recurses.
			weightedWords.Clear();

			//Loop through the words in the document
			foreach (object o in parent.words.Keys) 
			{
				string s = (string)o;

				object i = parent.words[s];
				double w = (double)i;
				// Words without an allWords entry, such as query words, which are never counted,
				// keep their raw weight from the document. E.g. a raw weight of 2.0 with an
				// allWords value of 0.5 gives 1.0, while an allWords value of 0 gives 0.1 instead
				// of a product.
				if (allWords[s] != null)
				{
					//implement classical tf idf weighting schema
					if (Convert.ToDouble(allWords[s]) != 0)
						w = w * (double)allWords[s];
					else
						w = 0.1;
				}

				// Negative products are floored at 0.1, so every word keeps a small positive
				// share.
				if (w < 0)
					w = 0.1;

				// adjmax ends as the largest weighted value and becomes the divisor for similarity
				// below.
				if (w > adjmax)
					adjmax = w;

				weightedWords[s] = w;
			}	
			
			//Loop through the words in the document
			foreach (object o in parent.words.Keys) 
			{
				string s = (string)o;

				//Check if the word should be restricted
				if (restrictwords[s] != null)
					continue;

				restrictwords[s] = s;	


				//Get the wordindex for this word
				WordIndex wordindex = (WordIndex)LoadWord(s);
				// Words without postings are skipped; after CalculateScore removes a service's
				// words, a query word can be missing from the index.
				if (wordindex == null || wordindex.documents.Count == 0)
					continue;

				double weight_ = (double)weightedWords[s];
				// E.g. weights of 4.0 and 1.0 with an adjmax of 4.0 give similarities of 1.0 and
				// 0.25; the heaviest word always scores 1.0.
				double similarity = weight_ / adjmax;

				//Loop through documents that this words appears in
				foreach (object o2 in wordindex.documents.Keys) 
				{
					string dockey = (string)o2;

					//Don't come back 
					if (dockey.Equals(parent.dockey))
						continue;
					
					Object temp = relatives[dockey];
					// Each shared word adds its similarity to the other document's running sum;
					// e.g. a service sharing words of similarity 1.0 and 0.25 with the query ends
					// at 1.25.
					relatives[dockey] = similarity+ (temp != null ? (double)temp : 0);


					// When the other document is the query, the same similarity is also credited
					// to parent in relativesHelp.
					if (dockey.Equals("query"))
					{
						Object temp2 = relativesHelp[parent.dockey];
						relativesHelp[parent.dockey] = similarity+ (temp2 != null ? (double)temp2 : 0);
					}

					//Generating the UIT
					if (parent.dockey.Equals("query"))
					{
						// Records a match for each query word found in another document. The word
						// must be a key of stemmedQueryTerms; otherwise qt is null and reading its
						// fields throws.
						ClassComponents.SingleTerm s2 = new ClassComponents.SingleTerm();
						ClassComponents.QueryTerm qt = (ClassComponents.QueryTerm) stemmedQueryTerms[s];

						ArrayList termList;
						// Expanded terms are grouped under RefTermValue and keep their own
						// ExpType, while unexpanded terms are grouped under their own value and
						// marked "original". MatchValue is the similarity rounded to four places,
						// so 0.333333 gives 0.3333.
						if ((qt.RefTermValue != null)) 
						{ //This code detects all the expansions of the initial term
							if (matchTerms.ContainsKey(qt.RefTermValue))
							{
								termList = (ArrayList) matchTerms[qt.RefTermValue];
								s2.TermValue = qt.TermValue; //stemmed version of original
								s2.MatchValue = Math.Round(similarity,4);
								s2.RefTermValue = qt.RefTermValue; //original term it got expanded from
								s2.ExpType = qt.ExpType;
								termList.Add(s2);
								// The remove and add store the same list back under the key;
								// termList.Add has already changed that list in place.
								matchTerms.Remove(qt.RefTermValue);
								matchTerms.Add(qt.RefTermValue, termList);//updates the matchTerms' values with the returned expanded term
							}
							else 
							{
								s2.TermValue = qt.TermValue; //stemmed version of original
								s2.MatchValue = Math.Round(similarity,4);
								s2.RefTermValue = qt.RefTermValue; //original term it got expanded from
								s2.ExpType = qt.ExpType;
								termList = new ArrayList();
								termList.Add(s2);
								matchTerms.Add(qt.RefTermValue, termList);//refterm is the initial query string
							}	
						}
						else
						{
							if (matchTerms.ContainsKey(qt.TermValue))
							{
								termList = (ArrayList) matchTerms[qt.TermValue];
								s2.TermValue = qt.TermValue; //stemmed version of original
								s2.MatchValue = Math.Round(similarity,4);
								s2.RefTermValue = qt.TermValue; //original term it got expanded from
								s2.ExpType = "original";
								termList.Add(s2);
								matchTerms.Remove(qt.TermValue);
								matchTerms.Add(qt.TermValue, termList);//updates the matchTerms' values with the returned expanded term
							}
							else 
							{
								s2.TermValue = qt.TermValue; //stemmed version of original
								s2.MatchValue = Math.Round(similarity,4);
								s2.RefTermValue = qt.TermValue; //original term it got expanded from
								s2.ExpType = "original";
								termList = new ArrayList();
								termList.Add(s2);
								matchTerms.Add(qt.TermValue, termList);//refterm is the initial query string 
							}
						}
					}
				}
			}

			//If the maximum search depth has been reached, just return
			if (depth >= 9)
				return 0;

			//Do a copy because we cannot recurse within a enumeration
			ArrayList keys = new ArrayList(relatives.Keys);

			//Loop through documents related to this document
			foreach (object o in keys) 
			{
				// The keys were copied before this loop because the recursive calls add entries to
				// relatives. Depth starts at 1 from ReIndex, so at most nine levels run.
				string dockey = (string)o;

				//Check if the document should be restricted
				if (restrictdocs[dockey] != null)
					continue;

				// restrictdocs is shared, so each document is entered at most once per starting
				// document, which also stops cycles between documents that point at each other.
				restrictdocs[dockey] = dockey;
				
				//Load the document and recurse
				Document doc = LoadDoc(dockey);
				// Skips parent itself if it turns up among the relatives.
				if (doc == parent) 
					continue;

				//Recurse
				IndexDocument(doc, relatives, relativesHelp, restrictwords, restrictdocs, relativeScore / 2, depth + 1, currentServiceId, componentType, attributeType);
			}

			return 0;

		}

		/// <summary>
		/// Copies the scored relatives of the document under dockey (the query, in every call
		/// shown) into scoreValuesInitial, or records a zero for the current service when nothing
		/// relates to it. Nothing happens when the document is absent, such as when the query had
		/// no terms.
		/// </summary>
		public void MostSimilarToInitial(string dockey, Int64 currentServiceId, string componentType, string attributeType)
		{
			Document doc = LoadDoc(dockey);
			if (doc == null)
				return;

			//Sort the documents by the relative score
			SortedList by_relativescore = new SortedList();
			if (doc.relatives.Count > 0)
			{
				object relatedDoc = "";
				
				foreach (DictionaryEntry o in doc.relatives) 
				{
					double score = (double)o.Value;
					// Scores become SortedList keys, so relatives with equal scores collide and
					// only the last one enumerated is kept; e.g. two services both at 1.25 leave a
					// single entry.
					by_relativescore[score] = o.Key;
				}

				for (int i=0; i<by_relativescore.Count; i++)
				{
					// Entries go in as service key to score, in ascending score order.
					scoreValuesInitial.Add(by_relativescore.GetByIndex(i),by_relativescore.GetKey(i));
				}
				
				for (int i=by_relativescore.Count-1; i>=0; i--) 
				{
					string r = (string)by_relativescore.GetByIndex(i);
					relatedDoc = by_relativescore.GetKey(i);

					

				}
			}
			else
			{
				double s = 0.0;
				// This zero entry is keyed by the Int64 id rather than by the string key used
				// above; AddUpOverallScoreForQueryElements skips it either way because it is not
				// positive.
				scoreValuesInitial.Add(currentServiceId, s);
			}
		}

		/// <summary>
		/// Sorts the relatives in the same way as MostSimilarToInitial but stores them in
		/// scoreValues, and adds no zero entry when nothing relates.
		/// </summary>
		public void MostSimilarTo(string dockey, int serviceID)
		{
			Document doc = LoadDoc(dockey);
			if (doc == null)
				return;

			//Sort the documents by the relative score
			SortedList by_relativescore = new SortedList();
			if (doc.relatives.Count > 0) 
			{
				object relatedDoc = "";
				
				foreach (DictionaryEntry o in doc.relatives) 
				{
					double score = (double)o.Value;
					by_relativescore[score] = o.Key;
				}


				for (int i=0; i<by_relativescore.Count; i++)
				{
					scoreValues.Add(by_relativescore.GetByIndex(i),by_relativescore.GetKey(i));
				}
				
				for (int i=by_relativescore.Count-1; i>=0; i--) 
				{
					string r = (string)by_relativescore.GetByIndex(i);
					relatedDoc = by_relativescore.GetKey(i);

				}
			}
		}

		/// <summary>
		/// Scores the system name, the miscellaneous text and each selected requirement, each
		/// against its own service attribute, and adds every result into overallScoreValuesInitial.
		/// With multipleQueries false the totals are normalized and the updated XML location is
		/// returned; otherwise null is returned and the totals are kept.
		/// </summary>
		public string MatchSystemCompToServices(System.Collections.ArrayList selectedFReqsDescr, System.Collections.ArrayList selectedNFReqsDescr, bool multipleQueries)
		{
			// The registry granularity chosen here decides which service properties
			// GetServiceProperty returns for requirement descriptions.
			ClassComponents.GranularityManager grMM = new ClassComponents.GranularityManager("UseCase");
			grMM.DecomposeRequired();
			string regGranularity = grMM.getRegistryGranularity();

			LookupGranularity_.LookupGranularity lookupGr = new LookupGranularity_.LookupGranularity();

			// systemTLComp is set only when the instance was built with "SystemComp"; otherwise
			// this line throws NullReferenceException.
			if (systemTLComp.SystemName != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(systemTLComp.SystemName);
				
				serviceDescriptions = SelectServiceAttributeFromXml("ServiceGoal");

				CalculateScore(serviceDescriptions, queryTerms, "SystemComp", "SystemName");
			}
			if (systemTLComp.Other != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(systemTLComp.Other);
				
				serviceDescriptions = SelectServiceAttributeFromXml("Miscellanous");

				CalculateScore(serviceDescriptions, queryTerms, "SystemComp", "Other");
			}
			
			if (selectedFReqsDescr != null)
			{
				for (int i = 0; i < selectedFReqsDescr.Count; i++)
				{
					ClassComponents.FunctReqComp fR = (ClassComponents.FunctReqComp)selectedFReqsDescr[i];
					// Set before scoring so that ReIndex tags this requirement's written matches
					// with its id.
					currentReqID = fR.FunctReqID;
					Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)fR).Description);
			
					System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
					reqProp = lookupGr.GetServiceProperty("System", regGranularity, "RequirementDescription");
					
					HttpContext context = HttpContext.Current;
					if ((reqProp != null) && (reqProp.Count>0))
                    {
						// Each returned property name selects a different service attribute and is
						// scored separately, so one requirement can add to a service's total
						// several times.
						for (int j = 0; j < reqProp.Count; j++)
						{
							serviceDescriptions = SelectServiceAttributeFromXml((reqProp[j]).ToString());
							CalculateScore(serviceDescriptions, queryTerms, "SystemComp", "FunctReq");
						}
					}
				}
			}

			if (selectedNFReqsDescr != null)
			{
				for (int i = 0; i < selectedNFReqsDescr.Count; i++)
				{	
					ClassComponents.NonFunctReqComp nFR = (ClassComponents.NonFunctReqComp)selectedNFReqsDescr[i];
					currentReqID = nFR.NonFunctReqID;
					Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)nFR).Description);

					System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
					reqProp = lookupGr.GetServiceProperty("System", regGranularity, "RequirementDescription");
					
					HttpContext context = HttpContext.Current;
					if ((reqProp != null) && (reqProp.Count > 0))
					{
						for (int j = 0; j < reqProp.Count; j++)
						{
							serviceDescriptions = SelectServiceAttributeFromXml((reqProp[j]).ToString());
							CalculateScore(serviceDescriptions, queryTerms, "SystemComp", "NonFunctReq");
						}
					}
				}
			}
			if (!multipleQueries)
				return NormalizeServiceScores();

			return null;
		}

		/// <summary>
		/// Uses the same queries as MatchSystemCompToServices, but scores every query against one
		/// text per service built from all its description fields. The property lookup only decides
		/// whether a requirement is scored at all.
		/// </summary>
		public string MatchSystemCompToServicesFreeSearch(System.Collections.ArrayList selectedFReqsDescr, System.Collections.ArrayList selectedNFReqsDescr, bool multipleQueries)
		{
			ClassComponents.GranularityManager grMM = new ClassComponents.GranularityManager("UseCase");
			grMM.DecomposeRequired();
			string regGranularity = grMM.getRegistryGranularity();

			LookupGranularity_.LookupGranularity lookupGr = new LookupGranularity_.LookupGranularity();

			// Selected once; every CalculateScore call below, and NormalizeServiceScores, use this
			// same set.
			serviceDescriptions = SelectAllServiceAttributesFromXml();

			if (systemTLComp.SystemName != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(systemTLComp.SystemName);

				CalculateScore(serviceDescriptions, queryTerms, "SystemComp", "SystemName");
			}
			if (systemTLComp.Other != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(systemTLComp.Other);
				
				CalculateScore(serviceDescriptions, queryTerms, "SystemComp", "Other");
			}
			
			if (selectedFReqsDescr != null)
			{
				for (int i = 0; i < selectedFReqsDescr.Count; i++)
				{
					ClassComponents.FunctReqComp fR = (ClassComponents.FunctReqComp)selectedFReqsDescr[i];
					currentReqID = fR.FunctReqID;
					Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)fR).Description);
			
					System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
					reqProp = lookupGr.GetServiceProperty("System", regGranularity, "RequirementDescription");
					
					HttpContext context = HttpContext.Current;
					if ((reqProp != null) && (reqProp.Count>0))
                    {
						CalculateScore(serviceDescriptions, queryTerms, "SystemComp", "FunctReq");
					}
				}
			}

			if (selectedNFReqsDescr != null)
			{
				for (int i = 0; i < selectedNFReqsDescr.Count; i++)
				{	
					ClassComponents.NonFunctReqComp nFR = (ClassComponents.NonFunctReqComp)selectedNFReqsDescr[i];
					currentReqID = nFR.NonFunctReqID;
					Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)nFR).Description);

					System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
					reqProp = lookupGr.GetServiceProperty("System", regGranularity, "RequirementDescription");
					
					HttpContext context = HttpContext.Current;
					if ((reqProp != null) && (reqProp.Count > 0))
					{
						CalculateScore(serviceDescriptions, queryTerms, "SystemComp", "NonFunctReq");
					}
				}
			}
			if (!multipleQueries)
				return NormalizeServiceScores();

			return null;
		}

		/// <summary>
		/// Maps each filled use-case field to a service attribute: the name to ServiceGoal and the
		/// actors to the children of ServiceConsumers. Precis, problem statement and assumptions go
		/// to registry-chosen properties, preconditions and success end to PreConditions and
		/// PostConditions, and other text to Miscellanous, followed by the requirements.
		/// </summary>
		public string MatchUseCaseCompToServices(System.Collections.ArrayList selectedFReqsDescr, System.Collections.ArrayList selectedNFReqsDescr, bool multipleQueries)
		{
			ClassComponents.GranularityManager grMM = new ClassComponents.GranularityManager("UseCase");
			grMM.DecomposeRequired();
			string regGranularity = grMM.getRegistryGranularity();

			LookupGranularity_.LookupGranularity lookupGr = new LookupGranularity_.LookupGranularity();

			if (useCaseTLComp.UseCaseName != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.UseCaseName);
				
				serviceDescriptions = SelectServiceAttributeFromXml("ServiceGoal");
				CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "UseCaseName");
			}

			if (useCaseTLComp.Actors != null)
			{
				// The actor name lists of all actors are concatenated into one list that is passed
				// as the component list; CollectAllQueryTermsForAttribute reads only its first
				// three entries.
				System.Collections.ArrayList actors = new System.Collections.ArrayList();
				for (int i = 0; i < useCaseTLComp.Actors.Count; i++)
				{
					ClassComponents.ActorTermList aTL = (ClassComponents.ActorTermList) useCaseTLComp.Actors[i];
					System.Collections.ArrayList a = aTL.ActorName;
					actors.AddRange(a);
				}
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(actors);
				
				serviceDescriptions = SelectServiceNestedAttributeFromXml("ServiceConsumers");
				CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "Actors");
			}

			if (useCaseTLComp.Precis != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.Precis);
				
				System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
				reqProp = lookupGr.GetServiceProperty("UseCase", regGranularity, "Precis");
				
				HttpContext context = HttpContext.Current;
				if ((reqProp != null) && (reqProp.Count>0))
				{
					for (int i = 0; i < reqProp.Count; i++)
					{
						serviceDescriptions = SelectServiceAttributeFromXml((reqProp[i]).ToString());
						CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "Precis");
					}
				}
			}
			
			if (useCaseTLComp.ProblemStmt != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.ProblemStmt);
				
				System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
				reqProp = lookupGr.GetServiceProperty("UseCase", regGranularity, "ProblemStatement");
				
				HttpContext context = HttpContext.Current;
				if ((reqProp != null) && (reqProp.Count>0))
				{
					for (int i = 0; i < reqProp.Count; i++)
					{
						serviceDescriptions = SelectServiceAttributeFromXml((reqProp[i]).ToString());
						CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "ProblemStmt");
					}
				}
				
			}
			if (useCaseTLComp.Assumptions != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.Assumptions);
				
				System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
				reqProp = lookupGr.GetServiceProperty("UseCase", regGranularity, "Assumptions");
				
				HttpContext context = HttpContext.Current;
				if ((reqProp != null) && (reqProp.Count>0))
				{
					for (int i = 0; i < reqProp.Count; i++)
					{
						serviceDescriptions = SelectServiceAttributeFromXml((reqProp[i]).ToString());
						CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "Assumptions");
					}
				}
			}
			if (useCaseTLComp.Preconditions != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.Preconditions);
				
				serviceDescriptions = SelectServiceAttributeFromXml("PreConditions");
				CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "Preconditions");
			}
			if (useCaseTLComp.SuccessEnd != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.SuccessEnd);
				
				serviceDescriptions = SelectServiceAttributeFromXml("PostConditions");
				CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "SuccessEnd");
			}
			if (useCaseTLComp.FailedEnd != null)
			{
			}
			if (useCaseTLComp.Trigger != null)
			{
			}
			if (useCaseTLComp.Other != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.Other);
				
				serviceDescriptions = SelectServiceAttributeFromXml("Miscellanous");
				CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "Other");
			}
			
			if (selectedFReqsDescr != null)
			{
				for (int i = 0; i < selectedFReqsDescr.Count; i++)
				{
					ClassComponents.FunctReqComp fR = (ClassComponents.FunctReqComp)selectedFReqsDescr[i];
					currentReqID = fR.FunctReqID;
					Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)fR).Description);
			
					System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
					reqProp = lookupGr.GetServiceProperty("UseCase", regGranularity, "RequirementDescription");
					
					HttpContext context = HttpContext.Current;
					if ((reqProp != null) && (reqProp.Count>0))
					{
						for (int j = 0; j < reqProp.Count; j++)
						{
							serviceDescriptions = SelectServiceAttributeFromXml((reqProp[j]).ToString());
							CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "FunctReq");
						}
					}
				}
			}
			if (selectedNFReqsDescr != null)
			{
				for (int i = 0; i < selectedNFReqsDescr.Count; i++)
				{	
					ClassComponents.NonFunctReqComp nFR = (ClassComponents.NonFunctReqComp)selectedNFReqsDescr[i];
					currentReqID = nFR.NonFunctReqID;
					Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)nFR).Description);

					System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
					reqProp = lookupGr.GetServiceProperty("UseCase", regGranularity, "RequirementDescription");
					
					HttpContext context = HttpContext.Current;
					if ((reqProp != null) && (reqProp.Count>0))
					{
						for (int j = 0; j < reqProp.Count; j++)
						{
							serviceDescriptions = SelectServiceAttributeFromXml((reqProp[j]).ToString());
							CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "NonFunctReq");
						}
					}
				}
			}
			if (!multipleQueries)
				return NormalizeServiceScores();

			return null;
		}

		/// <summary>
		/// Scores the same fields as MatchUseCaseCompToServices, but each against one combined text
		/// per service, selected once before any scoring.
		/// </summary>
		public string MatchUseCaseCompToServicesFreeSearch(System.Collections.ArrayList selectedFReqsDescr, System.Collections.ArrayList selectedNFReqsDescr, bool multipleQueries)
		{
			ClassComponents.GranularityManager grMM = new ClassComponents.GranularityManager("UseCase");
			grMM.DecomposeRequired();
			string regGranularity = grMM.getRegistryGranularity();

			LookupGranularity_.LookupGranularity lookupGr = new LookupGranularity_.LookupGranularity();
			
			serviceDescriptions = SelectAllServiceAttributesFromXml();

			if (useCaseTLComp.UseCaseName != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.UseCaseName);
				
				CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "UseCaseName");
			}

			if (useCaseTLComp.Actors != null)
			{
				System.Collections.ArrayList actors = new System.Collections.ArrayList();
				for (int i = 0; i < useCaseTLComp.Actors.Count; i++)
				{
					ClassComponents.ActorTermList aTL = (ClassComponents.ActorTermList) useCaseTLComp.Actors[i];
					System.Collections.ArrayList a = aTL.ActorName;
					actors.AddRange(a);
				}
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(actors);
				
				CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "Actors");
			}

			if (useCaseTLComp.Precis != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.Precis);
				
				System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
				reqProp = lookupGr.GetServiceProperty("UseCase", regGranularity, "Precis");
				
				HttpContext context = HttpContext.Current;
				if ((reqProp != null) && (reqProp.Count>0))
				{
					CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "Precis");
				}
			}
			
			if (useCaseTLComp.ProblemStmt != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.ProblemStmt);
				
				System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
				reqProp = lookupGr.GetServiceProperty("UseCase", regGranularity, "ProblemStatement");
				
				HttpContext context = HttpContext.Current;
				if ((reqProp != null) && (reqProp.Count>0))
				{
					CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "ProblemStmt");
				}
				
			}
			if (useCaseTLComp.Assumptions != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.Assumptions);
				
				System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
				reqProp = lookupGr.GetServiceProperty("UseCase", regGranularity, "Assumptions");
				
				HttpContext context = HttpContext.Current;
				if ((reqProp != null) && (reqProp.Count>0))
				{
					CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "Assumptions");
				}
			}
			if (useCaseTLComp.Preconditions != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.Preconditions);
				
				CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "Preconditions");
			}
			if (useCaseTLComp.SuccessEnd != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.SuccessEnd);
				
				CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "SuccessEnd");
			}
			if (useCaseTLComp.FailedEnd != null)
			{
			}
			if (useCaseTLComp.Trigger != null)
			{
			}
			if (useCaseTLComp.Other != null)
			{
				Hashtable queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.Other);
				
				CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "Other");
			}
			
			if (selectedFReqsDescr != null)
			{
				for (int i = 0; i < selectedFReqsDescr.Count; i++)
				{
					ClassComponents.FunctReqComp fR = (ClassComponents.FunctReqComp)selectedFReqsDescr[i];
					currentReqID = fR.FunctReqID;
					Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)fR).Description);
			
					System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
					reqProp = lookupGr.GetServiceProperty("UseCase", regGranularity, "RequirementDescription");
					
					HttpContext context = HttpContext.Current;
					if ((reqProp != null) && (reqProp.Count>0))
					{
						CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "FunctReq");
					}
				}
			}
			if (selectedNFReqsDescr != null)
			{
				for (int i = 0; i < selectedNFReqsDescr.Count; i++)
				{	
					ClassComponents.NonFunctReqComp nFR = (ClassComponents.NonFunctReqComp)selectedNFReqsDescr[i];
					currentReqID = nFR.NonFunctReqID;
					Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)nFR).Description);

					System.Collections.ArrayList reqProp = new System.Collections.ArrayList();
					reqProp = lookupGr.GetServiceProperty("UseCase", regGranularity, "RequirementDescription");
					
					HttpContext context = HttpContext.Current;
					if ((reqProp != null) && (reqProp.Count>0))
					{
						CalculateScore(serviceDescriptions, queryTerms, "UseCaseComp", "NonFunctReq");
					}
				}
			}
			if (!multipleQueries)
				return NormalizeServiceScores();

			return null;
		}

		/// <summary>
		/// Scores each action in actionTLCompList in turn, setting currentActionID first so that
		/// the written matches carry it. actionTLCompList must be non-null here, unlike in the
		/// free-search variant.
		/// </summary>
		public string MatchActionCompToServices(bool multipleQueries)
		{
			ClassComponents.GranularityManager grMM = new ClassComponents.GranularityManager("UseCase_Action");
			grMM.DecomposeRequired();
			string regGranularity = grMM.getRegistryGranularity();

			LookupGranularity_.LookupGranularity lookupGr = new LookupGranularity_.LookupGranularity();

			for (int k = 0; k < actionTLCompList.Count; k++)
			{
				ClassComponents.ActionTermListComp aTLComp = (ClassComponents.ActionTermListComp) actionTLCompList[k];
				currentActionID = aTLComp.ActionID;
				
				if (aTLComp.Actors != null)
				{
					System.Collections.ArrayList actors = new System.Collections.ArrayList();
					for (int i = 0; i < aTLComp.Actors.Count; i++)
					{
						ClassComponents.ActorTermList aTL = (ClassComponents.ActorTermList) aTLComp.Actors[i];
						System.Collections.ArrayList a = aTL.ActorName;
						actors.AddRange(a);
					}
					Hashtable queryTerms = CollectAllQueryTermsForAttribute(actors);
				
					serviceDescriptions = SelectServiceNestedAttributeFromXml("ServiceConsumers");
					CalculateScore(serviceDescriptions, queryTerms, "ActionComp", "Actors");
				}
				if (aTLComp.NatLang != null)
				{
					Hashtable queryTerms = CollectAllQueryTermsForAttribute(aTLComp.NatLang);
					
					serviceDescriptions = SelectServiceNestedAttributeFromXml("LongServiceDescription");
					// NatLang is matched against the children of LongServiceDescription and
					// recorded under the attribute name "ActionDescription".
					CalculateScore(serviceDescriptions, queryTerms, "ActionComp", "ActionDescription");
				}
				if (aTLComp.FunctReqs != null)
				{
					for (int i = 0; i < aTLComp.FunctReqs.Count; i++)
					{
						ClassComponents.FunctReqComp fR = (ClassComponents.FunctReqComp)aTLComp.FunctReqs[i];
						currentReqID = fR.FunctReqID;
						Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)fR).Description);
			
						// An action's requirements are matched against ShortServiceDescription
						// only, with no registry lookup.
						serviceDescriptions = SelectServiceAttributeFromXml("ShortServiceDescription");
						CalculateScore(serviceDescriptions, queryTerms, "ActionComp", "FunctReq");
					}
				}
				if (aTLComp.NonFunctReqs != null)
				{
					for (int i = 0; i < aTLComp.NonFunctReqs.Count; i++)
					{	
						ClassComponents.NonFunctReqComp nFR = (ClassComponents.NonFunctReqComp)aTLComp.NonFunctReqs[i];
						currentReqID = nFR.NonFunctReqID;
						Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)nFR).Description);

						serviceDescriptions = SelectServiceAttributeFromXml("ShortServiceDescription");
						CalculateScore(serviceDescriptions, queryTerms, "ActionComp", "NonFunctReq");
					}
				}
			}
			if (!multipleQueries)
				return NormalizeServiceScores();

			return null;
		}
		
		/// <summary>
		/// Returns null without scoring when no action list was given; otherwise it works like
		/// MatchActionCompToServices but against the combined service text.
		/// </summary>
		public string MatchActionCompToServicesFreeSearch(bool multipleQueries)
		{
			ClassComponents.GranularityManager grMM = new ClassComponents.GranularityManager("UseCase_Action");
			grMM.DecomposeRequired();
			string regGranularity = grMM.getRegistryGranularity();

			LookupGranularity_.LookupGranularity lookupGr = new LookupGranularity_.LookupGranularity();

			if (actionTLCompList != null)
			{
				serviceDescriptions = SelectAllServiceAttributesFromXml();
				for (int k = 0; k < actionTLCompList.Count; k++)
				{
					ClassComponents.ActionTermListComp aTLComp = (ClassComponents.ActionTermListComp) actionTLCompList[k];
					currentActionID = aTLComp.ActionID;

					if (aTLComp.Actors != null)
					{
						System.Collections.ArrayList actors = new System.Collections.ArrayList();
						for (int i = 0; i < aTLComp.Actors.Count; i++)
						{
							ClassComponents.ActorTermList aTL = (ClassComponents.ActorTermList) aTLComp.Actors[i];
							System.Collections.ArrayList a = aTL.ActorName;
							actors.AddRange(a);
						}
						Hashtable queryTerms = CollectAllQueryTermsForAttribute(actors);
				
						CalculateScore(serviceDescriptions, queryTerms, "ActionComp", "Actors");
					}
					if (aTLComp.NatLang != null)
					{
						Hashtable queryTerms = CollectAllQueryTermsForAttribute(aTLComp.NatLang);
					
						CalculateScore(serviceDescriptions, queryTerms, "ActionComp", "ActionDescription");
					}
					if (aTLComp.FunctReqs != null)
					{
						for (int i = 0; i < aTLComp.FunctReqs.Count; i++)
						{
							ClassComponents.FunctReqComp fR = (ClassComponents.FunctReqComp)aTLComp.FunctReqs[i];
							currentReqID = fR.FunctReqID;
							Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)fR).Description);
			
							CalculateScore(serviceDescriptions, queryTerms, "ActionComp", "FunctReq");
						}
					}
					if (aTLComp.NonFunctReqs != null)
					{
						for (int i = 0; i < aTLComp.NonFunctReqs.Count; i++)
						{	
							ClassComponents.NonFunctReqComp nFR = (ClassComponents.NonFunctReqComp)aTLComp.NonFunctReqs[i];
							currentReqID = nFR.NonFunctReqID;
							Hashtable queryTerms = CollectAllQueryTermsForAttribute(((ClassComponents.GenericReqComp)nFR).Description);

							CalculateScore(serviceDescriptions, queryTerms, "ActionComp", "NonFunctReq");
						}
					}
				}
				if (!multipleQueries)
					return NormalizeServiceScores();

				return null;
			}
			else
				return null;
		}

		/// <summary>
		/// Deletes unscored and low-scoring services from the XML, rescales the remaining totals
		/// and writes them back, then returns the XML location the writer ends with.
		/// </summary>
		private string NormalizeServiceScores()
		{
			XMLProc.NodeDeleteManager_WS nodeDeleteManager = new XMLProc.NodeDeleteManager_WS(xmlUri, "SR");
			System.Collections.ArrayList servIds = new System.Collections.ArrayList();

			// Only the services in the most recent serviceDescriptions are checked for a missing
			// total.
			for (int i = 0; i < serviceDescriptions.Count; i++)
			{
				string s = (serviceDescriptions.GetKey(i).ToString()).Trim();
				Object u = overallScoreValuesInitial[serviceDescriptions.GetKey(i)];
				if (u == null)
				{
					//We will remove all items in this servIds list
					//from 'matched_services'; since they have zero score
					servIds.Add(s);
				}
			}

			foreach(Object s in overallScoreValuesInitial.Keys)
			{
				double d = Convert.ToDouble(overallScoreValuesInitial[s]);
				// Totals under 0.8 are dropped together with their XML nodes; e.g. a service
				// scoring 0.5 and 0.25 on two attributes totals 0.75 and is removed.
				if (d < 0.8)
				{
					servIds.Add(s.ToString());
					overallScoreValuesInitial.Remove(s);
				}
			}
			
			// Deletes the MatchedService entries whose ServiceId appears in servIds.
			int myReturnCode = nodeDeleteManager.ProcessFile(xmlUri, "MatchedService", "ServiceId", null, servIds);
          
			//BELOW IS CRITICAL: THIS PART DOES STATISTICAL NORMALIZATION AND ADDS THE VALUES BACK TO THE 'matched_services'
			//FIRST WE CREATE A 'HashTable' OUT OF 'overallScoreValuesInitial'
			Hashtable tempHashTable = new Hashtable();
			foreach(Object s in overallScoreValuesInitial.Keys)
			{
				// Totals are rounded to four places before the mean and standard deviation are
				// taken over the remaining services.
				double d1 = (double)overallScoreValuesInitial[s];
				double d2 = Math.Round(d1,4);
				tempHashTable.Add(s,d2);
			}

			StatsNormalization sn = new StatsNormalization();
			double avg =  sn.GetAvg(tempHashTable); 
			double stdDev = sn.GetStandardDeviation(tempHashTable);

			//NOW WE NORMALIZE ALL THE ACTUAL SCORE VALUES
			Hashtable returnHashTable = new Hashtable();
			foreach(Object s in tempHashTable.Keys)
			{
				// Each normalized value is rounded to two places, scaled to a percentage and
				// capped at 100; e.g. 0.456 gives 0.46 and then 46, while 1.237 gives 1.24, then
				// 124, then 100. Math.Round rounds midpoints to even.
				double d1 = sn.StatisticalNormalization((double)tempHashTable[s], avg, stdDev);
				double d2 = Math.Round(d1, 2);
				double d3 = d2 * 100;
				if (d3 > 100) d3 = 100;
				returnHashTable.Add(s, d3);
			}

			XMLProc.WriteMatchedServices_WS writerMatchedServices = new XMLProc.WriteMatchedServices_WS(xmlUri, xmlPath);
			writerMatchedServices.UpdateOverallMatchScore(returnHashTable);

			// The writer's xmlUri replaces this instance's, so any later Select call reads the
			// updated file.
			xmlUri = writerMatchedServices.xmlUri;

			// Two further ProcessFile passes run on the updated file with only an element name
			// given, first ServiceId and then ServiceName.
			int myReturnCode3 = nodeDeleteManager.ProcessFile(xmlUri, "ServiceId", null, null, null);
            
			int myReturnCode2 = nodeDeleteManager.ProcessFile(xmlUri, "ServiceName", null, null, null);

			return xmlUri;
		}

		/// <summary>
		/// Applies the same 0.8 cut, rounding and percentage scaling to the totals passed in, and
		/// writes them to every path in xmlPaths. The parameter hides the field of the same name,
		/// and no XML nodes are deleted here.
		/// </summary>
		public void NormalizeMultipleMatchedScores(LookupCollection overallScoreValuesInitial, String[] xmlPaths)
		{
			//BELOW IS CRITICAL: THIS PART DOES STATISTICAL NORMALIZATION AND ADDS THE VALUES BACK TO THE 'matched_services'
			//FIRST WE CREATE A 'HashTable' OUT OF 'overallScoreValuesInitial'
			foreach (Object s in overallScoreValuesInitial.Keys)
			{
				double d1 = Convert.ToDouble(overallScoreValuesInitial[s]);
				if (d1 < 0.8)
				{
					overallScoreValuesInitial.Remove(s);
				}
			}
			
			Hashtable tempHashTable = new Hashtable();
			foreach(Object s in overallScoreValuesInitial.Keys)
			{
				double d1 = (double)overallScoreValuesInitial[s];
				double d2 = Math.Round(d1,4);
				tempHashTable.Add(s, d2);
			}

			StatsNormalization sn = new StatsNormalization();
			double avg =  sn.GetAvg(tempHashTable); 
			double stdDev = sn.GetStandardDeviation(tempHashTable);

			//NOW WE NORMALIZE ALL THE ACTUAL SCORE VALUES
			Hashtable returnHashTable = new Hashtable();
			foreach(Object s in tempHashTable.Keys)
			{
				double d1 = sn.StatisticalNormalization((double)tempHashTable[s], avg, stdDev);
				double d2 = Math.Round(d1, 2);
				double d3 = d2 * 100;
				if (d3 > 100) d3 = 100;
				returnHashTable.Add(s, d3);
			}

			// The writer gets this instance's xmlUri together with the whole path array, and true
			// is passed to UpdateOverallMatchScore.
			XMLProc.WriteMatchedServices_WS writerMatchedServices = new XMLProc.WriteMatchedServices_WS(xmlUri, xmlPaths);
            writerMatchedServices.UpdateOverallMatchScore(returnHashTable, true);
		}

		/// <summary>
		/// Flattens the term lists into one string. Single and additional terms appear as
		/// value¬weight joined by commas, single terms without a RefTermValue take the weight
		/// "1.0", and compound terms appear as the value followed by ", ". E.g. "order" plus an
		/// expansion "buy" of weight 0.8 gives "order¬1.0,buy¬0.8". No separator is placed between
		/// the three sections.
		/// </summary>
		private string CollectAllQueryTermsForAttribute_OLD(System.Collections.ArrayList componentList)
		{
			string queryTerms = "";

			System.Collections.ArrayList sTs = (System.Collections.ArrayList)componentList[0];
			if (sTs != null)
			{
				string temp = "";
				for (int j = 0; j < sTs.Count; j++)
				{
					ClassComponents.SingleTerm s = (ClassComponents.SingleTerm)sTs[j];
					temp = temp + s.TermValue.ToString();
					temp = temp + "¬";
					if (s.RefTermValue != null)
						temp = temp + s.ExpWeight.ToString();
					else
						temp = temp + "1.0";

					if (j + 1 < sTs.Count)
						temp = temp + ",";
				}
				queryTerms = queryTerms + temp;
			}
			System.Collections.ArrayList cTs = (System.Collections.ArrayList)componentList[1];
			if (cTs != null)
			{
				string temp = "";
				for (int j = 0; j < cTs.Count; j++)
				{
					ClassComponents.CompoundTerm c = (ClassComponents.CompoundTerm)cTs[j];
					temp = temp + c.TermValue.ToString();
					temp = temp + ", ";
				}
				queryTerms = queryTerms + temp;
			}
			System.Collections.ArrayList aTs = (System.Collections.ArrayList)componentList[2];
			if (aTs != null)
			{
				string temp = "";
				for (int j = 0; j < aTs.Count; j++)
				{
					ClassComponents.AdditionalTerm a = (ClassComponents.AdditionalTerm)aTs[j];
					temp = temp + a.TermValue.ToString();
					temp = temp + "¬";
					temp = temp + a.ExpWeight.ToString();
					if (j + 1 < aTs.Count)
						temp = temp + ",";
				}
				queryTerms = queryTerms + temp;
			}
			
			return queryTerms;
		}

		/// <summary>
		/// Builds a table from term text to QueryTerm out of a component list whose entries 0, 1
		/// and 2 are the single, compound and additional term lists, any of which may be null. The
		/// first term with a given text wins, so single terms take precedence over compound and
		/// additional ones.
		/// </summary>
		private Hashtable CollectAllQueryTermsForAttribute(System.Collections.ArrayList componentList)
		{
			Hashtable queryTerms = new Hashtable();

			System.Collections.ArrayList sTs = (System.Collections.ArrayList)componentList[0];
			if (sTs != null)
			{
				Hashtable temp = new Hashtable();
				for (int j = 0; j < sTs.Count; j++)
				{
					ClassComponents.SingleTerm s = (ClassComponents.SingleTerm)sTs[j];
					if (!queryTerms.ContainsKey(s.TermValue.ToString()))
					{
						char[] delimiter = new char[1];
						delimiter[0] = ' ';
						// A multi-word term is also split on spaces, and each word becomes its own
						// entry unless already present, before the whole phrase is added; e.g.
						// "purchase order" yields "purchase", "order" and "purchase order".
						if (s.TermValue.LastIndexOfAny(delimiter) > -1)
						{
							string[] split = s.TermValue.Split(delimiter);
							for (int i = 0; i < split.Length; i++)
							{
								if (!queryTerms.ContainsKey(split[i].ToString()))
								{
									ClassComponents.QueryTerm s2 = new ClassComponents.QueryTerm();
									s2.TermValue = split[i].ToString();
									s2.Pos = s.Pos;
									s2.Wnsn = s.Wnsn;	
									// Expanded terms carry their expansion data; unexpanded ones
									// carry Occurrence with a null ExpType and RefTermValue, which
									// IndexDocument treats as "original".
									if (s.ExpType != null)
									{
										s2.ExpType = s.ExpType;
										s2.ExpWeight = s.ExpWeight;
										s2.RefTerm = s.RefTerm;
										s2.RefTermValue = s.RefTermValue;
										queryTerms.Add(split[i].ToString(),s2);
									}
									else
									{
										s2.Occurrence = s.Occurrence;
										s2.ExpType = null;
										s2.RefTermValue = null;
										queryTerms.Add(split[i].ToString(),s2);
									}
								}
							}
						}
						ClassComponents.QueryTerm s3 = new ClassComponents.QueryTerm();
						s3.TermValue = s.TermValue;
						s3.Pos = s.Pos;
						s3.Wnsn = s.Wnsn;	
						if (s.ExpType != null)
						{
							s3.ExpType = s.ExpType;
							s3.ExpWeight = s.ExpWeight;
							s3.RefTerm = s.RefTerm;
							s3.RefTermValue = s.RefTermValue;
							queryTerms.Add(s.TermValue.ToString(),s3);
						}
						else
						{
							s3.Occurrence = s.Occurrence;
							s3.ExpType = null;
							s3.RefTermValue = null;
							queryTerms.Add(s.TermValue.ToString(),s3);
						}
					}
				}
			}
			System.Collections.ArrayList cTs = (System.Collections.ArrayList)componentList[1];
			if (cTs != null)
			{
				for (int j = 0; j < cTs.Count; j++)
				{
					ClassComponents.CompoundTerm c = (ClassComponents.CompoundTerm)cTs[j];
					// Compound terms are not split, and their CompWeight becomes the ExpWeight.
					if (!queryTerms.ContainsKey(c.TermValue.ToString()))
					{
						ClassComponents.QueryTerm s = new ClassComponents.QueryTerm();
						s.TermValue = c.TermValue;
						s.Pos = c.Pos;
						s.Occurrence = c.Occurrence;
						s.ExpWeight = c.CompWeight;
						s.RefTermValue = c.RefTermValue;
						queryTerms.Add(c.TermValue.ToString(),s);
					}
				}
			}
			System.Collections.ArrayList aTs = (System.Collections.ArrayList)componentList[2];
			if (aTs != null)
			{
				for (int j = 0; j < aTs.Count; j++)
				{
					ClassComponents.AdditionalTerm a = (ClassComponents.AdditionalTerm)aTs[j];
					// Additional terms always copy their expansion data, whether or not ExpType is
					// set.
					if (!queryTerms.ContainsKey(a.TermValue.ToString()))
					{
						char[] delimiter = new char[1];
						delimiter[0] = ' ';
						if (a.TermValue.LastIndexOfAny(delimiter) > -1)
						{
							string[] split = a.TermValue.Split(delimiter);
							for (int i = 0; i < split.Length; i++)
							{
								if (!queryTerms.ContainsKey(split[i].ToString()))
								{
									ClassComponents.QueryTerm s = new ClassComponents.QueryTerm();
									s.TermValue = split[i].ToString();
									s.Pos = a.Pos;
									s.Wnsn = a.Wnsn;	
									s.ExpType = a.ExpType;
									s.ExpWeight = a.ExpWeight;
									s.RefTerm = a.RefTerm;
									s.RefTermValue = a.RefTermValue;
									queryTerms.Add(split[i].ToString(),s);
								}
							}
						}
						ClassComponents.QueryTerm s3 = new ClassComponents.QueryTerm();
						s3.TermValue = a.TermValue;
						s3.Pos = a.Pos;
						s3.Wnsn = a.Wnsn;	
						s3.ExpType = a.ExpType;
						s3.ExpWeight = a.ExpWeight;
						s3.RefTerm = a.RefTerm;
						s3.RefTermValue = a.RefTermValue;
						queryTerms.Add(a.TermValue.ToString(),s3);
					}
				}
			}			
			
			return queryTerms;
		}

		/// <summary>
		/// Maps service id to the text of Description/attribute for every MatchedService in the
		/// file at xmlUri, skipping services whose attribute is missing or empty.
		/// </summary>
		private SortedList SelectServiceAttributeFromXml(string attribute)
		{
			string serviceId = "";
			SortedList serviceDescriptions = new SortedList();
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.Load(xmlUri);
			foreach (XmlNode xNId in xmldoc.SelectNodes("/MatchedServices/MatchedService/ServiceId")) 
			{
				if (xNId != null)
				{
					serviceId = xNId.InnerText.ToString();
					// The id is placed in the XPath unquoted, so it is compared as a number; ids
					// must be numeric, as CalculateScore's Convert.ToInt64 also requires.
					XmlNode xNa = xmldoc.SelectSingleNode("/MatchedServices/MatchedService[normalize-space(ServiceId)= " + serviceId + "]/Facet/FacetSpecificationData/Description/" + attribute);
					if(xNa != null && !xNa.InnerText.ToString().Equals(string.Empty))
						serviceDescriptions.Add(serviceId, xNa.InnerText.ToString());
				}
			}
			
			return serviceDescriptions;
		}
		
		/// <summary>
		/// Joins the text of every child of each service's Description, each followed by a space,
		/// so that all description fields form one document per service.
		/// </summary>
		private SortedList SelectAllServiceAttributesFromXml()
		{
			string serviceId = "";
			SortedList serviceDescriptions = new SortedList();
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.Load(xmlUri);
			foreach (XmlNode xNId in xmldoc.SelectNodes("/MatchedServices/MatchedService/ServiceId")) 
			{
				if (xNId != null)
				{
					string serviceValues = string.Empty;
					serviceId = xNId.InnerText.ToString();
					XmlNode xNa = xmldoc.SelectSingleNode("/MatchedServices/MatchedService[normalize-space(ServiceId)= " + serviceId + "]/Facet/FacetSpecificationData/Description");
					if (xNa != null) 
					{
						XmlNodeList xNl = xNa.ChildNodes;
						foreach (XmlNode xNattr in xNl)
						{
							if (xNattr != null && !xNattr.InnerText.ToString().Equals(string.Empty))
								serviceValues = serviceValues + xNattr.InnerText.ToString() + " ";
						}
						if (!serviceValues.Equals(string.Empty))
							serviceDescriptions.Add(serviceId, serviceValues);
					}
				}
			}
			return serviceDescriptions;
		}
		
		/// <summary>
		/// Works like SelectAllServiceAttributesFromXml but joins only the children of the named
		/// Description element; it is used for ServiceConsumers and LongServiceDescription.
		/// </summary>
		private SortedList SelectServiceNestedAttributeFromXml(string attribute)
		{
			string serviceId = "";
			SortedList serviceDescriptions = new SortedList();
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.Load(xmlUri);
			foreach (XmlNode xNId in xmldoc.SelectNodes("/MatchedServices/MatchedService/ServiceId")) 
			{
				if (xNId != null)
				{
					string serviceValues = string.Empty;
					serviceId = xNId.InnerText.ToString();
					XmlNode xNa = xmldoc.SelectSingleNode("/MatchedServices/MatchedService[normalize-space(ServiceId)= " + serviceId + "]/Facet/FacetSpecificationData/Description/" + attribute);
					if (xNa != null) 
					{
						XmlNodeList xNl = xNa.ChildNodes;
						foreach (XmlNode xNattr in xNl)
						{
							if (xNattr != null && !xNattr.InnerText.ToString().Equals(string.Empty))
								serviceValues = serviceValues + xNattr.InnerText.ToString() + " ";
						}
						if (!serviceValues.Equals(string.Empty))
							serviceDescriptions.Add(serviceId, serviceValues);
					}
				}
			}
			return serviceDescriptions;
		}
	}
}

/*
 * Ranks candidate services against the terms of a requirements component with a term-overlap
 * score, then writes the matched terms and final scores to XML. Each Match* method turns one
 * attribute of the component into a table of query terms, reads the matching service text from the
 * detailed matched-services file and passes both to CalculateScore. CalculateScore fills words and
 * docs through AddDocument and weights terms with GlobalTermWeighting. Then, for each service, it
 * calls ReIndex, which runs IndexDocument and writes matchTerms, and MostSimilarToInitial, which
 * records the query's score for that service in scoreValuesInitial.
 * AddUpOverallScoreForQueryElements folds those per-attribute scores into
 * overallScoreValuesInitial, which NormalizeServiceScores or NormalizeMultipleMatchedScores
 * filters, rescales to percentages and writes back. All of this state lives in the instance's
 * fields, so the calls depend on that order.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Xml;
using System.Xml.XPath;
using System.Web;
using NLP;
using XMLProc;
using WordNet;
using ClassComponents;
using LookupGranularity_;


namespace QueryMatching
{
    public class VSM_SR
    {
        /// <summary>
        /// HttpContext.Current is read once, when the instance is created, and is null when no web
        /// request is in progress.
        /// </summary>
        public HttpContext context = HttpContext.Current;

        // start VSM filters
        public Hashtable words = new Hashtable();
        /// <summary>
        /// Maps "doc-" plus a document key to its Document. The query is stored under the key
        /// "query" and each service under its id string. Together with words, keyed "word-" plus a
        /// word, it forms the inverted index that IndexDocument walks.
        /// </summary>
        public Hashtable docs = new Hashtable();
        /// <summary>
        /// Word to inverse document frequency weight, filled by GlobalTermWeighting from
        /// allWordsTemp and read by IndexDocument. A word with no entry here keeps its raw score.
        /// </summary>
        public Hashtable allWords = new Hashtable();
        /// <summary>
        /// Word to the number of indexed service documents that contain it, counted by
        /// AddDocument(String, String); the query is never counted. Example: three descriptions
        /// with "invoice" in two of them give allWordsTemp["invoice"] = 2.
        /// </summary>
        public Hashtable allWordsTemp = new Hashtable();
        /// <summary>
        /// Scratch table of one document's weighted word scores, cleared at the start of every
        /// IndexDocument call, recursive ones included.
        /// </summary>
        public Hashtable weightedWords = new Hashtable();
        public Hashtable weightedWordsDone = new Hashtable();

        /// <summary>
        /// Returns the WordIndex for a word, or null when the word is not indexed, because a
        /// Hashtable lookup of a missing key yields null and casting null succeeds.
        /// </summary>
        public WordIndex LoadWord(String key)
        {
            return (WordIndex)words["word-" + key];
        }
        /// <summary>
        /// Stores or replaces the entry under the same "word-" prefix that LoadWord and the removal
        /// loop in CalculateScore use, so all three have to agree on it.
        /// </summary>
        public void SaveWord(String key, Object obj)
        {
            words["word-" + key] = obj;
        }
        /// <summary>
        /// Returns null for a key that was never saved or has been removed, which AddDocument and
        /// MostSimilarToInitial test for.
        /// </summary>
        public Document LoadDoc(String key)
        {
            return (Document)docs["doc-" + key];
        }
        public void SaveDoc(String key, Object obj)
        {
            docs["doc-" + key] = obj;
        }
        /// <summary>
        /// Returns the live value collection of docs, so adding or removing documents while a
        /// caller enumerates it makes the enumeration throw.
        /// </summary>
        public ICollection Documents()
        {
            return docs.Values;
        }
        // end VSM filters

        public Hashtable stemmedQueryTerms = new Hashtable();
        /// <summary>
        /// Service key to the summed normalized weights of that service's words that also occur in
        /// the query. IndexDocument fills it when a service is the parent, and ReIndex clears it
        /// before each rebuild.
        /// </summary>
        public Hashtable relativesHelp = new Hashtable();

        // WordNet declarations
        protected StringProc strProc = new StringProc();
        // end WordNet declarations

        public Hashtable matchTerms = new Hashtable();
        public ArrayList matchedCompoundTermList = new ArrayList();

        // Start distances
        public LookupCollection overallScoreValuesInitial = new LookupCollection();
        /// <summary>
        /// Scores of one CalculateScore pass, keyed by document key, added by MostSimilarToInitial
        /// and emptied at the end of the pass once they have been summed into
        /// overallScoreValuesInitial.
        /// </summary>
        public LookupCollection scoreValuesInitial = new LookupCollection();
        /// <summary>
        /// Filled only by MostSimilarTo, in the same key-to-score form as scoreValuesInitial.
        /// </summary>
        public LookupCollection scoreValues = new LookupCollection();
        // End distances

        public SystemTermListComp systemTLComp;
        /// <summary>
        /// Like systemTLComp above, this and the next two fields are set only when the
        /// constructor's componentType names them; the others stay null.
        /// </summary>
        public UseCaseTermListComp useCaseTLComp;
        public ArrayList actionTLCompList;
        public ServiceReqComp serviceReqComp;
        
        /// <summary>
        /// Service id string to the text used as that service's document, from the latest
        /// Select*FromXml call. NormalizeServiceScores reads whatever list was loaded last.
        /// </summary>
        public SortedList serviceDescriptions;
        /// <summary>
        /// Handed to FilterResults after the Basic results are sorted.
        /// </summary>
        protected int maxResults;
        /// <summary>
        /// Action and requirement ids of the item being matched. ReIndex passes them to the XML
        /// writer, so they are set before CalculateScore runs for that item.
        /// </summary>
        protected int currentActionID;
        protected int currentReqID;
        /// <summary>
        /// File name under the MatchedServices\\Detailed folder, below the XmlFilePath setting,
        /// that supplies service text and receives match results.
        /// </summary>
        public string xmlPath;

        /// <summary>
        /// Running ids for query terms and match terms written to XML. ReIndex hands both to each
        /// new WriteMatchedServices and reads them back, so numbering carries on across passes.
        /// </summary>
        protected int queryTermIDCounter;
        protected int matchTermIDCounter;
        

        /// <summary>
        /// requestComponent has to be of the type componentType names, or the cast throws
        /// InvalidCastException. An unrecognised componentType leaves all four component fields
        /// null. The string checks are case-sensitive.
        /// </summary>
        public VSM_SR(string xmlPath, Object requestComponent, string componentType, int maxResults)
        {
            // definition of variable member components
            this.maxResults = maxResults;
            // Term id numbering starts from zero for each instance.
            queryTermIDCounter = 0;
            matchTermIDCounter = 0;
            this.xmlPath = xmlPath;

            // creation of variable member components
            if (componentType.Equals("SystemComp"))
            {
                systemTLComp = (SystemTermListComp)requestComponent;
            }
            else if (componentType.Equals("UseCaseComp"))
            {
                useCaseTLComp = (UseCaseTermListComp)requestComponent;
            }
            else if (componentType.Equals("ActionComp"))
            {
                actionTLCompList = (ArrayList)requestComponent;
            }
            else if (componentType.Equals("ServiceReqComp"))
            {
                serviceReqComp = (ServiceReqComp)requestComponent;
            }
            
        }
        /// <summary>
        /// Adds a document to our library of documents and directories
        /// </summary>
        /// <param name="dockey">Doc name</param>
        /// <param name="documentstring">Doc contents</param>
        public void AddDocument(String dockey, String documentstring)
        {
            // A key that is already stored keeps its Document and is not counted again in
            // allWordsTemp, but its words are still posted to the word index below.
            Document doc = LoadDoc(dockey);
            int ctr;
            Object o;
            if (doc == null)
            {
                // Built from the text alone; the query overload below passes an empty string and a
                // prepared term table instead.
                doc = new Document(dockey, documentstring, null);
                // The query is kept out of the document-frequency counts, so term weights depend
                // on the service descriptions only.
                if (dockey != "query")
                {
                    // doc.words is a Hashtable, so each word appears once per document and its
                    // counter grows by at most one per document: it counts documents containing
                    // the word, not occurrences.
                    foreach (String word in doc.words.Keys)
                    {
                        ctr = 0;
                        o = allWordsTemp[word];
                        if (o == null)
                        {
                            ctr = 1;
                        }
                        else
                        {
                            ctr = (int)o;
                            ctr++;
                        }
                        allWordsTemp[word] = ctr;
                    }
                }
                SaveDoc(dockey, doc);
            }

            // Add doc's words to the word lookup by word
            WordIndex wordindex;
            // Posts the document's weight for each word into that word's WordIndex under dockey.
            // Adding the same key again overwrites the earlier weight rather than adding to it.
            foreach (String word in doc.words.Keys)
            {
                wordindex = LoadWord(word);
                if (wordindex == null)
                {
                    wordindex = new WordIndex();
                }
                wordindex.documents[dockey] = doc.words[word];
                SaveWord(word, wordindex);
            }
        }

        /// <summary>
        /// Adds the already prepared query terms as a document to our library of documents and directories
        /// </summary>
        /// <param name="dockey">Doc name</param>
        /// <param name="queryTerms">Query terms</param>
        public void AddDocument(String dockey, Hashtable queryTerms)
        {
            // Only the first call for a key builds the Document and replaces stemmedQueryTerms; a
            // repeated key keeps the table from that first call.
            Document doc = LoadDoc(dockey);
            if (doc == null)
            {
                doc = new Document(dockey, "", queryTerms);
                SaveDoc(dockey, doc);
                stemmedQueryTerms = doc.stemmedQueryTerms; // used for later lookup purposes
            }

            // Add doc's words to the word lookup by word
            WordIndex wordindex;
            foreach (String word in doc.words.Keys)
            {
                wordindex = LoadWord(word);
                if (wordindex == null)
                {
                    wordindex = new WordIndex();
                }
                wordindex.documents[dockey] = doc.words[word];
                SaveWord(word, wordindex);
            }
        }
        /// <summary>
        /// Scores a plain-text query against each service. The query and each service are indexed,
        /// ReIndex and MostSimilarToInitial run, and then words, docs and matchTerms are emptied
        /// whole before the next service. No GlobalTermWeighting call happens here, so
        /// IndexDocument uses whatever allWords holds.
        /// </summary>
        private void CalculateScore(SortedList serviceDescriptions, string queryTerms, string componentType, string attributeType)
        {
            string s = "";

            // Add the query as a document
            if (!queryTerms.Equals(String.Empty)) AddDocument("query", queryTerms);

            // Index the other document(s)
            int i;
            // An empty query string adds no query document, and MostSimilarToInitial then returns
            // without recording a score.
            for (i = 0; i < serviceDescriptions.Count; i++)
            {
                if (!serviceDescriptions.GetByIndex(i).ToString().Equals(String.Empty)) AddDocument(serviceDescriptions.GetKey(i).ToString(), serviceDescriptions.GetByIndex(i).ToString());
                // Service keys are parsed as Int64 after trimming, so a key that is not an integer
                // makes Convert.ToInt64 throw FormatException.
                s = serviceDescriptions.GetKey(i).ToString().Trim();

                // Do the relativity calculations
                ReIndex(Convert.ToInt64(s), componentType, attributeType);
                MostSimilarToInitial("query", Convert.ToInt64(s), componentType, attributeType);

                words.Clear();
                docs.Clear();

                matchTerms.Clear();
            }
            // Folds this pass's positive scores into the running totals, then empties the per-pass
            // table so the next attribute starts from nothing.
            AddUpOverallScoreForQueryElements();

            scoreValuesInitial.Clear();
        }
        /// <summary>
        /// Runs in two phases. First every non-empty description is indexed only to count document
        /// frequencies, which GlobalTermWeighting turns into allWords weights. Then the index is
        /// emptied and rebuilt with the query, and each service in turn is added, scored against
        /// the query and removed again, so only one service sits beside the query during each
        /// ReIndex.
        /// </summary>
        private void CalculateScore(SortedList serviceDescriptions, Hashtable queryTerms, string componentType, string attributeType)
        {
            // Starts from empty indexes, since the tables may hold data from an earlier
            // attribute.
            words.Clear();
            docs.Clear();
            TermWeighting tw = new TermWeighting();
            string s = "";

            // builds a document library with all available documents (=service descriptions)
            int i;
            for (i = 0; i < serviceDescriptions.Count; i++)
            {
                // This first loop exists to fill allWordsTemp through AddDocument; the document
                // and word entries it creates are thrown away below.
                if (!serviceDescriptions.GetByIndex(i).ToString().Equals(String.Empty)) AddDocument(serviceDescriptions.GetKey(i).ToString(), serviceDescriptions.GetByIndex(i).ToString());
            }

            // noOfDocs is the full list size, including any entry whose empty text was skipped by
            // the loop above.
            GlobalTermWeighting(serviceDescriptions.Count);

            // allWordsTemp is cleared because the second loop's AddDocument calls count every
            // description again; the counts that matter now live on as weights in allWords.
            allWordsTemp.Clear();
            words.Clear();
            docs.Clear();

            // Add the query as a document
            if (queryTerms.Count > 0) AddDocument("query", queryTerms);

            // Index the other document(s)
            for (i = 0; i < serviceDescriptions.Count; i++)
            {
                // With no query terms no "query" document exists, so MostSimilarToInitial below
                // returns early and no service gets a score in this pass.
                if (!serviceDescriptions.GetByIndex(i).ToString().Equals(String.Empty)) AddDocument(serviceDescriptions.GetKey(i).ToString(), serviceDescriptions.GetByIndex(i).ToString());
                s = serviceDescriptions.GetKey(i).ToString().Trim();

                // Do the relativity calculations
                ReIndex(Convert.ToInt64(s), componentType, attributeType);
                // Reads the query's relatives built by ReIndex and records the query's score for
                // this service in scoreValuesInitial.
                MostSimilarToInitial("query", Convert.ToInt64(s), componentType, attributeType);

                // Drops the whole index entry of each word this service used, and the service's
                // document, before the next service is indexed.
                foreach (String word in LoadDoc(serviceDescriptions.GetKey(i).ToString()).words.Keys)
                {
                    words.Remove("word-" + word);
                }
                docs.Remove("doc-" + serviceDescriptions.GetKey(i).ToString());
                // matchTerms has already been written out by ReIndex for this service, so it is
                // emptied for the next one.
                matchTerms.Clear();
            }
            AddUpOverallScoreForQueryElements();

            // Clears the per-pass tables so the next attribute starts without this attribute's
            // counts, weights or scores; only overallScoreValuesInitial carries over.
            scoreValuesInitial.Clear();
            allWordsTemp.Clear();
            allWords.Clear();
            weightedWordsDone.Clear();
        }

        /// <summary>
        /// Turns each word's document count into a weight with
        /// ProbInverseDocumentFrequency(noOfDocs, count) and stores it in allWords as a double,
        /// which IndexDocument multiplies into each word's raw score. Words already in allWords but
        /// absent from allWordsTemp keep their previous weight.
        /// </summary>
        private void GlobalTermWeighting(int noOfDocs)
        {
            TermWeighting tw = new TermWeighting();
            int numbOfDocsForTerm;
            double invert;

            foreach (String word in allWordsTemp.Keys)
            {
                numbOfDocsForTerm = Convert.ToInt32(allWordsTemp[word]);
                invert = tw.ProbInverseDocumentFrequency(noOfDocs, numbOfDocsForTerm);
                allWords[word] = (double)invert;

            }
        }
        /// <summary>
        /// Adds each positive score of the current pass to the service's running total in
        /// overallScoreValuesInitial. Zero and negative scores are skipped, so a service recorded
        /// as 0 by MostSimilarToInitial never gets a total entry. Example: a total of 0.9 for key
        /// "12" and a pass score of 0.6 leave 1.5.
        /// </summary>
        private void AddUpOverallScoreForQueryElements()
        {
            double dScore;
            double lScore;
            Object oScore;

            foreach (Object obj in scoreValuesInitial.Keys)
            {
                dScore = 0;
                lScore = Convert.ToDouble(scoreValuesInitial[obj]);
                oScore = overallScoreValuesInitial[obj];
                if (lScore > 0)
                {
                    if (oScore == null)
                    {
                        dScore = lScore;
                        overallScoreValuesInitial.Add(obj, dScore);
                    }
                    else
                    {
                        // The total is replaced by removing the key and adding it again with the
                        // new sum.
                        dScore = (double)oScore;
                        dScore += lScore;
                        overallScoreValuesInitial.Remove(obj);
                        overallScoreValuesInitial.Add(obj, dScore);
                    }
                }
            }
        }
        // Rebuilds the relatives of all indexed documents and writes the matched terms for the current service
        public void ReIndex(Int64 currentServiceId, string componentType, string attributeType)
        {
            Object o;
            Document doc;

            // Reset the relatives list
            foreach (Object obj in docs.Values)
            {
                o = obj;
                if (o is Document)
                {
                    doc = (Document)o;
                    // Every document's relatives are emptied before any is rebuilt, because
                    // IndexDocument adds onto existing values and stale sums would inflate the new
                    // scores.
                    doc.relatives.Clear();
                    relativesHelp.Clear();
                }
            }


            // Look through all information in the directory and calculate the words
            foreach (Object obj in docs.Values)
            {
                o = obj;
                if (o is Document)
                {
                    doc = (Document)o;
                    // Each top-level call starts with fresh restrictwords and restrictdocs tables,
                    // depth 1 and relativeScore 1, so words and documents visited while indexing
                    // one document are not skipped when indexing the next.
                    IndexDocument(doc, doc.relatives, relativesHelp, new Hashtable(), new Hashtable(), 1, 1, currentServiceId, componentType, attributeType);
                }
            }

            // A new writer is made on each call; the term id counters are passed in and read back
            // so its ids continue from the previous pass.
            WriteMatchedServices xw = new WriteMatchedServices(xmlPath);
            // Nothing is written when no query word matched this service. Only SystemComp,
            // UseCaseComp and ActionComp are handled, so any other component type writes nothing
            // here.
            if (matchTerms.Count > 0)
            {
                if (componentType.Equals("SystemComp"))
                {
                    xw.AssignTermIDCounter(queryTermIDCounter, matchTermIDCounter);
                    // Requirement attributes are written with currentReqID; every other attribute
                    // is written with requirement id 0.
                    if (attributeType.Equals("FunctReq") || attributeType.Equals("NonFunctReq")) xw.WriteSystemCompToXml(matchTerms, attributeType, currentServiceId, currentReqID);
                    else xw.WriteSystemCompToXml(matchTerms, attributeType, currentServiceId, 0);
                    queryTermIDCounter = xw.GetQueryTermIDCounter();
                    matchTermIDCounter = xw.GetMatchTermIDCounter();
                }
                else if (componentType.Equals("UseCaseComp"))
                {
                    xw.AssignTermIDCounter(queryTermIDCounter, matchTermIDCounter);
                    if (attributeType.Equals("FunctReq") || attributeType.Equals("NonFunctReq")) xw.WriteUseCaseCompToXml(matchTerms, attributeType, currentServiceId, currentReqID);
                    else xw.WriteUseCaseCompToXml(matchTerms, attributeType, currentServiceId, 0);
                    queryTermIDCounter = xw.GetQueryTermIDCounter();
                    matchTermIDCounter = xw.GetMatchTermIDCounter();
                }
                else if (componentType.Equals("ActionComp"))
                {
                    xw.AssignTermIDCounter(queryTermIDCounter, matchTermIDCounter);
                    // Action matches also carry currentActionID, which the action Match* methods
                    // set before scoring each action's attributes.
                    if (attributeType.Equals("FunctReq") || attributeType.Equals("NonFunctReq")) xw.WriteActionCompToXml(matchTerms, attributeType, currentServiceId, currentActionID, currentReqID);
                    else xw.WriteActionCompToXml(matchTerms, attributeType, currentServiceId, currentActionID, 0);
                    queryTermIDCounter = xw.GetQueryTermIDCounter();
                    matchTermIDCounter = xw.GetMatchTermIDCounter(); 
                }  
            }
        }
      
        /// <summary>
        /// Empties the relatives table of every indexed Document and leaves relativesHelp and the
        /// word index as they are.
        /// </summary>
        public void ReIndex()
        {
            Object o;
            Document doc;

            // Reset the relatives list
            foreach (Object obj in docs.Values)
            {
                o = obj;
                if (o is Document)
                {
                    doc = (Document)o;
                    doc.relatives.Clear();
                }
            }

            foreach (Object obj in docs.Values)
            {
                o = obj;
                if (o is Document)
                {
                    doc = (Document)o;
                }
            }
        }
        // Builds the list of documents that share words with the current document/word
        private double IndexDocument(Document parent, Hashtable relatives, Hashtable relativesHelp, Hashtable restrictwords, Hashtable restrictdocs, double relativeScore, int depth, long currentServiceId, string componentType, string attributeType)
        {
            // Works in three steps. First it weights every word of parent (raw score times its
            // allWords weight when one exists) and notes the largest weight. Next it adds each
            // word's weight, divided by that maximum, to relatives for every other document
            // sharing the word. Finally it recurses into those documents with the same tables.
            // Every path returns 0; the results are left in relatives, relativesHelp and
            // matchTerms.
            double maxWeightScore = 0;
            Object obj1;
            // weightedWords is a field, so a recursive call clears it; the parent's loops finish
            // before recursion starts, so they never read a child's values.
            weightedWords.Clear();

            /* Find the maximum term score */
            foreach (String word in parent.words.Keys)
            {
                obj1 = parent.words[word];
               
                // Document.words values have to be boxed doubles, or this cast throws
                // InvalidCastException.
                double score = (double)obj1;

                // Example: raw score 2.0 and weight 0.5 give 1.0. A weight of exactly 0 gives 0.1
                // instead of 0, and a word with no weight entry keeps 2.0.
                if (allWords[word] != null)
                {
                    if (Convert.ToDouble(allWords[word]) != 0) score = score * (double) allWords[word];
                    else score = 0.1;
                }
                // Example: raw 3.0 times a weight of -0.2 gives -0.6, which is replaced by 0.1.
                if (score < 0) score = 0.1; // otherwise some would receive bad value and mess up the calculation
                if (score > maxWeightScore) maxWeightScore = score;
                weightedWords[word] = score;
            }
            
            /* Process each weighted word in this document */
            foreach (String word in parent.words.Keys)
            {
                // restrictwords is shared down the recursion, so each word is handled once per
                // top-level call, by the first document that reaches it.
                if (restrictwords[word] != null) continue;
                restrictwords[word] = word;

                WordIndex wordindex = LoadWord(word);
                // A word with no postings is skipped, though it has already been marked in
                // restrictwords.
                if (wordindex == null || wordindex.documents.Count == 0) continue;

                double score = (double)weightedWords[word];
                // Scales the weight so the document's strongest word counts 1.0. Example: query
                // weights 1.0 and 0.5 with a maximum of 1.0 stay 1.0 and 0.5, and a service
                // containing both words ends up with relatives 1.5.
                double weightedScore = score / maxWeightScore;

                foreach (String dockey in wordindex.documents.Keys)
                {
                    // A document is never recorded as its own relative.
                    if (dockey.Equals(parent.dockey)) continue;

                    // Add to the list of services found with respective weights
                    Object rel = relatives[dockey];
                    // Adds onto any earlier total, so a document sharing several words gets the
                    // sum of their normalized weights.
                    relatives[dockey] = weightedScore + (rel != null ? (double)rel : 0);

                    // When a non-query parent shares a word with the query, the parent's own
                    // normalized weight for that word is summed in relativesHelp under the
                    // parent's key.
                    if (dockey.Equals("query"))
                    {
                        Object relH = relativesHelp[parent.dockey];
                        relativesHelp[parent.dockey] = weightedScore + (relH != null ? (double)relH : 0);
                    }

                    // Store the match terms and the respective values for later display purposes
                    if (parent.dockey.Equals("query"))
                    {
                        // Only the query's own words are recorded as matched terms, one SingleTerm
                        // per word and related document, with the weight rounded to four places.
                        SingleTerm smt = new SingleTerm();
                        // qt is used without a null check, so every word of the query document
                        // needs an entry in stemmedQueryTerms.
                        ClassComponents.QueryTerm qt = (QueryTerm)stemmedQueryTerms[word];

                        // Expanded terms are grouped under the term they came from. For example, a
                        // query word "invoice" expanded from "bill" with weight 0.5 is appended to
                        // matchTerms["bill"] with TermValue "invoice", MatchValue 0.5 and
                        // RefTermValue "bill".
                        if (qt.RefTermValue != null)
                        {
                            if (matchTerms.ContainsKey(qt.RefTermValue))
                            {
                                ArrayList mList = (ArrayList)matchTerms[qt.RefTermValue];

                                smt.TermValue = qt.TermValue;
                                smt.MatchValue = Math.Round(weightedScore, 4);
                                smt.RefTermValue = qt.RefTermValue;
                                smt.ExpType = qt.ExpType;

                                mList.Add(smt);

                                // The list was already changed in place; removing and re-adding
                                // the key stores the same list object again.
                                matchTerms.Remove(qt.RefTermValue);
                                matchTerms.Add(qt.RefTermValue, mList);
                            }
                            else
                            {
                                smt.TermValue = qt.TermValue;
                                smt.MatchValue = Math.Round(weightedScore, 4);
                                smt.RefTermValue = qt.RefTermValue;
                                smt.ExpType = qt.ExpType;

                                ArrayList mList = new ArrayList();
                                mList.Add(smt);

                                matchTerms.Add(qt.RefTermValue, mList);

                                
                            }
                        }
                        else
                        {
                            // Unexpanded terms are grouped under their own value, marked
                            // "original", with RefTermValue set to the term itself.
                            if (matchTerms.ContainsKey(qt.TermValue))
                            {
                                ArrayList mList = (ArrayList)matchTerms[qt.TermValue];

                                smt.TermValue = qt.TermValue;
                                smt.MatchValue = Math.Round(weightedScore, 4);
                                smt.RefTermValue = qt.TermValue;
                                smt.ExpType = "original";

                                mList.Add(smt);

                                matchTerms.Remove(qt.TermValue);
                                matchTerms.Add(qt.TermValue, mList);

                            }
                            else
                            {
                                smt.TermValue = qt.TermValue;
                                smt.MatchValue = Math.Round(weightedScore, 4);
                                smt.RefTermValue = qt.TermValue;
                                smt.ExpType = "original";

                                ArrayList mList = new ArrayList();
                                mList.Add(smt);

                                matchTerms.Add(qt.TermValue, mList);
                            }
                        }
                    }
                }
            }
            
            /** Recurse into the related documents that aren't this one, up to a depth of nine levels **/
            if (depth >= 9) return 0;
            // Keys are copied first because the recursive calls add to relatives, and a Hashtable
            // cannot change while it is enumerated. Top-level calls start at depth 1, so the ninth
            // level returns above without recursing.
            ArrayList keys = new ArrayList(relatives.Keys);
            foreach (Object obj in keys)
            {
                String dockey = (String)obj;
                // restrictdocs is shared down the recursion, so each document is descended into at
                // most once per top-level call.
                if (restrictdocs[dockey] != null) continue;
                restrictdocs[dockey] = dockey;

                Document doc = LoadDoc(dockey);
                if (doc == parent) continue;

                // The same relatives table is passed down, so words of related documents add to
                // the top-level document's relatives rather than their own.
                IndexDocument(doc, relatives, relativesHelp, restrictwords, restrictdocs, relativeScore / 2, depth + 1, currentServiceId, componentType, attributeType);
            }
            return 0;
        }
        /// <summary>
        /// service matching for selected service to all other services - service similarity
        /// </summary>
        public void MostSimilarToInitial(String dockey, long currentServiceId, string componentType, string attributeType)
        {
            // Turns the query's relatives into per-pass scores, adding each related document key
            // to scoreValuesInitial with its summed weight. A missing query document adds nothing,
            // and a query with no relatives records 0 under currentServiceId, which
            // AddUpOverallScoreForQueryElements later skips.
            Document doc = (Document)LoadDoc(dockey);
            if (doc == null) return;
            SortedList relSimilarities = new SortedList();

            if (doc.relatives.Count > 0)
            {
                String silo = "";
                foreach (DictionaryEntry rel in doc.relatives)
                {
                    double s = (double)rel.Value;
                    // relSimilarities is keyed by score, so it is ordered by ascending score, and
                    // two documents with the same score keep only the one enumerated last.
                    relSimilarities[s] = rel.Key;
                }

                for (int i = 0; i < relSimilarities.Count; i++)
                {
                    // Key and value swap back here: the document key becomes the key and the score
                    // the value.
                    scoreValuesInitial.Add(relSimilarities.GetByIndex(i), relSimilarities.GetKey(i));
                }

                // Start at the back with the largest score and walk backwards through the list
                for (int i = relSimilarities.Count - 1; i >= 0; i--)
                {
                    String key = (String)relSimilarities.GetByIndex(i);
                    silo = relSimilarities.GetKey(i) + "";
                }
            }
            else
            {
                double distVal = 0;
                // This entry is keyed by a long, while entries from relatives use string document
                // keys.
                scoreValuesInitial.Add(currentServiceId, distVal);
            }
        }
        /// <summary>
        /// Same score extraction as MostSimilarToInitial, but it writes to scoreValues, ignores
        /// serviceID and adds nothing when the document has no relatives.
        /// </summary>
        public void MostSimilarTo(String dockey, int serviceID)
        {
            Document doc = LoadDoc(dockey);
            if (doc == null) return;

            SortedList relSimilarities = new SortedList();
            if (doc.relatives.Count > 0)
            {
                foreach (DictionaryEntry rel in doc.relatives)
                {
                    double s = (double)rel.Value;
                    relSimilarities[s] = rel.Key;

                }
                for (int i = 0; i < relSimilarities.Count; i++)
                {
                    scoreValues.Add(relSimilarities.GetByIndex(i), relSimilarities.GetKey(i));
                }

                // Start at the back with the largest score and walk backwards through the list
                for (int i = relSimilarities.Count - 1; i >= 0; i--)
                {
                    String key = (String)relSimilarities.GetByIndex(i);
                    string silo = relSimilarities.GetKey(i) + "";
                }
            }
        }
        /// <summary>
        /// Scores the system component's name, its Other text and each selected requirement
        /// description against the services in the detailed file. Each attribute gets its own
        /// CalculateScore pass, so per-service totals add up across attributes in
        /// overallScoreValuesInitial. systemTLComp has to be set, which means the instance was
        /// built with "SystemComp". With multipleQueries false the totals are normalized and
        /// written at the end; with true they are left in overallScoreValuesInitial.
        /// </summary>
        public void MatchSystemCompToServices(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr, bool multipleQueries)
        {
            // registryGran is passed to GetServiceProperty below, whose returned names are read as
            // child elements of each service's Description.
            GranularityManager granManager = new GranularityManager("UseCase");
            granManager.DecomposeRequired();
            string registryGran = granManager.getRegistryGranularity();
            LookupGranularity lookup = new LookupGranularity();

            Hashtable breadCrumbTrail;
            
            // SystemComp
            if (systemTLComp.SystemName != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(systemTLComp.SystemName);
                // The system name is scored against each service's ServiceGoal text.
                serviceDescriptions = SelectServiceAttributeFromXml("ServiceGoal");
                CalculateScore(serviceDescriptions, breadCrumbTrail, "SystemComp", "SystemName");
            }
            if (systemTLComp.Other != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(systemTLComp.Other);
                // The Other text is scored against each service's Miscellanous element.
                serviceDescriptions = SelectServiceAttributeFromXml("Miscellanous");
                CalculateScore(serviceDescriptions, breadCrumbTrail, "SystemComp", "Other");
            }
            if (selectedFReqsDescr != null)
            {
                for (int i = 0; i < selectedFReqsDescr.Count; i++)
                {
                    FunctReqComp functReq = (FunctReqComp)selectedFReqsDescr[i];
                    // currentReqID is set before CalculateScore because ReIndex writes it with
                    // every match for this requirement.
                    currentReqID = functReq.FunctReqID;
                    breadCrumbTrail = CollectAllQueryTermsForAttribute(functReq.Description);
                    ArrayList registryServices = new ArrayList();
                    // The element names are fetched again for each requirement. Each name gives a
                    // separate CalculateScore pass, so a service matched in several elements sums
                    // all of them.
                    registryServices = lookup.GetServiceProperty("System", registryGran, "RequirementDescription");
                    HttpContext context = HttpContext.Current;
                    if (registryServices != null && registryServices.Count > 0)
                    {
                        for (int j = 0; j < registryServices.Count; j++)
                        {
                            serviceDescriptions = SelectServiceAttributeFromXml(registryServices[j].ToString());
                            CalculateScore(serviceDescriptions, breadCrumbTrail, "SystemComp", "FunctReq");
                        }
                    }
                }
            }
            if (selectedNFReqsDescr != null)
            {
                for (int i = 0; i < selectedNFReqsDescr.Count; i++)
                {
                    NonFunctReqComp nonFunctReq = (NonFunctReqComp)selectedNFReqsDescr[i];
                    currentReqID = nonFunctReq.NonFunctReqID;
                    breadCrumbTrail = CollectAllQueryTermsForAttribute(nonFunctReq.Description);
                    ArrayList registryServices = new ArrayList();
                    registryServices = lookup.GetServiceProperty("System", registryGran, "RequirementDescription");
                    HttpContext context = HttpContext.Current;
                    if (registryServices != null && registryServices.Count > 0)
                    {
                        for (int j = 0; j < registryServices.Count; j++)
                        {
                            serviceDescriptions = SelectServiceAttributeFromXml(registryServices[j].ToString());
                            CalculateScore(serviceDescriptions, breadCrumbTrail, "SystemComp", "NonFunctReq");
                        }
                    }
                }
            }
           
            // Normalization runs once, after every attribute, because it filters on the summed
            // totals.
            if(!multipleQueries)
            {
                NormalizeServiceScores();
            }
          
        }
        /// <summary>
        /// Differs from MatchSystemCompToServices in reading all of each service's Description
        /// children as one text, once, at the start, and scoring every attribute against that same
        /// text. GetServiceProperty is still called for each requirement, but its result only
        /// decides whether that requirement is scored.
        /// </summary>
        public void MatchSystemCompToServicesFreeSearch(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr, bool multipleQueries)
        {
            GranularityManager granManager = new GranularityManager("UseCase");
            granManager.DecomposeRequired();
            string registryGran = granManager.getRegistryGranularity();
            LookupGranularity lookup = new LookupGranularity();

            Hashtable breadCrumbTrail;
            // Loaded once; CalculateScore does not change serviceDescriptions, so every pass below
            // reuses it and NormalizeServiceScores checks totals against it.
            serviceDescriptions = SelectAllServiceAttributesFromXml();

            // SystemComp
            if (systemTLComp.SystemName != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(systemTLComp.SystemName);
                CalculateScore(serviceDescriptions, breadCrumbTrail, "SystemComp", "SystemName");
            }
            if (systemTLComp.Other != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(systemTLComp.Other);
                CalculateScore(serviceDescriptions, breadCrumbTrail, "SystemComp", "Other");
            }
            if (selectedFReqsDescr != null)
            {
                for (int i = 0; i < selectedFReqsDescr.Count; i++)
                {
                    FunctReqComp functReq = (FunctReqComp)selectedFReqsDescr[i];
                    currentReqID = functReq.FunctReqID;
                    breadCrumbTrail = CollectAllQueryTermsForAttribute(functReq.Description);
                    ArrayList registryServices = new ArrayList();
                    registryServices = lookup.GetServiceProperty("System", registryGran, "RequirementDescription");
                    HttpContext context = HttpContext.Current;
                    if (registryServices != null && registryServices.Count > 0)
                    {
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "SystemComp", "FunctReq");
                    }
                }
            }
            if (selectedNFReqsDescr != null)
            {
                for (int i = 0; i < selectedNFReqsDescr.Count; i++)
                {
                    NonFunctReqComp nonFunctReq = (NonFunctReqComp)selectedNFReqsDescr[i];
                    currentReqID = nonFunctReq.NonFunctReqID;
                    breadCrumbTrail = CollectAllQueryTermsForAttribute(nonFunctReq.Description);
                    ArrayList registryServices = new ArrayList();
                    registryServices = lookup.GetServiceProperty("System", registryGran, "RequirementDescription");
                    HttpContext context = HttpContext.Current;
                    if (registryServices != null && registryServices.Count > 0)
                    {
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "SystemComp", "NonFunctReq");
                    }
                }
            }
            if (!multipleQueries)
            {
                NormalizeServiceScores();
            }
        }
        /// <summary>
        /// Applies the pattern of MatchSystemCompToServices to a use case. The name, actors,
        /// precis, problem statement, assumptions, preconditions, success end, Other and the
        /// selected requirements each get their own passes, scored against fixed elements or
        /// against the element names GetServiceProperty returns. useCaseTLComp has to be set, which
        /// means the instance was built with "UseCaseComp".
        /// </summary>
        public void MatchUseCaseCompToServices(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr, bool multipleQueries)
        {
            GranularityManager granManager = new GranularityManager("UseCase");
            granManager.DecomposeRequired();
            string registryGran = granManager.getRegistryGranularity();
            LookupGranularity lookup = new LookupGranularity();

            Hashtable breadCrumbTrail;
            // UseCaseComp
            if (useCaseTLComp.UseCaseName != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.UseCaseName);
                serviceDescriptions = SelectServiceAttributeFromXml("ServiceGoal");
                CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "UseCaseName");
            }
            if (useCaseTLComp.Actors != null)
            {
                // The actors' ActorName lists are appended into one list and scored as a single
                // query against the ServiceConsumers element.
                ArrayList actors = new ArrayList();
                for (int i = 0; i < useCaseTLComp.Actors.Count; i++)
                {
                    ActorTermList actorComp = (ActorTermList)useCaseTLComp.Actors[i];
                    ArrayList help = actorComp.ActorName;
                    actors.AddRange(help);
                }
                breadCrumbTrail = CollectAllQueryTermsForAttribute(actors);
                // ServiceConsumers is read with the nested reader, which joins the texts of its
                // child nodes into one value per service.
                serviceDescriptions = SelectServiceNestedAttributeFromXml("ServiceConsumers");
                CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "Actors");
            }
            if (useCaseTLComp.Precis != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.Precis);
                ArrayList registryServices = new ArrayList();
                // Each element name returned for Precis is read and scored in a pass of its own.
                registryServices = lookup.GetServiceProperty("UseCase", registryGran, "Precis");
                HttpContext context = HttpContext.Current;
                if (registryServices != null && registryServices.Count > 0)
                {
                    for (int i = 0; i < registryServices.Count; i++)
                    {
                        serviceDescriptions = SelectServiceAttributeFromXml(registryServices[i].ToString());
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "Precis");
                    }
                }
            }
            if (useCaseTLComp.ProblemStmt != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.ProblemStmt);
                ArrayList registryServices = new ArrayList();
                registryServices = lookup.GetServiceProperty("UseCase", registryGran, "ProblemStatement");
                HttpContext context = HttpContext.Current;
                if (registryServices != null && registryServices.Count > 0)
                {
                    for (int i = 0; i < registryServices.Count; i++)
                    {
                        serviceDescriptions = SelectServiceAttributeFromXml(registryServices[i].ToString());
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "ProblemStmt");
                    }
                }
            }
            if (useCaseTLComp.Assumptions != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.Assumptions);
                ArrayList registryServices = new ArrayList();
                registryServices = lookup.GetServiceProperty("UseCase", registryGran, "Assumptions");
                HttpContext context = HttpContext.Current;
                if (registryServices != null && registryServices.Count > 0)
                {
                    for (int i = 0; i < registryServices.Count; i++)
                    {
                        serviceDescriptions = SelectServiceAttributeFromXml(registryServices[i].ToString());
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "Assumptions");
                    }
                }
            }
            if (useCaseTLComp.Preconditions != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.Preconditions);
                // Preconditions are scored against the PreConditions element.
                serviceDescriptions = SelectServiceAttributeFromXml("PreConditions");
                CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "Preconditions");
            }
            if (useCaseTLComp.SuccessEnd != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.SuccessEnd);
                // SuccessEnd is scored against the PostConditions element.
                serviceDescriptions = SelectServiceAttributeFromXml("PostConditions");
                CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "SuccessEnd");
            }
            if (useCaseTLComp.FailedEnd != null)
            {
            }
            if (useCaseTLComp.Trigger != null)
            {
            }
            if (useCaseTLComp.Other != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.Other);
                serviceDescriptions = SelectServiceAttributeFromXml("Miscellanous");
                CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "Other");
            }
            if (selectedFReqsDescr != null)
            {
                for (int i = 0; i < selectedFReqsDescr.Count; i++)
                {
                    FunctReqComp functReq = (FunctReqComp)selectedFReqsDescr[i];
                    // currentReqID is set before scoring so the writer records which requirement
                    // produced these matches.
                    currentReqID = functReq.FunctReqID;
                    breadCrumbTrail = CollectAllQueryTermsForAttribute(functReq.Description);
                    ArrayList registryServices = new ArrayList();
                    registryServices = lookup.GetServiceProperty("UseCase", registryGran, "RequirementDescription");
                    HttpContext context = HttpContext.Current;
                    if (registryServices != null && registryServices.Count > 0)
                    {
                        for (int j = 0; j < registryServices.Count; j++)
                        {
                            serviceDescriptions = SelectServiceAttributeFromXml(registryServices[j].ToString());
                            CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "FunctReq");
                        }
                    }
                }
            }
            if (selectedNFReqsDescr != null)
            {
                for (int i = 0; i < selectedNFReqsDescr.Count; i++)
                {
                    NonFunctReqComp nonFunctReq = (NonFunctReqComp)selectedNFReqsDescr[i];
                    currentReqID = nonFunctReq.NonFunctReqID;
                    breadCrumbTrail = CollectAllQueryTermsForAttribute(nonFunctReq.Description);
                    ArrayList registryServices = new ArrayList();
                    registryServices = lookup.GetServiceProperty("UseCase", registryGran, "RequirementDescription");
                    HttpContext context = HttpContext.Current;
                    if (registryServices != null && registryServices.Count > 0)
                    {
                        for (int j = 0; j < registryServices.Count; j++)
                        {
                            serviceDescriptions = SelectServiceAttributeFromXml(registryServices[j].ToString());
                            CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "NonFunctReq");
                        }
                    }
                }
            }

            if (!multipleQueries)
            {
                NormalizeServiceScores();
            }
        }
        /// <summary>
        /// Scores the same attributes as MatchUseCaseCompToServices, all against the joined
        /// Description text read once at the start. For precis, problem statement, assumptions and
        /// requirements, GetServiceProperty only decides whether that attribute is scored at all.
        /// </summary>
        public void MatchUseCaseCompToServicesFreeSearch(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr, bool multipleQueries)
        {
            GranularityManager granManager = new GranularityManager("UseCase");
            granManager.DecomposeRequired();
            string registryGran = granManager.getRegistryGranularity();
            LookupGranularity lookup = new LookupGranularity();

            Hashtable breadCrumbTrail;
            serviceDescriptions = SelectAllServiceAttributesFromXml();
            // UseCaseComp
            if (useCaseTLComp.UseCaseName != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.UseCaseName);
                CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "UseCaseName");
            }
            if (useCaseTLComp.Actors != null)
            {
                ArrayList actors = new ArrayList();
                for (int i = 0; i < useCaseTLComp.Actors.Count; i++)
                {
                    ActorTermList actorComp = (ActorTermList)useCaseTLComp.Actors[i];
                    ArrayList help = actorComp.ActorName;
                    actors.AddRange(help);
                }
                breadCrumbTrail = CollectAllQueryTermsForAttribute(actors);
                CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "Actors");
            }
            if (useCaseTLComp.Precis != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.Precis);
                ArrayList registryServices = new ArrayList();
                registryServices = lookup.GetServiceProperty("UseCase", registryGran, "Precis");
                HttpContext context = HttpContext.Current;
                if (registryServices != null && registryServices.Count > 0)
                {
                    CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "Precis");
                }
            }
            if (useCaseTLComp.ProblemStmt != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.ProblemStmt);
                ArrayList registryServices = new ArrayList();
                registryServices = lookup.GetServiceProperty("UseCase", registryGran, "ProblemStatement");
                HttpContext context = HttpContext.Current;
                if (registryServices != null && registryServices.Count > 0)
                {
                    CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "ProblemStmt");
                }
            }
            if (useCaseTLComp.Assumptions != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.Assumptions);
                ArrayList registryServices = new ArrayList();
                registryServices = lookup.GetServiceProperty("UseCase", registryGran, "Assumptions");
                HttpContext context = HttpContext.Current;
                if (registryServices != null && registryServices.Count > 0)
                {
                    CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "Assumptions");
                }
            }
            if (useCaseTLComp.Preconditions != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.Preconditions);
                CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "Preconditions");
            }
            if (useCaseTLComp.SuccessEnd != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.SuccessEnd);
                CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "SuccessEnd");
            }
            if (useCaseTLComp.FailedEnd != null)
            {
            }
            if (useCaseTLComp.Trigger != null)
            {
            }
            if (useCaseTLComp.Other != null)
            {
                breadCrumbTrail = CollectAllQueryTermsForAttribute(useCaseTLComp.Other);
                CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "Other");
            }
            if (selectedFReqsDescr != null)
            {
                for (int i = 0; i < selectedFReqsDescr.Count; i++)
                {
                    FunctReqComp functReq = (FunctReqComp)selectedFReqsDescr[i];
                    currentReqID = functReq.FunctReqID;
                    breadCrumbTrail = CollectAllQueryTermsForAttribute(functReq.Description);
                    ArrayList registryServices = new ArrayList();
                    registryServices = lookup.GetServiceProperty("UseCase", registryGran, "RequirementDescription");
                    HttpContext context = HttpContext.Current;
                    if (registryServices != null && registryServices.Count > 0)
                    {
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "FunctReq");
                    }
                }
            }
            if (selectedNFReqsDescr != null)
            {
                for (int i = 0; i < selectedNFReqsDescr.Count; i++)
                {
                    NonFunctReqComp nonFunctReq = (NonFunctReqComp)selectedNFReqsDescr[i];
                    currentReqID = nonFunctReq.NonFunctReqID;
                    breadCrumbTrail = CollectAllQueryTermsForAttribute(nonFunctReq.Description);
                    ArrayList registryServices = new ArrayList();
                    registryServices = lookup.GetServiceProperty("UseCase", registryGran, "RequirementDescription");
                    HttpContext context = HttpContext.Current;
                    if (registryServices != null && registryServices.Count > 0)
                    {
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "UseCaseComp", "NonFunctReq");
                    }
                }
            }

            if (!multipleQueries)
            {
                NormalizeServiceScores();
            }
        }
        /// <summary>
        /// Loops over actionTLCompList and, for each action, scores its actors against
        /// ServiceConsumers, its NatLang text against LongServiceDescription, and each functional
        /// and non-functional requirement against ShortServiceDescription. actionTLCompList has to
        /// be set, which means the instance was built with "ActionComp".
        /// </summary>
        public void MatchActionCompToServices(bool multipleQueries)
        {
            GranularityManager granManager = new GranularityManager("UseCase_Action");
            granManager.DecomposeRequired();
            string registryGran = granManager.getRegistryGranularity();
            LookupGranularity lookup = new LookupGranularity();

            // ActionComp
            for (int j = 0; j < actionTLCompList.Count; j++)
            {
                Hashtable breadCrumbTrail;
                ActionTermListComp actionTLComp = (ActionTermListComp)actionTLCompList[j];
                // Set before any of this action's passes, so every match written during them
                // carries this action's id.
                currentActionID = actionTLComp.ActionID;
                // ActionComp
                if (actionTLComp.Actors != null)
                {
                    ArrayList actors = new ArrayList();
                    for (int i = 0; i < actionTLComp.Actors.Count; i++)
                    {
                        ActorTermList actorComp = (ActorTermList)actionTLComp.Actors[i];
                        ArrayList help = actorComp.ActorName;
                        actors.AddRange(help);
                    }
                    breadCrumbTrail = CollectAllQueryTermsForAttribute(actors);
                    serviceDescriptions = SelectServiceNestedAttributeFromXml("ServiceConsumers");
                    CalculateScore(serviceDescriptions, breadCrumbTrail, "ActionComp", "Actors");
                }
                if (actionTLComp.NatLang != null)
                {
                    breadCrumbTrail = CollectAllQueryTermsForAttribute(actionTLComp.NatLang);
                    // LongServiceDescription is read with the nested reader, so the texts of its
                    // child nodes are joined.
                    serviceDescriptions = SelectServiceNestedAttributeFromXml("LongServiceDescription");
                    // Written to XML under the attribute name ActionDescription, not NatLang.
                    CalculateScore(serviceDescriptions, breadCrumbTrail, "ActionComp", "ActionDescription");
                }
                if (actionTLComp.FunctReqs != null)
                {
                    for (int i = 0; i < actionTLComp.FunctReqs.Count; i++)
                    {
                        FunctReqComp functReq = (FunctReqComp)actionTLComp.FunctReqs[i];
                        currentReqID = functReq.FunctReqID;
                        breadCrumbTrail = CollectAllQueryTermsForAttribute(functReq.Description);
                        serviceDescriptions = SelectServiceAttributeFromXml("ShortServiceDescription");
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "ActionComp", "FunctReq");
                    }
                }
                if (actionTLComp.NonFunctReqs != null)
                {
                    for (int i = 0; i < actionTLComp.NonFunctReqs.Count; i++)
                    {
                        NonFunctReqComp nonFunctReq = (NonFunctReqComp)actionTLComp.NonFunctReqs[i];
                        currentReqID = nonFunctReq.NonFunctReqID;
                        breadCrumbTrail = CollectAllQueryTermsForAttribute(nonFunctReq.Description);
                        serviceDescriptions = SelectServiceAttributeFromXml("ShortServiceDescription");
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "ActionComp", "NonFunctReq");
                    }
                }
            }

            if (!multipleQueries)
            {
                NormalizeServiceScores();
            }
        }
        /// <summary>
        /// Does nothing when actionTLCompList is null. Otherwise it scores every action's
        /// attributes against the joined Description text read once, and normalizes only inside
        /// that branch.
        /// </summary>
        public void MatchActionCompToServicesFreeSearch(bool multipleQueries)
        {
            GranularityManager granManager = new GranularityManager("UseCase_Action");
            granManager.DecomposeRequired();
            string registryGran = granManager.getRegistryGranularity();
            LookupGranularity lookup = new LookupGranularity();


            // ActionComp
            if (actionTLCompList != null)
            {
                // Every action and attribute below is scored against this one list.
                serviceDescriptions = SelectAllServiceAttributesFromXml();

                for (int j = 0; j < actionTLCompList.Count; j++)
                {
                    Hashtable breadCrumbTrail;
                    ActionTermListComp actionTLComp = (ActionTermListComp)actionTLCompList[j];
                    currentActionID = actionTLComp.ActionID;
                    // ActionComp
                    if (actionTLComp.Actors != null)
                    {
                        ArrayList actors = new ArrayList();
                        for (int i = 0; i < actionTLComp.Actors.Count; i++)
                        {
                            ActorTermList actorComp = (ActorTermList)actionTLComp.Actors[i];
                            ArrayList help = actorComp.ActorName;
                            actors.AddRange(help);
                        }
                        breadCrumbTrail = CollectAllQueryTermsForAttribute(actors);
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "ActionComp", "Actors");
                    }
                    if (actionTLComp.NatLang != null)
                    {
                        breadCrumbTrail = CollectAllQueryTermsForAttribute(actionTLComp.NatLang);
                        CalculateScore(serviceDescriptions, breadCrumbTrail, "ActionComp", "ActionDescription");
                    }
                    if (actionTLComp.FunctReqs != null)
                    {
                        for (int i = 0; i < actionTLComp.FunctReqs.Count; i++)
                        {
                            FunctReqComp functReq = (FunctReqComp)actionTLComp.FunctReqs[i];
                            currentReqID = functReq.FunctReqID;
                            breadCrumbTrail = CollectAllQueryTermsForAttribute(functReq.Description);
                            CalculateScore(serviceDescriptions, breadCrumbTrail, "ActionComp", "FunctReq");
                        }
                    }
                    if (actionTLComp.NonFunctReqs != null)
                    {
                        for (int i = 0; i < actionTLComp.NonFunctReqs.Count; i++)
                        {
                            NonFunctReqComp nonFunctReq = (NonFunctReqComp)actionTLComp.NonFunctReqs[i];
                            currentReqID = nonFunctReq.NonFunctReqID;
                            breadCrumbTrail = CollectAllQueryTermsForAttribute(nonFunctReq.Description);
                            CalculateScore(serviceDescriptions, breadCrumbTrail, "ActionComp", "NonFunctReq");
                        }
                    }
                }

                if (!multipleQueries)
                {
                    NormalizeServiceScores();
                }
            }
        }
        /// <summary>
        /// Finishes a single-query run. It collects the ids to drop, those with no total and those
        /// whose total is below 0.8, and hands them to ProcessFile. The remaining totals are
        /// rounded, normalized with their mean and standard deviation, turned into capped
        /// percentages and written back, and the Basic version is then sorted and filtered.
        /// </summary>
        private void NormalizeServiceScores()
        {
            NodeDeleteManager ndm = new NodeDeleteManager("SR");
            // check whether there is a service with an overall value = 0 and delete it to free space
            ArrayList tempServiceList = new ArrayList();
            int i;
            string sId;
            Object hlp;
            // Only ids in the last loaded serviceDescriptions are checked for a missing total.
            for (i = 0; i < serviceDescriptions.Count; i++)
            {
                sId = serviceDescriptions.GetKey(i).ToString().Trim();
                // The lookup uses the untrimmed key, the same string AddDocument used as the
                // document key, so it finds the total MostSimilarToInitial stored for that
                // service.
                hlp = overallScoreValuesInitial[serviceDescriptions.GetKey(i)];
                if (hlp == null) tempServiceList.Add(sId);
            }

            Object obj;
            double score;
            foreach (Object rO in overallScoreValuesInitial.Keys)
            {
                obj = rO;
                score = Convert.ToDouble(overallScoreValuesInitial[obj]);
                // The threshold applies to the sum over attributes. For example, 0.5 from the name
                // plus 0.4 from a requirement gives 0.9, which stays.
                if (score < 0.8)
                {
                    tempServiceList.Add(obj.ToString());
                    overallScoreValuesInitial.Remove(obj);
                }
            }
            // Passes the detailed file path relative to the Detailed folder, with the
            // MatchedService and ServiceId names and the collected ids.
            int numbServices = ndm.ProcessFile("\\Detailed\\" + xmlPath, "MatchedService", "ServiceId", null, tempServiceList);
            // end checking

            // normalize the final scores
            Hashtable normalScores = new Hashtable();
            double s;

            foreach (Object o in overallScoreValuesInitial.Keys)
            {
                obj = o;
                s = (double)overallScoreValuesInitial[obj];
                // Scores are rounded to four places before the mean and standard deviation are
                // taken.
                double roundedScore = Math.Round(s, 4);
                normalScores.Add(obj, roundedScore);

            }
            StatsNormalization statNorm = new StatsNormalization();
            double avg = statNorm.GetAvg(normalScores);
            double stdDev = statNorm.GetStandardDeviation(normalScores);

            Hashtable statNormalScores = new Hashtable();
            foreach (Object o in normalScores.Keys)
            {
                obj = o;
                s = statNorm.StatisticalNormalization((double)normalScores[obj], avg, stdDev);
                // Example: a normalized 0.8734 rounds to 0.87 and becomes 87, while 1.234 becomes
                // 123 and is capped at 100. Values below zero are not raised.
                double roundedScore = Math.Round(s, 2);
                double percentScore = roundedScore * 100;
                if (percentScore > 100) percentScore = 100;

                statNormalScores.Add(obj, percentScore);
            }

            // The writer updates the overall score of each remaining service before the Basic
            // version is written, sorted and cut to maxResults.
            WriteMatchedServices xw = new WriteMatchedServices(xmlPath);
            xw.UpdateOverallMatchScore(statNormalScores);
            xw.WriteDifferentVersionMatchedServicesToXml("Basic");

            int numbServicesTemp = ndm.ProcessFile("\\Detailed\\" + xmlPath, "ServiceId", null, null, null);
            int numbServerTemp2 = ndm.ProcessFile("\\Detailed\\" + xmlPath, "ServiceName", null, null, null);
            xw.TransformXmlToSortedXml("Basic");
            xw.FilterResults(maxResults, "Basic");
        }
        /// <summary>
        /// Final step for results gathered over several queries. It works on the totals passed in
        /// rather than the field, and hands xmlPaths to WriteMatchedServices with an extra true
        /// argument on each call. Unlike NormalizeServiceScores, it removes no entries from the XML
        /// files before normalizing.
        /// </summary>
        public void NormalizeMultipleMatchedScores(LookupCollection overallScoreValuesInitial, string[] xmlPaths)
        {
            // remove all service elements from overallScoreValuesInitial with score < 0.8
            // normalize overall score again
            Object obj;
            double score;
            foreach (Object o in overallScoreValuesInitial.Keys)
            {
                obj = o;
                score = Convert.ToDouble(overallScoreValuesInitial[obj]);
                // The passed-in collection itself is changed, so the caller's totals lose every
                // entry below 0.8.
                if (score < 0.8)
                {
                    overallScoreValuesInitial.Remove(obj);
                }
            }

            // normalize overallScoreValuesInitial
            Hashtable normalScores = new Hashtable();
            double s;
            foreach (Object o in overallScoreValuesInitial.Keys)
            {
                obj = o;
                s = (double)overallScoreValuesInitial[obj];
                double roundedScore = Math.Round(s, 4);
                normalScores.Add(obj, roundedScore);

            }
            StatsNormalization statNorm = new StatsNormalization();
            double avg = statNorm.GetAvg(normalScores);
            double stdDev = statNorm.GetStandardDeviation(normalScores);

            Hashtable statNormalScores = new Hashtable();
            foreach (Object o in normalScores.Keys)
            {
                obj = o;
                s = statNorm.StatisticalNormalization((double)normalScores[obj], avg, stdDev);
                // Same conversion as in NormalizeServiceScores: 0.8734 becomes 87, and anything
                // over 100 is capped at 100.
                double roundedScore = Math.Round(s, 2);
                double percentScore = roundedScore * 100;
                if (percentScore > 100) percentScore = 100;

                statNormalScores.Add(obj, percentScore);
            }
            // Built with every path in xmlPaths, so the update, write, sort and filter below cover
            // all of those files.
            WriteMatchedServices xw = new WriteMatchedServices(xmlPaths);
            // update values in detailed scores
            xw.UpdateOverallMatchScore(statNormalScores, true);
            xw.WriteDifferentVersionMatchedServicesToXml("Basic", true);
            // sort and filter results
            xw.TransformXmlToSortedXml("Basic", true);
            xw.FilterResults(maxResults, "Basic", true);
        }

        /// <summary>
        /// Flattens the three term lists into text. Single terms become term¬weight pairs joined by
        /// commas, where an unexpanded term gets 1.0 and an expanded one its ExpWeight. Compound
        /// terms follow, each with ", " after it, and then additional terms as term¬weight pairs.
        /// Sections are appended with no separator between them. Example: "bill" (unexpanded) and
        /// "invoice" (expanded, weight 0.8) give "bill¬1.0,invoice¬0.8".
        /// </summary>
        private string CollectAllQueryTermsForAttribute_OLD(ArrayList componentList)
        {
            string returnValue = "";

            // single words
            ArrayList singleTerms = (ArrayList)componentList[0];
            if (singleTerms != null)
            {
                string singleTermsText = "";
                for (int i = 0; i < singleTerms.Count; i++)
                {
                    SingleTerm single = (SingleTerm)singleTerms[i];
                    singleTermsText = singleTermsText + single.TermValue + "¬";
                    if (single.RefTermValue != null) singleTermsText = singleTermsText + single.ExpWeight;
                    else singleTermsText = singleTermsText + "1.0";
                    if (i + 1 < singleTerms.Count) singleTermsText = singleTermsText + ",";
                }
                returnValue = returnValue + singleTermsText;
            }

            // compound words
            ArrayList compoundTerms = (ArrayList)componentList[1];
            if (compoundTerms != null)
            {
                string compoundTermsText = "";
                for (int i = 0; i < compoundTerms.Count; i++)
                {
                    CompoundTerm comp = (CompoundTerm)compoundTerms[i];
                    compoundTermsText = compoundTermsText + comp.TermValue.ToString();
                    compoundTermsText = compoundTermsText + ", ";
                }
                returnValue = returnValue + compoundTermsText;
            }

            // additional actor terms
            ArrayList additionalTerms = (ArrayList)componentList[2];
            if (additionalTerms != null)
            {
                string additionalTermsText = "";
                for (int i = 0; i < additionalTerms.Count; i++)
                {
                    AdditionalTerm add = (AdditionalTerm)additionalTerms[i];
                    additionalTermsText = additionalTermsText + add.TermValue.ToString();
                    additionalTermsText = additionalTermsText + "¬";
                    additionalTermsText = additionalTermsText + add.ExpWeight;
                    if (i + 1 < additionalTerms.Count) additionalTermsText = additionalTermsText + ",";
                }
                returnValue = returnValue + additionalTermsText;
            }

            return returnValue;
        }

        /// <summary>
        /// Builds the query term table that AddDocument(String, Hashtable) indexes, keyed by term
        /// text. componentList is read by position: element 0 holds SingleTerm items, 1
        /// CompoundTerm items and 2 AdditionalTerm items, and each may be null. A term already in
        /// the table is skipped, so the first occurrence of a text wins across all three lists.
        /// </summary>
        private Hashtable CollectAllQueryTermsForAttribute(ArrayList componentList)
        {
            Hashtable returnValue = new Hashtable();
            // single words
            Hashtable terms;
            ArrayList singleTerms = (ArrayList)componentList[0];
            if (singleTerms != null)
            {
                terms = new Hashtable();
                for (int i = 0; i < singleTerms.Count; i++)
                {
                    SingleTerm single = (SingleTerm)singleTerms[i];
                    if (returnValue.ContainsKey(single.TermValue.ToString())) continue;
                    char[] separators = { ' ' };
                    // Example: "credit card" adds "credit" and "card", each copying the phrase's
                    // Pos, Wnsn and expansion fields, and then "credit card" itself. Splitting on
                    // single spaces means two spaces in a row produce an empty-string word.
                    if (single.TermValue.LastIndexOfAny(separators) > -1)
                    {
                        string[] words = single.TermValue.Split(separators);
                        for (int j = 0; j < words.Length; j++)
                        {
                            // A word already present, from an earlier term or earlier in this
                            // phrase, keeps its first entry.
                            if (returnValue.ContainsKey(words[j].ToString())) continue;

                            ClassComponents.QueryTerm queryTerm = new ClassComponents.QueryTerm();
                            queryTerm.TermValue = words[j].ToString();
                            queryTerm.Pos = single.Pos;
                            queryTerm.Wnsn = single.Wnsn;

                            // Expanded terms carry their weight and reference term. Unexpanded
                            // ones carry Occurrence and a null RefTermValue, which makes
                            // IndexDocument group their matches under the term itself as
                            // "original".
                            if (single.ExpType != null)
                            {
                                queryTerm.ExpType = single.ExpType;
                                queryTerm.ExpWeight = single.ExpWeight;
                                queryTerm.RefTerm = single.RefTerm;
                                queryTerm.RefTermValue = single.RefTermValue;
                                returnValue.Add(words[j].ToString(), queryTerm);
                            }
                            else
                            {
                                queryTerm.Occurrence = single.Occurrence;
                                queryTerm.ExpType = null;
                                queryTerm.RefTermValue = null;
                                returnValue.Add(words[j].ToString(), queryTerm);
                            }

                        }
                    }
                    ClassComponents.QueryTerm queryTermT = new ClassComponents.QueryTerm();
                    queryTermT.TermValue = single.TermValue;
                    queryTermT.Pos = single.Pos;
                    queryTermT.Wnsn = single.Wnsn;
                    if (single.ExpType != null)
                    {
                        queryTermT.ExpType = single.ExpType;
                        queryTermT.ExpWeight = single.ExpWeight;
                        queryTermT.RefTerm = single.RefTerm;
                        queryTermT.RefTermValue = single.RefTermValue;
                        returnValue.Add(single.TermValue.ToString(), queryTermT);
                    }
                    else
                    {
                        queryTermT.Occurrence = single.Occurrence;
                        queryTermT.ExpType = null;
                        queryTermT.RefTermValue = null;
                        returnValue.Add(single.TermValue.ToString(), queryTermT);
                    }

                }
            }

            // compound words
            ArrayList compoundTerms = (ArrayList)componentList[1];
            if (compoundTerms != null)
            {
                for (int i = 0; i < compoundTerms.Count; i++)
                {
                    CompoundTerm comp = (CompoundTerm)compoundTerms[i];
                    // Compound terms are added whole, with CompWeight as ExpWeight and no ExpType,
                    // so IndexDocument groups them by RefTermValue when it is set and as
                    // "original" otherwise.
                    if (returnValue.ContainsKey(comp.TermValue.ToString())) continue;
                    ClassComponents.QueryTerm qTerm = new ClassComponents.QueryTerm();
                    qTerm.TermValue = comp.TermValue;
                    qTerm.Pos = comp.Pos;
                    qTerm.Occurrence = comp.Occurrence;
                    qTerm.ExpWeight = comp.CompWeight;
                    qTerm.RefTermValue = comp.RefTermValue;
                    returnValue.Add(comp.TermValue.ToString(), qTerm);
                }
            }

            // additional actor terms
            ArrayList additionalTerms = (ArrayList)componentList[2];
            if (additionalTerms != null)
            {
                for (int i = 0; i < additionalTerms.Count; i++)
                {
                    AdditionalTerm add = (AdditionalTerm)additionalTerms[i];
                    // Additional terms copy every expansion field whether or not ExpType is set,
                    // and multi-word ones are split just like single terms.
                    if (returnValue.ContainsKey(add.TermValue.ToString())) continue;
                    char[] separators = { ' ' };
                    if (add.TermValue.LastIndexOfAny(separators) > -1)
                    {
                        string[] words = add.TermValue.Split(separators);
                        for (int j = 0; j < words.Length; j++)
                        {
                            if (returnValue.ContainsKey(words[j].ToString())) continue;

                            ClassComponents.QueryTerm queryTerm = new ClassComponents.QueryTerm();
                            queryTerm.TermValue = words[j].ToString();
                            queryTerm.Pos = add.Pos;
                            queryTerm.Wnsn = add.Wnsn;
                            queryTerm.ExpType = add.ExpType;
                            queryTerm.ExpWeight = add.ExpWeight;
                            queryTerm.RefTerm = add.RefTerm;
                            queryTerm.RefTermValue = add.RefTermValue;
                            returnValue.Add(words[j].ToString(), queryTerm);

                        }
                    }
                    ClassComponents.QueryTerm queryTermT = new ClassComponents.QueryTerm();
                    queryTermT.TermValue = add.TermValue;
                    queryTermT.Pos = add.Pos;
                    queryTermT.Wnsn = add.Wnsn;
                    queryTermT.ExpType = add.ExpType;
                    queryTermT.ExpWeight = add.ExpWeight;
                    queryTermT.RefTerm = add.RefTerm;
                    queryTermT.RefTermValue = add.RefTermValue;
                    returnValue.Add(add.TermValue.ToString(), queryTermT);
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Returns service id to the text of Description/attribute for each MatchedService that has
        /// a non-empty one, loading the XML afresh on every call. Keys are the raw ServiceId text.
        /// SortedList orders them by string comparison, so "10" sorts before "9", and Add throws
        /// ArgumentException if two entries share an id.
        /// </summary>
        private SortedList SelectServiceAttributeFromXml(string attribute)
        {
            string serviceID = "";
            SortedList filteredServices = new SortedList();

            XmlDocument doc = new XmlDocument();
            string ruleBasePath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed\\" + xmlPath;
            doc.Load(ruleBasePath);

            foreach (XmlNode nodeSID in doc.SelectNodes("/MatchedServices/MatchedService/ServiceId"))
            {
                if (nodeSID != null)
                {
                    serviceID = nodeSID.InnerText.ToString();
                    // The id is inserted unquoted, so XPath compares normalize-space(ServiceId)
                    // with it as numbers. For id 12, the path selects the MatchedService whose
                    // trimmed ServiceId equals 12, and only the first such node is read.
                    XmlNode nodeAtt = doc.SelectSingleNode("/MatchedServices/MatchedService[normalize-space(ServiceId)= " + serviceID + "]/Facet/FacetSpecificationData/Description/" + attribute);
                    if (nodeAtt != null && !nodeAtt.InnerText.ToString().Equals(String.Empty)) filteredServices.Add(serviceID, nodeAtt.InnerText.ToString());
                }
            }

            return filteredServices;
        }

        /// <summary>
        /// Works like SelectServiceAttributeFromXml, but the value is the text of every non-empty
        /// child of Description, each followed by a space. For children "Pay bill" and "Finance"
        /// the value is "Pay bill Finance ". Services whose Description has no non-empty child are
        /// left out.
        /// </summary>
        private SortedList SelectAllServiceAttributesFromXml()
        {
            string serviceID = "";
            SortedList filteredServices = new SortedList();

            XmlDocument doc = new XmlDocument();
            string ruleBasePath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed\\" + xmlPath;
            doc.Load(ruleBasePath);

            foreach (XmlNode nodeSID in doc.SelectNodes("/MatchedServices/MatchedService/ServiceId"))
            {
                if (nodeSID != null)
                {
                    string value = string.Empty;
                    serviceID = nodeSID.InnerText.ToString();
                    XmlNode nodeAtt = doc.SelectSingleNode("/MatchedServices/MatchedService[normalize-space(ServiceId)= " + serviceID + "]/Facet/FacetSpecificationData/Description");
                    if (nodeAtt != null)
                    {
                        XmlNodeList nodes = nodeAtt.ChildNodes;
                        foreach (XmlNode n in nodes)
                        {
                            if (n != null && !n.InnerText.ToString().Equals(String.Empty)) value = value + n.InnerText.ToString() + " ";
                        }
                        if (!value.Equals(String.Empty)) filteredServices.Add(serviceID, value);
                    }
                }
            }

            return filteredServices;
        }
        /// <summary>
        /// Works like SelectAllServiceAttributesFromXml, but joins the children of
        /// Description/attribute instead. An element holding only text yields that text plus one
        /// trailing space.
        /// </summary>
        private SortedList SelectServiceNestedAttributeFromXml(string attribute)
        {
            string serviceID = "";
            SortedList filteredServices = new SortedList();

            XmlDocument doc = new XmlDocument();
            string ruleBasePath = SettingsTool.GetSetting("XmlFilePath") + "MatchedServices\\Detailed\\" + xmlPath;
            doc.Load(ruleBasePath);

            foreach (XmlNode nodeSID in doc.SelectNodes("/MatchedServices/MatchedService/ServiceId"))
            {
                if (nodeSID != null)
                {
                    string value = string.Empty;
                    serviceID = nodeSID.InnerText.ToString();
                    XmlNode nodeAtt = doc.SelectSingleNode("/MatchedServices/MatchedService[normalize-space(ServiceId)= " + serviceID + "]/Facet/FacetSpecificationData/Description/" + attribute);
                    if (nodeAtt != null)
                    {
                        XmlNodeList nodes = nodeAtt.ChildNodes;
                        foreach (XmlNode n in nodes)
                        {
                            if (n != null && !n.InnerText.ToString().Equals(String.Empty)) value = value + n.InnerText.ToString() + " ";
                        }
                        if (!value.Equals(String.Empty)) filteredServices.Add(serviceID, value);
                    }
                }
            }

            return filteredServices;
        }
    }
}

/*
 * Scores stored pattern texts against the terms of a use-case request with a vector space model
 * and writes the matches and scores to XML. For each filled-in use-case attribute,
 * MatchUseCaseCompToPatterns gathers query terms, reads one text per pattern from the detailed XML
 * file and hands both to CalculateScore. CalculateScore first indexes all pattern texts to get
 * document frequencies and IDF weights in allWords. It then indexes the query and one pattern at a
 * time in the shared words and docs tables, lets ReIndex and IndexDocument sum normalized term
 * weights into each document's relatives, and records the query's relatives as that pattern's
 * score. Scores of all attributes add up in overallScoreValuesInitial, which
 * MatchUseCaseCompToPatterns then prunes, scales to percentages and writes back, so the calls
 * depend on fields left by earlier steps on the same instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using ClassComponents;
using NLP;
using XMLProc;

namespace QueryMatching
{
    /// <summary>
    /// State lives in public Hashtable fields shared by all methods; words and docs are reached
    /// through the prefixed Load and Save helpers at the end of the class.
    /// </summary>
    public class VSM_PC_WS
    {
        // Fields
        public Hashtable words = new Hashtable();
        /// <summary>
        /// Document store keyed "doc-" + dockey through SaveDoc and LoadDoc; during scoring it
        /// holds the "query" document and the pattern being compared. The words table above is the
        /// matching inverted index, keyed "word-" + word, whose WordIndex.documents map each dockey
        /// to that word's weight in the document.
        /// </summary>
        public Hashtable docs = new Hashtable();
        /// <summary>
        /// Taken from HttpContext.Current when the object is built, so it is null if construction
        /// happens outside an ASP.NET request.
        /// </summary>
        public HttpContext context = HttpContext.Current;
        /// <summary>
        /// Word to IDF weight, filled by GlobalTermWeighting from allWordsTemp; IndexDocument
        /// multiplies each word's document weight by it.
        /// </summary>
        public Hashtable allWords = new Hashtable();
        /// <summary>
        /// Word to number of pattern documents containing it, counted by AddDocument for every
        /// dockey other than "query" and cleared once the IDF values are computed.
        /// </summary>
        public Hashtable allWordsTemp = new Hashtable();
        /// <summary>
        /// Scratch table of word to IDF-adjusted weight for the document IndexDocument is working
        /// on; each call clears and refills it.
        /// </summary>
        public Hashtable weightedWords = new Hashtable();
        public Hashtable weightedWordsDone = new Hashtable();
        /// <summary>
        /// QueryTerm objects keyed by the words of the query Document, taken from that Document
        /// when the query is first added; IndexDocument looks each query word up here to build
        /// match records.
        /// </summary>
        public Hashtable stemmedQueryTerms = new Hashtable();
        /// <summary>
        /// Pattern dockey to the summed normalized weights of its words that also occur in the
        /// query; cleared by ReIndex before each indexing pass.
        /// </summary>
        public Hashtable relativesHelp = new Hashtable();
        /// <summary>
        /// Match records for the current pattern, keyed by a query term's RefTermValue, or by its
        /// own TermValue when it has none, each holding an ArrayList of SingleTerm; ReIndex writes
        /// it to XML and CalculateScore clears it before the next pattern.
        /// </summary>
        public Hashtable matchTerms = new Hashtable();
        public ArrayList matchedCompoundTermList = new ArrayList();
        public ArrayList actionTLCompList;
        /// <summary>
        /// Running total per pattern key of the positive scores of every attribute scored so far;
        /// MatchUseCaseCompToPatterns prunes and scales it at the end.
        /// </summary>
        public LookupCollection overallScoreValuesInitial = new LookupCollection();
        public string partXmlPath;
        /// <summary>
        /// The id-to-text list of the most recent SelectPatternAttributeFromXml call;
        /// MatchUseCaseCompToPatterns uses the last one to find patterns that never scored.
        /// </summary>
        public SortedList patternDescriptions;
        public LookupCollection scoreValues = new LookupCollection();
        /// <summary>
        /// Scores of one CalculateScore run, keyed by pattern dockey, or by the numeric pattern id
        /// when the query had no relatives; emptied after being added to the overall totals.
        /// </summary>
        public LookupCollection scoreValuesInitial = new LookupCollection();
        public SystemTermListComp systemTLComp;
        public UseCaseTermListComp useCaseTLComp;
        /// <summary>
        /// Running ids handed to WriteMatchedPatterns for use-case output and read back after each
        /// write, so numbering goes on across patterns and attributes.
        /// </summary>
        protected int queryTermIDCounter;
        protected int matchTermIDCounter;
        /// <summary>
        /// File name of the detailed matched-pattern XML, joined to the XmlFilePath setting and a
        /// Detailed folder when it is read or pruned.
        /// </summary>
        public string xmlPath;

        // Methods
        public VSM_PC_WS(string xmlPath, string partXmlPath, object requestComponent, string componentType)
        {
            queryTermIDCounter = 0;
            matchTermIDCounter = 0;
            this.xmlPath = xmlPath;
            this.partXmlPath = partXmlPath;
            // componentType picks which request field is set; the others stay null, and an
            // unrecognised type sets none of them, so the Match method for the same type is the
            // one whose field is filled.
            if (componentType.Equals("SystemComp"))
            {
                systemTLComp = (SystemTermListComp)requestComponent;
            }
            else
            {
                if (componentType.Equals("UseCaseComp"))
                {
                    useCaseTLComp = (UseCaseTermListComp)requestComponent;
                    return;
                }
                if (componentType.Equals("ActionComp"))
                {
                    actionTLCompList = (ArrayList)requestComponent;
                }
            }
        }

        /// <summary>
        /// Adds a pattern text, or a query text under the key "query", to the store and the
        /// inverted index. A document is built and counted only if its dockey is not stored yet;
        /// for a non-query document each distinct word raises its count in allWordsTemp by one, so
        /// two patterns both containing "login" leave allWordsTemp["login"] at 2. Re-adding a
        /// stored dockey skips counting and only re-posts its words.
        /// </summary>
        public void AddDocument(string dockey, string documentstring)
        {
            Document document = LoadDoc(dockey);
            if (document == null)
            {
                document = new Document(dockey, documentstring, null);
                if (dockey != "query")
                {
                    int docFreq;
                    object objNumDocsFound;
                    foreach (string word in document.words.Keys)
                    {
                        docFreq = 0;
                        objNumDocsFound = allWordsTemp[word];
                        if (objNumDocsFound == null)
                        {
                            docFreq = 1;
                        }
                        else
                        {
                            docFreq = (int)objNumDocsFound;
                            docFreq++;
                        }
                        allWordsTemp[word] = docFreq;
                    }
                }
                SaveDoc(dockey, document);
            }
            // Every word gets a posting for this dockey whose value is the document's own weight
            // for the word; a WordIndex is created on first use and then shared by all documents
            // containing the word.
            foreach (string word in document.words.Keys)
            {
                WordIndex wordIndex = LoadWord(word);
                if (wordIndex == null)
                {
                    wordIndex = new WordIndex();
                }
                wordIndex.documents[dockey] = document.words[word];
                SaveWord(word, wordIndex);
            }
        }

        /// <summary>
        /// Adds the query built from QueryTerm objects; it is never counted in allWordsTemp, so
        /// query words do not change IDF values. If a "query" document is already stored, neither
        /// it nor stemmedQueryTerms is replaced.
        /// </summary>
        public void AddDocument(string dockey, Hashtable queryTerms)
        {
            Document document = LoadDoc(dockey);
            if (document == null)
            {
                document = new Document(dockey, "", queryTerms);
                SaveDoc(dockey, document);
                stemmedQueryTerms = document.stemmedQueryTerms;
            }
            foreach (string word in document.words.Keys)
            {
                WordIndex wordIndex = LoadWord(word);
                if (wordIndex == null)
                {
                    wordIndex = new WordIndex();
                }
                wordIndex.documents[dockey] = document.words[word];
                SaveWord(word, wordIndex);
            }
        }

        private void CalculateScore(SortedList patternDescriptions, string queryTerms, string componentType, string attributeType)
        {
            string compId = "";
            if (!queryTerms.Equals(string.Empty))
            {
                AddDocument("query", queryTerms);
            }
            for (int i = 0; i < patternDescriptions.Count; i++)
            {
                if (!patternDescriptions.GetByIndex(i).ToString().Equals(string.Empty))
                {
                    AddDocument(patternDescriptions.GetKey(i).ToString(), patternDescriptions.GetByIndex(i).ToString());
                }
                compId = patternDescriptions.GetKey(i).ToString().Trim();
                ReIndex(Convert.ToInt64(compId), componentType, attributeType);
                MostSimilarToInitial("query", Convert.ToInt64(compId), componentType, attributeType);
                words.Clear();
                docs.Clear();
                matchTerms.Clear();
            }
            AddUpOverallScoreForQueryElements();
            scoreValuesInitial.Clear();
        }

        /// <summary>
        /// Scores one attribute's query against every pattern text. The first loop indexes all
        /// patterns only to count document frequencies, and the index is then emptied so the second
        /// loop can compare the query with one pattern at a time. Each pass writes match terms
        /// through ReIndex and stores the query's score for that pattern in scoreValuesInitial; the
        /// scores are then folded into overallScoreValuesInitial and the per-attribute tables
        /// cleared.
        /// </summary>
        private void CalculateScore(SortedList patternDescriptions, Hashtable queryTerms, string componentType, string attributeType)
        {
            words.Clear();
            docs.Clear();
            string compId = "";
            for (int i = 0; i < patternDescriptions.Count; i++)
            {
                if (!patternDescriptions.GetByIndex(i).ToString().Equals(string.Empty))
                {
                    AddDocument(patternDescriptions.GetKey(i).ToString(), patternDescriptions.GetByIndex(i).ToString());
                }
            }
            // The pattern count is the collection size for IDF; SelectPatternAttributeFromXml
            // keeps only patterns with non-empty text, so it equals the number of documents
            // counted above.
            GlobalTermWeighting(patternDescriptions.Count);
            // allWordsTemp is cleared because the second loop adds each pattern again and would
            // count it twice; the IDF values already in allWords stay in force until the end of
            // this method.
            allWordsTemp.Clear();
            words.Clear();
            docs.Clear();
            // With no query terms no query document is added, so MostSimilarToInitial finds no
            // "query" and records nothing for any pattern.
            if (queryTerms.Count > 0)
            {
                AddDocument("query", queryTerms);
            }
            for (int j = 0; j < patternDescriptions.Count; j++)
            {
                if (!patternDescriptions.GetByIndex(j).ToString().Equals(string.Empty))
                {
                    AddDocument(patternDescriptions.GetKey(j).ToString(), patternDescriptions.GetByIndex(j).ToString());
                }
                compId = patternDescriptions.GetKey(j).ToString().Trim();
                // ReIndex needs the query and this one pattern in the store: it rebuilds the
                // relatives of both and writes this pattern's match terms; MostSimilarToInitial
                // then reads the query's relatives as the pattern's score.
                ReIndex(Convert.ToInt64(compId), componentType, attributeType);
                MostSimilarToInitial("query", Convert.ToInt64(compId), componentType, attributeType);
                // Drops the whole index entry of every word in this pattern, then the pattern
                // document, so the next pattern is indexed without it; the query document stays in
                // docs for the whole loop. The "word-" and "doc-" prefixes must match those of
                // LoadWord and LoadDoc.
                foreach (string word in LoadDoc(patternDescriptions.GetKey(j).ToString()).words.Keys)
                {
                    words.Remove("word-" + word);
                }
                docs.Remove("doc-" + patternDescriptions.GetKey(j).ToString());
                // ReIndex has already written matchTerms out for this pattern id, so it is emptied
                // before the next pattern adds its own records.
                matchTerms.Clear();
            }
            AddUpOverallScoreForQueryElements();
            scoreValuesInitial.Clear();
            // IDF values and counts are cleared so the next attribute computes IDF from its own
            // pattern texts.
            allWordsTemp.Clear();
            allWords.Clear();
            weightedWordsDone.Clear();
        }

        /// <summary>
        /// Turns each document frequency in allWordsTemp into an IDF value with noOfDocs as the
        /// collection size and stores it in allWords; words that occur only in the query get no
        /// entry.
        /// </summary>
        private void GlobalTermWeighting(int noOfDocs)
        {
            TermWeighting weighting = new TermWeighting();
            foreach (string word in allWordsTemp.Keys)
            {
                int docFreq = Convert.ToInt32(allWordsTemp[word]);
                double idf = weighting.ProbInverseDocumentFrequency(noOfDocs, docFreq);
                allWords[word] = idf;
            }
        }

        /// <summary>
        /// Adds each positive per-pattern score of the current attribute into
        /// overallScoreValuesInitial, replacing an existing total by removing and re-adding it; a
        /// stored 0.4 plus a new 0.3 becomes 0.7. Scores of zero or less are skipped, so a pattern
        /// that never scores above zero gets no total, which later marks it for deletion.
        /// </summary>
        private void AddUpOverallScoreForQueryElements()
        {
            double scoreValue;
            foreach (object key in scoreValuesInitial.Keys)
            {
                scoreValue = 0.0;
                double storedScoreValue = Convert.ToDouble(scoreValuesInitial[key]);
                object overallScoreValue = overallScoreValuesInitial[key];
                if (storedScoreValue > 0.0)
                {
                    if (overallScoreValue == null)
                    {
                        scoreValue = storedScoreValue;
                        overallScoreValuesInitial.Add(key, scoreValue);
                    }
                    else
                    {
                        scoreValue = (double)overallScoreValue;
                        scoreValue += storedScoreValue;
                        overallScoreValuesInitial.Remove(key);
                        overallScoreValuesInitial.Add(key, scoreValue);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the relatives of every stored document and relativesHelp, then runs IndexDocument
        /// from each document at depth 1, so relatives are rebuilt from the current index alone.
        /// The collected matchTerms are then written to XML for currentPatternId by the writer for
        /// componentType; other component types write nothing.
        /// </summary>
        public void ReIndex(long currentPatternId, string componentType, string attributeType)
        {
            Document document;
            foreach (object obj in docs.Values)
            {
                if (obj is Document)
                {
                    document = (Document)obj;
                    document.relatives.Clear();
                    relativesHelp.Clear();
                }
            }
            foreach (object obj in docs.Values)
            {
                if (obj is Document)
                {
                    document = (Document)obj;
                    // Each document starts with empty restrict tables, so a word already scored
                    // from the query is scored again when its pattern is the starting document.
                    IndexDocument(document, document.relatives, relativesHelp, new Hashtable(), new Hashtable(), 1.0, 1, currentPatternId, componentType, attributeType);
                }
            }
            WriteMatchedPatterns writeXmlMatchedPatterns = new WriteMatchedPatterns(xmlPath, partXmlPath);
            if (componentType.Equals("SystemComp"))
            {
                writeXmlMatchedPatterns.WriteSystemCompToXml(matchTerms, attributeType, currentPatternId);
            }
            else if (componentType.Equals("UseCaseComp"))
            {
                // The use-case writer receives the running id counters and returns the advanced
                // ones, which are kept for the next pattern.
                writeXmlMatchedPatterns.AssignTermIDCounter(queryTermIDCounter, matchTermIDCounter);
                writeXmlMatchedPatterns.WriteUseCaseCompToXml(matchTerms, attributeType, currentPatternId);
                queryTermIDCounter = writeXmlMatchedPatterns.GetQueryTermIDCounter();
                matchTermIDCounter = writeXmlMatchedPatterns.GetMatchTermIDCounter();
            }
            else if (componentType.Equals("ActionComp"))
            {
                writeXmlMatchedPatterns.WriteActionCompToXml(matchTerms, attributeType, currentPatternId);
            }
        }

        public void ReIndex()
        {
            Document document;
            foreach (object obj in docs.Values)
            {
                if (obj is Document)
                {
                    document = (Document)obj;
                    document.relatives.Clear();
                }
            }
            foreach (object obj in docs.Values)
            {
                if (obj is Document)
                {
                    document = (Document)obj;
                }
            }
        }

        /// <summary>
        /// Adds to relatives, for every other document sharing a word with parent, that word's
        /// normalized weight in parent, then follows those documents recursively up to depth 9.
        /// When parent is the query, each match also becomes a SingleTerm in matchTerms; when a
        /// relative is the query, the weight is also summed under parent's key in relativesHelp.
        /// The method returns 0.0 on every path, so callers rely on the tables it fills.
        /// </summary>
        private double IndexDocument(Document parent, Hashtable relatives, Hashtable relativesHelp, Hashtable restrictwords, Hashtable restrictdocs, double relativeScore, int depth, long currentPatternId, string componentType, string attributeType)
        {
            double currentmaxscore_ = 0.0;
            weightedWords.Clear();
            // A word's weight is its document weight times its IDF from allWords; a word with no
            // IDF entry, such as a query-only word, keeps its document weight, and an IDF of zero
            // or a negative product gives 0.1. For query weights a 1.0 and b 0.5 with IDF 2 and 1,
            // the weights are 2.0 and 0.5 and the maximum is 2.0.
            foreach (string word in parent.words.Keys)
            {
                double weight = (double)parent.words[word];
                if (allWords[word] != null)
                {
                    if (Convert.ToDouble(allWords[word]) != 0.0)
                    {
                        weight *= (double)allWords[word];
                    }
                    else
                    {
                        weight = 0.1;
                    }
                }
                if (weight < 0.0)
                {
                    weight = 0.1;
                }
                if (weight > currentmaxscore_)
                {
                    currentmaxscore_ = weight;
                }
                weightedWords[word] = weight;
            }
            // Dividing by the largest weight from the first loop makes the heaviest word count
            // 1.0: in the example a gives 1.0 and b 0.25, so a pattern containing both gets a
            // relatives value of 1.25.
            foreach (string word in parent.words.Keys)
            {
                // restrictwords is shared down the recursion, so a word is scored only for the
                // first document in the chain that contains it.
                if (restrictwords[word] == null)
                {
                    restrictwords[word] = word;
                    WordIndex wordIndex = LoadWord(word);
                    if (wordIndex == null || wordIndex.documents.Count == 0)
                    {
                        continue;
                    }
                    double weight = (double)weightedWords[word];
                    double normalizedWeight = weight / currentmaxscore_;
                    foreach (string dockey in wordIndex.documents.Keys)
                    {
                        // A document is never its own relative; every other posting of the word
                        // adds to that document's running total.
                        if (!dockey.Equals(parent.dockey))
                        {
                            object existingObj = relatives[dockey];
                            relatives[dockey] = normalizedWeight + ((existingObj != null) ? ((double)existingObj) : 0.0);
                            if (dockey.Equals("query"))
                            {
                                object relExObj = relativesHelp[parent.dockey];
                                relativesHelp[parent.dockey] = normalizedWeight + ((relExObj != null) ? ((double)relExObj) : 0.0);
                            }
                            // Only the query as parent produces match records: terms with a
                            // RefTermValue are grouped under it with their own expansion type,
                            // others under their own TermValue with ExpType "original". Each
                            // record carries the normalized weight rounded to four places, so a
                            // word found in several documents adds one record per document.
                            if (parent.dockey.Equals("query"))
                            {
                                SingleTerm singleTerm = new SingleTerm();
                                // Every query word must have an entry in stemmedQueryTerms, or
                                // queryTerm is null and the next line throws.
                                QueryTerm queryTerm = (QueryTerm)stemmedQueryTerms[word];
                                if (queryTerm.RefTermValue != null)
                                {
                                    if (matchTerms.ContainsKey(queryTerm.RefTermValue))
                                    {
                                        ArrayList matchTermsList = (ArrayList)matchTerms[queryTerm.RefTermValue];
                                        singleTerm.TermValue = queryTerm.TermValue;
                                        singleTerm.MatchValue = Math.Round(normalizedWeight, 4);
                                        singleTerm.RefTermValue = queryTerm.RefTermValue;
                                        singleTerm.ExpType = queryTerm.ExpType;
                                        matchTermsList.Add(singleTerm);
                                        // Remove then Add stores the same list object again under
                                        // the same key.
                                        matchTerms.Remove(queryTerm.RefTermValue);
                                        matchTerms.Add(queryTerm.RefTermValue, matchTermsList);
                                    }
                                    else
                                    {
                                        singleTerm.TermValue = queryTerm.TermValue;
                                        singleTerm.MatchValue = Math.Round(normalizedWeight, 4);
                                        singleTerm.RefTermValue = queryTerm.RefTermValue;
                                        singleTerm.ExpType = queryTerm.ExpType;
                                        ArrayList matchTermsList = new ArrayList();
                                        matchTermsList.Add(singleTerm);
                                        matchTerms.Add(queryTerm.RefTermValue, matchTermsList);
                                    }
                                }
                                else if (matchTerms.ContainsKey(queryTerm.TermValue))
                                {
                                    ArrayList matchTermsList = (ArrayList)matchTerms[queryTerm.TermValue];
                                    singleTerm.TermValue = queryTerm.TermValue;
                                    singleTerm.MatchValue = Math.Round(normalizedWeight, 4);
                                    singleTerm.RefTermValue = queryTerm.TermValue;
                                    singleTerm.ExpType = "original";
                                    matchTermsList.Add(singleTerm);
                                    matchTerms.Remove(queryTerm.TermValue);
                                    matchTerms.Add(queryTerm.TermValue, matchTermsList);
                                }
                                else
                                {
                                    singleTerm.TermValue = queryTerm.TermValue;
                                    singleTerm.MatchValue = Math.Round(normalizedWeight, 4);
                                    singleTerm.RefTermValue = queryTerm.TermValue;
                                    singleTerm.ExpType = "original";
                                    ArrayList matchTermsList = new ArrayList();
                                    matchTermsList.Add(singleTerm);
                                    matchTerms.Add(queryTerm.TermValue, matchTermsList);
                                }
                            }
                        }
                    }
                }
            }
            // At depth 9 the word pass above still runs; only the walk into further relatives
            // stops.
            if (depth >= 9)
            {
                return 0.0;
            }
            // Keys are copied first because the nested calls add to relatives while this loop
            // runs, which a live Hashtable key enumeration does not allow.
            ArrayList base_relatives = new ArrayList(relatives.Keys);
            foreach (string dockey in base_relatives)
            {
                if (restrictdocs[dockey] == null)
                {
                    restrictdocs[dockey] = dockey;
                    Document doc = LoadDoc(dockey);
                    if (doc != parent)
                    {
                        // The nested call adds into the same relatives table as this call, so
                        // scores found through a related document add to the starting document's
                        // relatives, while weightedWords, already used up here, is refilled by
                        // that call.
                        IndexDocument(doc, relatives, relativesHelp, restrictwords, restrictdocs, relativeScore / 2.0, depth + 1, currentPatternId, componentType, attributeType);
                    }
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Copies the relatives of dockey into scoreValuesInitial as relative key to score. They
        /// pass through a SortedList keyed by score, so two relatives with the same score keep only
        /// the one enumerated last. If the document has no relatives a zero is stored under
        /// currentPatternId, a long key unlike the string dockeys above; if the document is not
        /// stored, nothing is recorded.
        /// </summary>
        public void MostSimilarToInitial(string dockey, long currentPatternId, string componentType, string attributeType)
        {
            Document document = LoadDoc(dockey);
            if (document != null)
            {
                SortedList list = new SortedList();
                if (document.relatives.Count > 0)
                {
                    object ret = "";
                    foreach (DictionaryEntry entry in document.relatives)
                    {
                        double val = (double)entry.Value;
                        list[val] = entry.Key;
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        scoreValuesInitial.Add(list.GetByIndex(i), list.GetKey(i));
                    }
                    for (int j = list.Count - 1; j >= 0; j--)
                    {
                        string s = (string)list.GetByIndex(j);
                        ret = list.GetKey(j);
                    }
                }
                else
                {
                    double storeZero = 0.0;
                    scoreValuesInitial.Add(currentPatternId, storeZero);
                }
            }
        }

        /// <summary>
        /// Same copy as MostSimilarToInitial but into scoreValues, and nothing is stored when there
        /// are no relatives.
        /// </summary>
        public void MostSimilarTo(string dockey, int patternID)
        {
            Document document = LoadDoc(dockey);
            if (document != null)
            {
                SortedList list = new SortedList();
                if (document.relatives.Count > 0)
                {
                    object ret = "";
                    foreach (DictionaryEntry entry in document.relatives)
                    {
                        double val = (double)entry.Value;
                        list[val] = entry.Key;
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        scoreValues.Add(list.GetByIndex(i), list.GetKey(i));
                    }
                    for (int j = list.Count - 1; j >= 0; j--)
                    {
                        string s = (string)list.GetByIndex(j);
                        ret = list.GetKey(j);
                    }
                }
            }
        }

        public void MatchSystemCompToPatterns(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
        {
            if (systemTLComp.SystemName != null)
            {
            }
            if (systemTLComp.Other != null)
            {
            }
            if (selectedFReqsDescr != null)
            {
            }
            if (selectedNFReqsDescr != null)
            {
            }
        }

        /// <summary>
        /// Scores each filled-in use-case attribute against its pattern field, with names, actors,
        /// precis, other text and each selected functional requirement all adding to the same
        /// totals. It then deletes low or missing scorers from the detailed XML, rescales the
        /// remaining totals to percentages through StatsNormalization and writes them out; the
        /// check for missing totals uses patternDescriptions from the last attribute scored.
        /// </summary>
        public void MatchUseCaseCompToPatterns(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
        {
            Hashtable queryTerms;
            if (useCaseTLComp.UseCaseName != null)
            {
                queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.UseCaseName);
                patternDescriptions = SelectPatternAttributeFromXml("UseCaseName");
                CalculateScore(patternDescriptions, queryTerms, "UseCaseComp", "UseCaseName");
            }
            // Terms of all actors are merged into one query; when two actors yield the same term,
            // the later actor's QueryTerm replaces the earlier one.
            if (useCaseTLComp.Actors != null)
            {
                queryTerms = new Hashtable();
                for (int i = 0; i < useCaseTLComp.Actors.Count; i++)
                {
                    ActorTermList actor = (ActorTermList)useCaseTLComp.Actors[i];
                    ArrayList actorNamesList = actor.ActorName;
                    Hashtable currentQueries = CollectAllQueryTermsForAttribute(actorNamesList);
                    foreach (string currentQueryItem in currentQueries.Keys)
                    {
                        queryTerms[currentQueryItem] = currentQueries[currentQueryItem];
                    }
                }
                patternDescriptions = SelectPatternAttributeFromXml("PatternComsumers");
                CalculateScore(patternDescriptions, queryTerms, "UseCaseComp", "Actors");
            }
            if (useCaseTLComp.Precis != null)
            {
                queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.Precis);
                patternDescriptions = SelectPatternAttributeFromXml("Precis");
                CalculateScore(patternDescriptions, queryTerms, "UseCaseComp", "Precis");
            }
            if (useCaseTLComp.Other != null)
            {
                queryTerms = CollectAllQueryTermsForAttribute(useCaseTLComp.Other);
                patternDescriptions = SelectPatternAttributeFromXml("Miscellanous");
                CalculateScore(patternDescriptions, queryTerms, "UseCaseComp", "Other");
            }
            // Each selected functional requirement is its own query against the short pattern
            // descriptions, and each adds to the same totals, so a pattern matching several
            // requirements collects all of them.
            if (selectedFReqsDescr != null)
            {
                for (int j = 0; j < selectedFReqsDescr.Count; j++)
                {
                    FunctReqComp freqCurr = (FunctReqComp)selectedFReqsDescr[j];
                    queryTerms = CollectAllQueryTermsForAttribute(freqCurr.Description);
                    patternDescriptions = SelectPatternAttributeFromXml("ShortPatternDescription");
                    CalculateScore(patternDescriptions, queryTerms, "UseCaseComp", "FunctReq");
                }
            }
            if (selectedNFReqsDescr != null)
            {
            }
            NodeDeleteManager xmlDeleteNode = new NodeDeleteManager("PC");
            ArrayList deleteNodesList = new ArrayList();
            // A pattern from the last attribute's list with no total never scored above zero in
            // any pass and is marked for deletion.
            for (int k = 0; k < patternDescriptions.Count; k++)
            {
                string patternID = patternDescriptions.GetKey(k).ToString().Trim();
                object currentOverallSum = overallScoreValuesInitial[patternDescriptions.GetKey(k)];
                if (currentOverallSum == null)
                {
                    deleteNodesList.Add(patternID);
                }
            }
            // Totals below 0.01 are also marked and dropped, so they take no part in the average
            // and deviation below.
            foreach (object key in overallScoreValuesInitial.Keys)
            {
                double overallScore = Convert.ToDouble(overallScoreValuesInitial[key]);
                if (overallScore < 0.01)
                {
                    deleteNodesList.Add(key.ToString());
                    overallScoreValuesInitial.Remove(key);
                }
            }
            xmlDeleteNode.ProcessFile(@"\Detailed\" + xmlPath, "MatchedPattern", "PatternId", null, deleteNodesList);
            // Totals are rounded to four places before the average and standard deviation are
            // taken.
            Hashtable roundedOverallScores = new Hashtable();
            foreach (object key in overallScoreValuesInitial.Keys)
            {
                double score = (double)overallScoreValuesInitial[key];
                double roundedScore = Math.Round(score, 4);
                roundedOverallScores.Add(key, roundedScore);
            }
            StatsNormalization statsNormalize = new StatsNormalization();
            double avg = statsNormalize.GetAvg(roundedOverallScores);
            double stdDev = statsNormalize.GetStandardDeviation(roundedOverallScores);
            Hashtable scaledScores = new Hashtable();
            foreach (object key in roundedOverallScores.Keys)
            {
                // The normalized value is rounded to two places before scaling and capped at 100,
                // with no lower bound: 0.8567 gives 0.86 and 86, while 1.234 gives 1.23 and 123,
                // stored as 100.
                double val = statsNormalize.StatisticalNormalization((double)roundedOverallScores[key], avg, stdDev);
                double scoreInPercent = Math.Round(val, 2);
                scoreInPercent *= 100.0;
                if (scoreInPercent > 100.0)
                {
                    scoreInPercent = 100.0;
                }
                scaledScores.Add(key, scoreInPercent);
            }
            // Scaled scores are written first and the Basic version is produced before the
            // PatternId and PatternName nodes of the detailed file are processed; the sorted
            // transform of the Basic version runs last.
            WriteMatchedPatterns writeXmlMatchedPatterns = new WriteMatchedPatterns(xmlPath, partXmlPath);
            writeXmlMatchedPatterns.UpdateOverallMatchScore(scaledScores);
            writeXmlMatchedPatterns.WriteDifferentVersionMatchedPatternsToXml("Basic");
            xmlDeleteNode.ProcessFile(@"\Detailed\" + xmlPath, "PatternId", null, null, null);
            xmlDeleteNode.ProcessFile(@"\Detailed\" + xmlPath, "PatternName", null, null, null);
            writeXmlMatchedPatterns.TransformXmlToSortedXml("Basic");
        }

        public void MatchActionCompToPatterns(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
        {
            if (actionTLCompList != null)
            {
                for (int i = 0; i < actionTLCompList.Count; i++)
                {
                    ActionTermListComp actionTermListComp = (ActionTermListComp)actionTLCompList[i];
                    if (actionTermListComp.Actors != null)
                    {
                        for (int k = 0; k < actionTermListComp.Actors.Count; k++)
                        {
                            ActorTermList actor = (ActorTermList)actionTermListComp.Actors[k];
                            SingleTerm actorName = (SingleTerm)actor.ActorName[0];
                        }
                    }
                    if (actionTermListComp.NatLang != null)
                    {
                    }
                    if (actionTermListComp.Other != null)
                    {
                    }
                    if (actionTermListComp.FunctReqs != null)
                    {
                        int freqCount = 0;
                        while (freqCount < actionTermListComp.FunctReqs.Count)
                        {
                            freqCount++;
                        }
                    }
                    if (actionTermListComp.NonFunctReqs != null)
                    {
                        for (int m = 0; m < actionTermListComp.NonFunctReqs.Count; m += 2)
                        {
                        }
                    }
                }
            }
        }

        private string CollectAllQueryTermsForAttribute_OLD(ArrayList componentList)
        {
            string allQueryTerms = "";
            ArrayList useCaseNames = (ArrayList)componentList[0];
            if (useCaseNames != null)
            {
                string useCaseNamesStr = "";
                for (int i = 0; i < useCaseNames.Count; i++)
                {
                    SingleTerm term = (SingleTerm)useCaseNames[i];
                    useCaseNamesStr = useCaseNamesStr + term.TermValue.ToString();
                    useCaseNamesStr = useCaseNamesStr + "¬";
                    if (term.RefTermValue != null)
                    {
                        useCaseNamesStr = useCaseNamesStr + term.ExpWeight.ToString();
                    }
                    else
                    {
                        useCaseNamesStr = useCaseNamesStr + "1.0";
                    }
                    if ((i + 1) < useCaseNames.Count)
                    {
                        useCaseNamesStr = useCaseNamesStr + ",";
                    }
                }
                allQueryTerms = allQueryTerms + useCaseNamesStr;
            }
            ArrayList actorNames = (ArrayList)componentList[1];
            if (actorNames != null)
            {
                string actorsStr = "";
                for (int j = 0; j < actorNames.Count; j++)
                {
                    CompoundTerm currCompoundTerm = (CompoundTerm)actorNames[j];
                    actorsStr = actorsStr + currCompoundTerm.TermValue.ToString();
                    actorsStr = actorsStr + ", ";
                }
                allQueryTerms = allQueryTerms + actorsStr;
            }
            ArrayList miscellanousTerms = (ArrayList)componentList[2];
            if (miscellanousTerms != null)
            {
                string miscRowsStr = "";
                for (int k = 0; k < miscellanousTerms.Count; k++)
                {
                    AdditionalTerm currTermValue = (AdditionalTerm)miscellanousTerms[k];
                    miscRowsStr = miscRowsStr + currTermValue.TermValue.ToString();
                    miscRowsStr = miscRowsStr + "¬";
                    miscRowsStr = miscRowsStr + currTermValue.ExpWeight.ToString();
                    if ((k + 1) < miscellanousTerms.Count)
                    {
                        miscRowsStr = miscRowsStr + ",";
                    }
                }
                allQueryTerms = allQueryTerms + miscRowsStr;
            }
            return allQueryTerms;
        }

        /// <summary>
        /// Builds the query term table from a three-slot list: slot 0 holds SingleTerm values, slot
        /// 1 CompoundTerm values and slot 2 AdditionalTerm values, and any slot may be null. Keys
        /// are the term text and a term already present is not added again, so the first occurrence
        /// wins. The list must have at least three slots.
        /// </summary>
        private Hashtable CollectAllQueryTermsForAttribute(ArrayList componentList)
        {
            Hashtable queryTermList = new Hashtable();
            ArrayList useCaseNames = (ArrayList)componentList[0];
            char[] spaces;
            if (useCaseNames != null)
            {
                for (int i = 0; i < useCaseNames.Count; i++)
                {
                    SingleTerm term = (SingleTerm)useCaseNames[i];
                    if (!queryTermList.ContainsKey(term.TermValue.ToString()))
                    {
                        // A term with spaces is also entered word by word before the whole phrase:
                        // "user account" yields keys "user", "account" and "user account", each
                        // part carrying the phrase's part of speech and sense fields.
                        spaces = new char[] { ' ' };
                        if (term.TermValue.LastIndexOfAny(spaces) > -1)
                        {
                            string[] splitElements = term.TermValue.Split(spaces);
                            for (int m = 0; m < splitElements.Length; m++)
                            {
                                if (!queryTermList.ContainsKey(splitElements[m].ToString()))
                                {
                                    QueryTerm termVal = new QueryTerm();
                                    termVal.TermValue = splitElements[m].ToString();
                                    termVal.Pos = term.Pos;
                                    termVal.Wnsn = term.Wnsn;
                                    // Expanded terms keep their expansion type, weight and
                                    // reference term; unexpanded ones keep their occurrence and
                                    // get a null RefTermValue, which IndexDocument treats as an
                                    // original term grouped under its own text.
                                    if (term.ExpType != null)
                                    {
                                        termVal.ExpType = term.ExpType;
                                        termVal.ExpWeight = term.ExpWeight;
                                        termVal.RefTerm = term.RefTerm;
                                        termVal.RefTermValue = term.RefTermValue;
                                        queryTermList.Add(splitElements[m].ToString(), termVal);
                                    }
                                    else
                                    {
                                        termVal.Occurrence = term.Occurrence;
                                        termVal.ExpType = null;
                                        termVal.RefTermValue = null;
                                        queryTermList.Add(splitElements[m].ToString(), termVal);
                                    }
                                }
                            }
                        }
                        QueryTerm termVal2 = new QueryTerm();
                        termVal2.TermValue = term.TermValue;
                        termVal2.Pos = term.Pos;
                        termVal2.Wnsn = term.Wnsn;
                        if (term.ExpType != null)
                        {
                            termVal2.ExpType = term.ExpType;
                            termVal2.ExpWeight = term.ExpWeight;
                            termVal2.RefTerm = term.RefTerm;
                            termVal2.RefTermValue = term.RefTermValue;
                            queryTermList.Add(term.TermValue.ToString(), termVal2);
                        }
                        else
                        {
                            termVal2.Occurrence = term.Occurrence;
                            termVal2.ExpType = null;
                            termVal2.RefTermValue = null;
                            queryTermList.Add(term.TermValue.ToString(), termVal2);
                        }
                    }
                }
            }
            // Compound terms are entered whole, never split, with their compound weight stored as
            // the expansion weight.
            ArrayList actorNames = (ArrayList)componentList[1];
            if (actorNames != null)
            {
                for (int j = 0; j < actorNames.Count; j++)
                {
                    CompoundTerm compoundTerm = (CompoundTerm)actorNames[j];
                    if (!queryTermList.ContainsKey(compoundTerm.TermValue.ToString()))
                    {
                        QueryTerm termVal = new QueryTerm();
                        termVal.TermValue = compoundTerm.TermValue;
                        termVal.Pos = compoundTerm.Pos;
                        termVal.Occurrence = compoundTerm.Occurrence;
                        termVal.ExpWeight = compoundTerm.CompWeight;
                        termVal.RefTermValue = compoundTerm.RefTermValue;
                        queryTermList.Add(compoundTerm.TermValue.ToString(), termVal);
                    }
                }
            }
            ArrayList miscellanousTerms = (ArrayList)componentList[2];
            if (miscellanousTerms != null)
            {
                for (int k = 0; k < miscellanousTerms.Count; k++)
                {
                    AdditionalTerm term = (AdditionalTerm)miscellanousTerms[k];
                    if (!queryTermList.ContainsKey(term.TermValue.ToString()))
                    {
                        // Additional terms are split the same way as slot 0, but the expansion
                        // fields are always copied as they are.
                        spaces = new char[] { ' ' };
                        if (term.TermValue.LastIndexOfAny(spaces) > -1)
                        {
                            string[] splitElements = term.TermValue.Split(spaces);
                            for (int n = 0; n < splitElements.Length; n++)
                            {
                                if (!queryTermList.ContainsKey(splitElements[n].ToString()))
                                {
                                    QueryTerm termVal = new QueryTerm();
                                    termVal.TermValue = splitElements[n].ToString();
                                    termVal.Pos = term.Pos;
                                    termVal.Wnsn = term.Wnsn;
                                    termVal.ExpType = term.ExpType;
                                    termVal.ExpWeight = term.ExpWeight;
                                    termVal.RefTerm = term.RefTerm;
                                    termVal.RefTermValue = term.RefTermValue;
                                    queryTermList.Add(splitElements[n].ToString(), termVal);
                                }
                            }
                        }
                        QueryTerm termVal2 = new QueryTerm();
                        termVal2.TermValue = term.TermValue;
                        termVal2.Pos = term.Pos;
                        termVal2.Wnsn = term.Wnsn;
                        termVal2.ExpType = term.ExpType;
                        termVal2.ExpWeight = term.ExpWeight;
                        termVal2.RefTerm = term.RefTerm;
                        termVal2.RefTermValue = term.RefTermValue;
                        queryTermList.Add(term.TermValue.ToString(), termVal2);
                    }
                }
            }
            return queryTermList;
        }

        /// <summary>
        /// Reads the detailed matched-pattern XML and returns pattern id text mapped to the inner
        /// text of the first node named attribute anywhere under that pattern, leaving out patterns
        /// whose node is missing or empty. Keys are the untrimmed PatternId text ordered as
        /// strings, so "10" sorts before "9", and a repeated PatternId makes Add throw.
        /// </summary>
        private SortedList SelectPatternAttributeFromXml(string attribute)
        {
            string patId = "";
            SortedList list = new SortedList();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources referenced by the file.
            xmlDoc.XmlResolver = null;
            string path = ClassComponents.SettingsTool.GetSetting("XmlFilePath") + @"MatchedPatterns\Detailed\" + xmlPath;
            xmlDoc.Load(path);
            foreach (XmlNode patNode in xmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern/PatternId"))
            {
                if (patNode != null)
                {
                    patId = patNode.InnerText.ToString();
                    // patId is inserted unquoted, so the XPath compares the normalized PatternId
                    // with it as a number.
                    XmlNode attributeNode = xmlDoc.SelectSingleNode("/MatchedPatterns/MatchedPattern[normalize-space(PatternId)= " + patId + "]//" + attribute);
                    if ((attributeNode != null) && !attributeNode.InnerText.ToString().Equals(string.Empty))
                    {
                        list.Add(patId, attributeNode.InnerText.ToString());
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The "word-" prefix is part of the stored key; code that removes entries from words
        /// directly must add it too.
        /// </summary>
        public WordIndex LoadWord(string key)
        {
            return (WordIndex)words["word-" + key];
        }

        /// <summary>
        /// The "doc-" prefix is part of the stored key; code that removes entries from docs
        /// directly must add it too.
        /// </summary>
        public Document LoadDoc(string key)
        {
            return (Document)docs["doc-" + key];
        }

        public void SaveWord(string key, object obj)
        {
            words["word-" + key] = obj;
        }

        public void SaveDoc(string key, object obj)
        {
            docs["doc-" + key] = obj;
        }

        /// <summary>
        /// Returns the live values of docs, so later changes to the store show through it.
        /// </summary>
        public ICollection Documents()
        {
            return docs.Values;
        }
    }


}

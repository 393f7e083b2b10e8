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
    /// Scores one requirement component (system, use case or action list) against the pattern
    /// descriptions in the detailed matched-pattern XML. It keeps state across calls, so use one
    /// instance for one matching run.
    /// </summary>
    public class VSM_PC_WS
    {
        // Fields
        public Hashtable words = new Hashtable();
        public Hashtable docs = new Hashtable();
        public HttpContext context = HttpContext.Current;
        /// <summary>
        /// Holds the inverse document frequency for each pattern word, filled by
        /// GlobalTermWeighting. IndexDocument multiplies raw term weights by these values.
        /// </summary>
        public Hashtable allWords = new Hashtable();
        /// <summary>
        /// Counts how many pattern documents contain each word. Entries are added only for
        /// non-query documents, and the table is cleared once it has been turned into allWords.
        /// </summary>
        public Hashtable allWordsTemp = new Hashtable();
        public Hashtable weightedWords = new Hashtable();
        public Hashtable weightedWordsDone = new Hashtable();
        public Hashtable stemmedQueryTerms = new Hashtable();
        /// <summary>
        /// Collects the summed match weight of each pattern document towards the query. It is
        /// cleared at the start of every ReIndex with arguments.
        /// </summary>
        public Hashtable relativesHelp = new Hashtable();
        /// <summary>
        /// Maps a query term, or the term it was expanded from, to the list of SingleTerm matches
        /// found for the current pattern. It is cleared after each pattern is written.
        /// </summary>
        public Hashtable matchTerms = new Hashtable();
        public ArrayList matchedCompoundTermList = new ArrayList();
        public ArrayList actionTLCompList;
        /// <summary>
        /// Holds each pattern id's score summed over all attributes. Entries are added only for
        /// positive per-attribute scores.
        /// </summary>
        public LookupCollection overallScoreValuesInitial = new LookupCollection();
        public string partXmlPath;
        public SortedList patternDescriptions;
        public LookupCollection scoreValues = new LookupCollection();
        /// <summary>
        /// Holds the scores for one attribute, keyed by pattern id. It is folded into
        /// overallScoreValuesInitial and then cleared at the end of each CalculateScore.
        /// </summary>
        public LookupCollection scoreValuesInitial = new LookupCollection();
        public SystemTermListComp systemTLComp;
        public UseCaseTermListComp useCaseTLComp;
        /// <summary>
        /// These counters carry term ids from one WriteUseCaseCompToXml call to the next, so ids
        /// stay unique across patterns and attributes.
        /// </summary>
        protected int queryTermIDCounter;
        protected int matchTermIDCounter;
        public string xmlPath;

        // Methods
        public VSM_PC_WS(string xmlPath, string partXmlPath, object requestComponent, string componentType)
        {
            queryTermIDCounter = 0;
            matchTermIDCounter = 0;
            this.xmlPath = xmlPath;
            this.partXmlPath = partXmlPath;
            // componentType decides which of the three component fields is set. The others stay
            // null, and the Match method that uses an unset field fails. An unknown type sets
            // nothing.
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
        /// Indexes a pattern description, or a query given as text, under dockey. The document is
        /// built and counted only the first time. The word postings are refreshed on every call, so
        /// a repeated key overwrites its own postings and does not duplicate them.
        /// </summary>
        public void AddDocument(string dockey, string documentstring)
        {
            Document document = LoadDoc(dockey);
            if (document == null)
            {
                document = new Document(dockey, documentstring, null);
                // The query must not add to document frequencies, or every query word would look
                // one document more common in the IDF step.
                if (dockey != "query")
                {
                    int val;
                    object obj2;
                    foreach (string str in document.words.Keys)
                    {
                        val = 0;
                        obj2 = allWordsTemp[str];
                        if (obj2 == null)
                        {
                            val = 1;
                        }
                        else
                        {
                            val = (int)obj2;
                            val++;
                        }
                        allWordsTemp[str] = val;
                    }
                }
                SaveDoc(dockey, document);
            }
            foreach (string str2 in document.words.Keys)
            {
                WordIndex index = LoadWord(str2);
                if (index == null)
                {
                    index = new WordIndex();
                }
                // The posting stores this document's weight for the word, taken from
                // Document.words.
                index.documents[dockey] = document.words[str2];
                SaveWord(str2, index);
            }
        }

        /// <summary>
        /// Adds the query built from prepared term objects. The stemmed-term map is taken only when
        /// the query document is first created, and IndexDocument uses it to trace a stemmed word
        /// back to its QueryTerm.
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
            foreach (string str in document.words.Keys)
            {
                WordIndex index = LoadWord(str);
                if (index == null)
                {
                    index = new WordIndex();
                }
                index.documents[dockey] = document.words[str];
                SaveWord(str, index);
            }
        }

        /// <summary>
        /// Text-query variant. It uses whatever IDF values are already in allWords and does not
        /// recompute them. It clears the whole index after each pattern, so the query is indexed
        /// only once, before the first pattern.
        /// </summary>
        private void CalculateScore(SortedList patternDescriptions, string queryTerms, string componentType, string attributeType)
        {
            string s = "";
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
                s = patternDescriptions.GetKey(i).ToString().Trim();
                // Pattern keys must parse as long, or Convert.ToInt64 throws. Keys come from
                // PatternId text in the XML.
                ReIndex(Convert.ToInt64(s), componentType, attributeType);
                MostSimilarToInitial("query", Convert.ToInt64(s), componentType, attributeType);
                words.Clear();
                docs.Clear();
                matchTerms.Clear();
            }
            AddUpOverallScoreForQueryElements();
            scoreValuesInitial.Clear();
        }

        /// <summary>
        /// Runs in two passes. The first indexes every pattern only to count document frequencies
        /// and compute IDF. The second indexes the query and then one pattern at a time, scoring
        /// and removing each pattern before the next, so query relatives only ever cover the
        /// current pattern.
        /// </summary>
        private void CalculateScore(SortedList patternDescriptions, Hashtable queryTerms, string componentType, string attributeType)
        {
            words.Clear();
            docs.Clear();
            TermWeighting weighting = new TermWeighting();
            string s = "";
            for (int i = 0; i < patternDescriptions.Count; i++)
            {
                if (!patternDescriptions.GetByIndex(i).ToString().Equals(string.Empty))
                {
                    AddDocument(patternDescriptions.GetKey(i).ToString(), patternDescriptions.GetByIndex(i).ToString());
                }
            }
            // The IDF is computed with the pattern count, which includes patterns whose
            // description was empty and which were never indexed.
            GlobalTermWeighting(patternDescriptions.Count);
            allWordsTemp.Clear();
            words.Clear();
            docs.Clear();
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
                s = patternDescriptions.GetKey(j).ToString().Trim();
                ReIndex(Convert.ToInt64(s), componentType, attributeType);
                MostSimilarToInitial("query", Convert.ToInt64(s), componentType, attributeType);
                // Removes only the current pattern's words and document. The query's entries stay
                // for the next pattern, but the query's postings then still point at words shared
                // with the removed pattern until the next pattern overwrites them.
                foreach (string str2 in LoadDoc(patternDescriptions.GetKey(j).ToString()).words.Keys)
                {
                    words.Remove("word-" + str2);
                }
                docs.Remove("doc-" + patternDescriptions.GetKey(j).ToString());
                matchTerms.Clear();
            }
            AddUpOverallScoreForQueryElements();
            scoreValuesInitial.Clear();
            allWordsTemp.Clear();
            allWords.Clear();
            weightedWordsDone.Clear();
        }

        /// <summary>
        /// Turns document frequencies into IDF weights. For example, with 10 patterns and a word in
        /// 3 of them, the weight is ProbInverseDocumentFrequency(10, 3).
        /// </summary>
        private void GlobalTermWeighting(int noOfDocs)
        {
            TermWeighting weighting = new TermWeighting();
            foreach (string str in allWordsTemp.Keys)
            {
                int docFreq = Convert.ToInt32(allWordsTemp[str]);
                double num3 = weighting.ProbInverseDocumentFrequency(noOfDocs, docFreq);
                allWords[str] = num3;
            }
        }

        /// <summary>
        /// Adds this attribute's positive scores into the running total per pattern. Zero scores
        /// are skipped, so a pattern that never matches gets no total entry, and the later filter
        /// drops it.
        /// </summary>
        private void AddUpOverallScoreForQueryElements()
        {
            double d;
            foreach (object obj2 in scoreValuesInitial.Keys)
            {
                d = 0.0;
                double num2 = Convert.ToDouble(scoreValuesInitial[obj2]);
                object obj3 = overallScoreValuesInitial[obj2];
                if (num2 > 0.0)
                {
                    if (obj3 == null)
                    {
                        d = num2;
                        overallScoreValuesInitial.Add(obj2, d);
                    }
                    else
                    {
                        // The entry is removed and added again because LookupCollection is updated
                        // here only through Add.
                        d = (double)obj3;
                        d += num2;
                        overallScoreValuesInitial.Remove(obj2);
                        overallScoreValuesInitial.Add(obj2, d);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes relatives for every indexed document, then writes the current pattern's
        /// per-term matches to XML for the given component type.
        /// </summary>
        public void ReIndex(long currentPatternId, string componentType, string attributeType)
        {
            object obj2;
            Document document;
            foreach (object obj3 in docs.Values)
            {
                obj2 = obj3;
                if (obj2 is Document)
                {
                    document = (Document)obj2;
                    document.relatives.Clear();
                    relativesHelp.Clear();
                }
            }
            foreach (object obj4 in docs.Values)
            {
                obj2 = obj4;
                if (obj2 is Document)
                {
                    document = (Document)obj2;
                    // Each root call gets fresh restriction sets, so words and documents already
                    // seen in one traversal are skipped only within that traversal.
                    IndexDocument(document, document.relatives, relativesHelp, new Hashtable(), new Hashtable(), 1.0, 1, currentPatternId, componentType, attributeType);
                }
            }
            WriteMatchedPatterns patterns = new WriteMatchedPatterns(xmlPath, partXmlPath);
            if (componentType.Equals("SystemComp"))
            {
                patterns.WriteSystemCompToXml(matchTerms, attributeType, currentPatternId);
            }
            else if (componentType.Equals("UseCaseComp"))
            {
                // The writer is rebuilt for every pattern, so the counters are passed in and read
                // back to keep ids running on.
                patterns.AssignTermIDCounter(queryTermIDCounter, matchTermIDCounter);
                patterns.WriteUseCaseCompToXml(matchTerms, attributeType, currentPatternId);
                queryTermIDCounter = patterns.GetQueryTermIDCounter();
                matchTermIDCounter = patterns.GetMatchTermIDCounter();
            }
            else if (componentType.Equals("ActionComp"))
            {
                patterns.WriteActionCompToXml(matchTerms, attributeType, currentPatternId);
            }
        }

        public void ReIndex()
        {
            object obj2;
            Document document;
            foreach (object obj3 in docs.Values)
            {
                obj2 = obj3;
                if (obj2 is Document)
                {
                    document = (Document)obj2;
                    document.relatives.Clear();
                }
            }
            foreach (object obj4 in docs.Values)
            {
                obj2 = obj4;
                if (obj2 is Document)
                {
                    document = (Document)obj2;
                }
            }
        }

        /// <summary>
        /// Spreads a document's normalised term weights to every other document that shares a word,
        /// accumulating them in relatives. It then recurses into those documents up to depth 9. The
        /// return value is always 0; results live in relatives, relativesHelp and matchTerms.
        /// </summary>
        private double IndexDocument(Document parent, Hashtable relatives, Hashtable relativesHelp, Hashtable restrictwords, Hashtable restrictdocs, double relativeScore, int depth, long currentPatternId, string componentType, string attributeType)
        {
            double score = 0.0;
            weightedWords.Clear();
            foreach (string str in parent.words.Keys)
            {
                object o = parent.words[str];
                double num2 = (double)o;
                // Words with a zero IDF, or with a negative weight after weighting, are floored to
                // 0.1, so a shared word always adds something. Words missing from allWords keep
                // their raw weight.
                if (allWords[str] != null)
                {
                    if (Convert.ToDouble(allWords[str]) != 0.0)
                    {
                        num2 *= (double)allWords[str];
                    }
                    else
                    {
                        num2 = 0.1;
                    }
                }
                if (num2 < 0.0)
                {
                    num2 = 0.1;
                }
                if (num2 > score)
                {
                    score = num2;
                }
                weightedWords[str] = num2;
            }
            foreach (string str2 in parent.words.Keys)
            {
                if (restrictwords[str2] == null)
                {
                    restrictwords[str2] = str2;
                    WordIndex index = LoadWord(str2);
                    if (index == null || index.documents.Count == 0)
                    {
                        continue;
                    }
                    double num = (double)weightedWords[str2];
                    // The weight is normalised by the document's largest weight, so the strongest
                    // term adds 1.0. For example, weights 0.6 and 0.3 add 1.0 and 0.5. An all-zero
                    // document would divide by zero.
                    double num5 = num / score;
                    foreach (string str3 in index.documents.Keys)
                    {
                        if (!str3.Equals(parent.dockey))
                        {
                            object obj3 = relatives[str3];
                            relatives[str3] = num5 + ((obj3 != null) ? ((double)obj3) : 0.0);
                            if (str3.Equals("query"))
                            {
                                object obj4 = relativesHelp[parent.dockey];
                                relativesHelp[parent.dockey] = num5 + ((obj4 != null) ? ((double)obj4) : 0.0);
                            }
                            if (parent.dockey.Equals("query"))
                            {
                                // When the query is the source, each pattern containing the word
                                // yields a match record keyed by the term it was expanded from, or
                                // by the term itself if it is original.
                                SingleTerm term = new SingleTerm();
                                // Every query word must have an entry in stemmedQueryTerms, or
                                // term2 is null and the next line throws.
                                QueryTerm term2 = (QueryTerm)stemmedQueryTerms[str2];
                                if (term2.RefTermValue != null)
                                {
                                    if (matchTerms.ContainsKey(term2.RefTermValue))
                                    {
                                        ArrayList list = (ArrayList)matchTerms[term2.RefTermValue];
                                        term.TermValue = term2.TermValue;
                                        term.MatchValue = Math.Round(num5, 4);
                                        term.RefTermValue = term2.RefTermValue;
                                        term.ExpType = term2.ExpType;
                                        list.Add(term);
                                        matchTerms.Remove(term2.RefTermValue);
                                        matchTerms.Add(term2.RefTermValue, list);
                                    }
                                    else
                                    {
                                        term.TermValue = term2.TermValue;
                                        term.MatchValue = Math.Round(num5, 4);
                                        term.RefTermValue = term2.RefTermValue;
                                        term.ExpType = term2.ExpType;
                                        ArrayList list2 = new ArrayList();
                                        list2.Add(term);
                                        matchTerms.Add(term2.RefTermValue, list2);
                                    }
                                }
                                else if (matchTerms.ContainsKey(term2.TermValue))
                                {
                                    ArrayList list3 = (ArrayList)matchTerms[term2.TermValue];
                                    term.TermValue = term2.TermValue;
                                    term.MatchValue = Math.Round(num5, 4);
                                    term.RefTermValue = term2.TermValue;
                                    term.ExpType = "original";
                                    list3.Add(term);
                                    matchTerms.Remove(term2.TermValue);
                                    matchTerms.Add(term2.TermValue, list3);
                                }
                                else
                                {
                                    term.TermValue = term2.TermValue;
                                    term.MatchValue = Math.Round(num5, 4);
                                    term.RefTermValue = term2.TermValue;
                                    term.ExpType = "original";
                                    ArrayList list4 = new ArrayList();
                                    list4.Add(term);
                                    matchTerms.Add(term2.TermValue, list4);
                                }
                            }
                        }
                    }
                }
            }
            // Depth caps the recursion. relativeScore is halved on each level but never used in
            // the sums.
            if (depth >= 9)
            {
                return 0.0;
            }
            // The keys are copied, because recursion adds entries to relatives while this loop
            // runs.
            ArrayList array = new ArrayList(relatives.Keys);
            foreach (string str4 in array)
            {
                if (restrictdocs[str4] == null)
                {
                    restrictdocs[str4] = str4;
                    Document doc = LoadDoc(str4);
                    if (doc != parent)
                    {
                        IndexDocument(doc, relatives, relativesHelp, restrictwords, restrictdocs, relativeScore / 2.0, depth + 1, currentPatternId, componentType, attributeType);
                    }
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Copies the query's relatives into per-attribute scores keyed by document key. Equal
        /// scores collide as SortedList keys, so only the last document with a given score is kept.
        /// With no relatives the current pattern is recorded with 0.
        /// </summary>
        public void MostSimilarToInitial(string dockey, long currentPatternId, string componentType, string attributeType)
        {
            Document document = LoadDoc(dockey);
            if (document != null)
            {
                SortedList list = new SortedList();
                if (document.relatives.Count > 0)
                {
                    object str = "";
                    foreach (DictionaryEntry entry in document.relatives)
                    {
                        double key = (double)entry.Value;
                        list[key] = entry.Key;
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        scoreValuesInitial.Add(list.GetByIndex(i), list.GetKey(i));
                    }
                    for (int j = list.Count - 1; j >= 0; j--)
                    {
                        string s = (string)list.GetByIndex(j);
                        str = list.GetKey(j);
                    }
                }
                else
                {
                    double num3 = 0.0;
                    scoreValuesInitial.Add(currentPatternId, num3);
                }
            }
        }

        public void MostSimilarTo(string dockey, int patternID)
        {
            Document document = LoadDoc(dockey);
            if (document != null)
            {
                SortedList list = new SortedList();
                if (document.relatives.Count > 0)
                {
                    object str = "";
                    foreach (DictionaryEntry entry in document.relatives)
                    {
                        double key = (double)entry.Value;
                        list[key] = entry.Key;
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        scoreValues.Add(list.GetByIndex(i), list.GetKey(i));
                    }
                    for (int j = list.Count - 1; j >= 0; j--)
                    {
                        string s = (string)list.GetByIndex(j);
                        str = list.GetKey(j);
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
        /// Scores each present use-case attribute against its matching pattern XML element,
        /// accumulating totals. It then drops non-matching patterns, normalises the rest to 0–100
        /// and writes the basic and sorted XML.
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
            if (useCaseTLComp.Actors != null)
            {
                queryTerms = new Hashtable();
                for (int i = 0; i < useCaseTLComp.Actors.Count; i++)
                {
                    ActorTermList list = (ActorTermList)useCaseTLComp.Actors[i];
                    ArrayList actors = list.ActorName;
                    Hashtable hashtable2 = CollectAllQueryTermsForAttribute(actors);
                    foreach (string str in hashtable2.Keys)
                    {
                        queryTerms[str] = hashtable2[str];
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
            if (selectedFReqsDescr != null)
            {
                for (int j = 0; j < selectedFReqsDescr.Count; j++)
                {
                    FunctReqComp comp = (FunctReqComp)selectedFReqsDescr[j];
                    queryTerms = CollectAllQueryTermsForAttribute(comp.Description);
                    patternDescriptions = SelectPatternAttributeFromXml("ShortPatternDescription");
                    CalculateScore(patternDescriptions, queryTerms, "UseCaseComp", "FunctReq");
                }
            }
            if (selectedNFReqsDescr != null)
            {
            }
            NodeDeleteManager manager = new NodeDeleteManager("PC");
            ArrayList list2 = new ArrayList();
            // Uses patternDescriptions from the last attribute scored, and is null if no attribute
            // was present. Patterns with no total score are marked for deletion.
            for (int k = 0; k < patternDescriptions.Count; k++)
            {
                string s = patternDescriptions.GetKey(k).ToString().Trim();
                object obj2 = overallScoreValuesInitial[patternDescriptions.GetKey(k)];
                if (obj2 == null)
                {
                    list2.Add(s);
                }
            }
            object o;
            double num5;
            foreach (object obj3 in overallScoreValuesInitial.Keys)
            {
                o = obj3;
                double num3 = Convert.ToDouble(overallScoreValuesInitial[o]);
                // Totals below 0.01 count as no match. Removing from the collection while
                // enumerating its keys can throw, depending on how LookupCollection enumerates.
                if (num3 < 0.01)
                {
                    list2.Add(o.ToString());
                    overallScoreValuesInitial.Remove(o);
                }
            }
            int num4 = manager.ProcessFile(@"\Detailed\" + xmlPath, "MatchedPattern", "PatternId", null, list2);
            Hashtable hashtable = new Hashtable();
            foreach (object obj4 in overallScoreValuesInitial.Keys)
            {
                o = obj4;
                num5 = (double)overallScoreValuesInitial[o];
                double num6 = Math.Round(num5, 4);
                hashtable.Add(o, num6);
            }
            StatsNormalization normalization = new StatsNormalization();
            double avg = normalization.GetAvg(hashtable);
            double stdDev = normalization.GetStandardDeviation(hashtable);
            Hashtable scaledScores = new Hashtable();
            foreach (object obj5 in hashtable.Keys)
            {
                o = obj5;
                // Scores are normalised by the mean and standard deviation, rounded to two places
                // and scaled by 100. For example, 0.734 becomes 0.73, then 73. Values above 100
                // are capped, and negative results are not raised.
                num5 = normalization.StatisticalNormalization((double)hashtable[o], avg, stdDev);
                double num7 = Math.Round(num5, 2);
                num7 *= 100.0;
                if (num7 > 100.0)
                {
                    num7 = 100.0;
                }
                scaledScores.Add(o, num7);
            }
            WriteMatchedPatterns patterns = new WriteMatchedPatterns(xmlPath, partXmlPath);
            patterns.UpdateOverallMatchScore(scaledScores);
            patterns.WriteDifferentVersionMatchedPatternsToXml("Basic");
            // The file is processed again by PatternId and then by PatternName, after the scores
            // are written and before sorting.
            int num9 = manager.ProcessFile(@"\Detailed\" + xmlPath, "PatternId", null, null, null);
            int num10 = manager.ProcessFile(@"\Detailed\" + xmlPath, "PatternName", null, null, null);
            patterns.TransformXmlToSortedXml("Basic");
        }

        public void MatchActionCompToPatterns(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
        {
            if (actionTLCompList != null)
            {
                for (int i = 0; i < actionTLCompList.Count; i++)
                {
                    ActionTermListComp comp = (ActionTermListComp)actionTLCompList[i];
                    if (comp.Actors != null)
                    {
                        for (int k = 0; k < useCaseTLComp.Actors.Count; k++)
                        {
                            ActorTermList list = (ActorTermList)useCaseTLComp.Actors[k];
                            SingleTerm term = (SingleTerm)list.ActorName[0];
                        }
                    }
                    if (comp.NatLang != null)
                    {
                    }
                    if (comp.Other != null)
                    {
                    }
                    if (comp.FunctReqs != null)
                    {
                        int num3 = 0;
                        while (num3 < comp.FunctReqs.Count)
                        {
                            num3++;
                        }
                    }
                    if (comp.NonFunctReqs != null)
                    {
                        for (int m = 0; m < comp.NonFunctReqs.Count; m += 2)
                        {
                        }
                    }
                }
            }
        }

        private string CollectAllQueryTermsForAttribute_OLD(ArrayList componentList)
        {
            string str = "";
            ArrayList list = (ArrayList)componentList[0];
            if (list != null)
            {
                string str2 = "";
                for (int i = 0; i < list.Count; i++)
                {
                    SingleTerm term = (SingleTerm)list[i];
                    str2 = str2 + term.TermValue.ToString();
                    str2 = str2 + "¬";
                    if (term.RefTermValue != null)
                    {
                        str2 = str2 + term.ExpWeight.ToString();
                    }
                    else
                    {
                        str2 = str2 + "1.0";
                    }
                    if ((i + 1) < list.Count)
                    {
                        str2 = str2 + ",";
                    }
                }
                str = str + str2;
            }
            ArrayList list2 = (ArrayList)componentList[1];
            if (list2 != null)
            {
                string str4 = "";
                for (int j = 0; j < list2.Count; j++)
                {
                    CompoundTerm term2 = (CompoundTerm)list2[j];
                    str4 = str4 + term2.TermValue.ToString();
                    str4 = str4 + ", ";
                }
                str = str + str4;
            }
            ArrayList list3 = (ArrayList)componentList[2];
            if (list3 != null)
            {
                string str6 = "";
                for (int k = 0; k < list3.Count; k++)
                {
                    AdditionalTerm term3 = (AdditionalTerm)list3[k];
                    str6 = str6 + term3.TermValue.ToString();
                    str6 = str6 + "¬";
                    str6 = str6 + term3.ExpWeight.ToString();
                    if ((k + 1) < list3.Count)
                    {
                        str6 = str6 + ",";
                    }
                }
                str = str + str6;
            }
            return str;
        }

        /// <summary>
        /// Builds the query term map from single, compound and additional terms, keyed by term
        /// text. Multi-word single and additional terms also add each word on its own, inheriting
        /// the parent's expansion data. The first entry for a text wins, except that a repeated
        /// whole term after its words were added makes Add throw.
        /// </summary>
        private Hashtable CollectAllQueryTermsForAttribute(ArrayList componentList)
        {
            string term;
            Hashtable hashtable = new Hashtable();
            ArrayList list = (ArrayList)componentList[0];
            char[] separator;
            if (list != null)
            {
                Hashtable hashtable2 = new Hashtable();
                for (int i = 0; i < list.Count; i++)
                {
                    SingleTerm term2 = (SingleTerm)list[i];
                    if (!hashtable.ContainsKey(term2.TermValue.ToString()))
                    {
                        separator = new char[] { ' ' };
                        if (term2.TermValue.LastIndexOfAny(separator) > -1)
                        {
                            string[] strArray = term2.TermValue.Split(separator);
                            for (int m = 0; m < strArray.Length; m++)
                            {
                                if (!hashtable.ContainsKey(strArray[m].ToString()))
                                {
                                    QueryTerm term5 = new QueryTerm();
                                    term5.TermValue = strArray[m].ToString();
                                    term5.Pos = term2.Pos;
                                    term5.Wnsn = term2.Wnsn;
                                    if (term2.ExpType != null)
                                    {
                                        term5.ExpType = term2.ExpType;
                                        term5.ExpWeight = term2.ExpWeight;
                                        term5.RefTerm = term2.RefTerm;
                                        term5.RefTermValue = term2.RefTermValue;
                                        hashtable.Add(strArray[m].ToString(), term5);
                                    }
                                    else
                                    {
                                        term5.Occurrence = term2.Occurrence;
                                        term5.ExpType = null;
                                        term5.RefTermValue = null;
                                        hashtable.Add(strArray[m].ToString(), term5);
                                    }
                                }
                            }
                        }
                        QueryTerm term6 = new QueryTerm();
                        term6.TermValue = term2.TermValue;
                        term6.Pos = term2.Pos;
                        term6.Wnsn = term2.Wnsn;
                        if (term2.ExpType != null)
                        {
                            term6.ExpType = term2.ExpType;
                            term6.ExpWeight = term2.ExpWeight;
                            term6.RefTerm = term2.RefTerm;
                            term6.RefTermValue = term2.RefTermValue;
                            hashtable.Add(term2.TermValue.ToString(), term6);
                        }
                        else
                        {
                            term6.Occurrence = term2.Occurrence;
                            term6.ExpType = null;
                            term6.RefTermValue = null;
                            hashtable.Add(term2.TermValue.ToString(), term6);
                        }
                    }
                }
            }
            ArrayList list2 = (ArrayList)componentList[1];
            if (list2 != null)
            {
                for (int j = 0; j < list2.Count; j++)
                {
                    CompoundTerm term7 = (CompoundTerm)list2[j];
                    if (!hashtable.ContainsKey(term7.TermValue.ToString()))
                    {
                        QueryTerm term8 = new QueryTerm();
                        term8.TermValue = term7.TermValue;
                        term8.Pos = term7.Pos;
                        term8.Occurrence = term7.Occurrence;
                        term8.ExpWeight = term7.CompWeight;
                        term8.RefTermValue = term7.RefTermValue;
                        hashtable.Add(term7.TermValue.ToString(), term8);
                    }
                }
            }
            ArrayList list3 = (ArrayList)componentList[2];
            if (list3 != null)
            {
                for (int k = 0; k < list3.Count; k++)
                {
                    AdditionalTerm term3 = (AdditionalTerm)list3[k];
                    if (!hashtable.ContainsKey(term3.TermValue.ToString()))
                    {
                        separator = new char[] { ' ' };
                        if (term3.TermValue.LastIndexOfAny(separator) > -1)
                        {
                            string[] strArray2 = term3.TermValue.Split(separator);
                            for (int n = 0; n < strArray2.Length; n++)
                            {
                                if (!hashtable.ContainsKey(strArray2[n].ToString()))
                                {
                                    QueryTerm term10 = new QueryTerm();
                                    term10.TermValue = strArray2[n].ToString();
                                    term10.Pos = term3.Pos;
                                    term10.Wnsn = term3.Wnsn;
                                    term10.ExpType = term3.ExpType;
                                    term10.ExpWeight = term3.ExpWeight;
                                    term10.RefTerm = term3.RefTerm;
                                    term10.RefTermValue = term3.RefTermValue;
                                    hashtable.Add(strArray2[n].ToString(), term10);
                                }
                            }
                        }
                        QueryTerm term11 = new QueryTerm();
                        term11.TermValue = term3.TermValue;
                        term11.Pos = term3.Pos;
                        term11.Wnsn = term3.Wnsn;
                        term11.ExpType = term3.ExpType;
                        term11.ExpWeight = term3.ExpWeight;
                        term11.RefTerm = term3.RefTerm;
                        term11.RefTermValue = term3.RefTermValue;
                        hashtable.Add(term3.TermValue.ToString(), term11);
                    }
                }
            }
            return hashtable;
        }

        /// <summary>
        /// Reads the given element for every pattern in the detailed XML, keyed by PatternId text.
        /// Empty or missing elements are skipped. The id is put unquoted into the XPath, so only
        /// numeric ids select correctly.
        /// </summary>
        private SortedList SelectPatternAttributeFromXml(string attribute)
        {
            string str = "";
            SortedList list = new SortedList();
            XmlDocument document = new XmlDocument();
            // External entities and DTDs are not resolved while the file is loaded.
            document.XmlResolver = null;
            string str2 = ClassComponents.SettingsTool.GetSetting("XmlFilePath") + @"MatchedPatterns\Detailed\" + xmlPath;
            document.Load(str2);
            foreach (XmlNode node in document.SelectNodes("/MatchedPatterns/MatchedPattern/PatternId"))
            {
                if (node != null)
                {
                    str = node.InnerText.ToString();
                    XmlNode node2 = document.SelectSingleNode("/MatchedPatterns/MatchedPattern[normalize-space(PatternId)= " + str + "]//" + attribute);
                    if ((node2 != null) && !node2.InnerText.ToString().Equals(string.Empty))
                    {
                        list.Add(str, node2.InnerText.ToString());
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The prefixes keep word and document keys apart in their separate tables.
        /// </summary>
        public WordIndex LoadWord(string key)
        {
            return (WordIndex)words["word-" + key];
        }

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

        public ICollection Documents()
        {
            return docs.Values;
        }
    }


}

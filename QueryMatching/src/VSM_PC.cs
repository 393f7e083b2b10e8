/*
 * Scores stored pattern descriptions against terms taken from a use-case component, then writes
 * per-term match details and normalized overall scores to XML files. MatchUseCaseCompToPatterns
 * drives the work: for each filled attribute it builds a query-term table, reads pattern texts for
 * a matching XML element, and calls CalculateScore. CalculateScore first counts in how many
 * patterns each word occurs and turns those counts into global weights. It then pairs the query
 * document with one pattern at a time, letting ReIndex and IndexDocument fill relative scores and
 * matched terms, and MostSimilarToInitial record the score. Scores are summed per pattern across
 * attributes in instance tables, which the driver filters, normalizes to percentages and writes
 * back.
 */
namespace QueryMatching
{
  using System;
  using System.Collections;
  using System.Web;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using ClassComponents;
  using NLP;
  using WordNet;
  using System.Xml;
  using XMLProc;
  using System.Runtime;

  /// <summary>
  /// Documents are indexed by word in words and docs and then compared; a word's weight is its
  /// local weight in a Document scaled by its global weight in allWords.
  /// </summary>
  public class VSM_PC
  {
    /// <summary>
    /// The word index of this matcher; CalculateScore clears it.
    /// </summary>
    public Hashtable words = new Hashtable();

    /// <summary>
    /// Returns null when the word has not been indexed, since a Hashtable yields null for a missing
    /// key; AddDocument relies on that null to create a fresh WordIndex.
    /// </summary>
    public WordIndex LoadWord(string key)
    {
      return (WordIndex)words["word-" + key];
    }
    /// <summary>
    /// Replaces any earlier entry for the word; AddDocument stores the index back even when it only
    /// changed an existing one, which is harmless because LoadWord handed out that same object.
    /// </summary>
    public void SaveWord(string key, object obj)
    {
      words["word-" + key] = obj;
    }

    /// <summary>
    /// Cleared like words; keys carry a "doc-" prefix so they stay apart
    /// from word keys.
    /// </summary>
    public Hashtable docs = new Hashtable();

    /// <summary>
    /// Returns null for an unknown key; AddDocument uses that to build each document only once, and
    /// MostSimilarToInitial returns early on it.
    /// </summary>
    public Document LoadDoc(string key)
    {
      return (Document)docs["doc-" + key];
    }
    public void SaveDoc(string key, object obj)
    {
      docs["doc-" + key] = obj;
    }
    /// <summary>
    /// The collection is the live value view of docs, so it follows later SaveDoc, Remove and Clear
    /// calls.
    /// </summary>
    public ICollection Documents()
    {
      return docs.Values;
    }

    public HttpContext context = HttpContext.Current;

    /// <summary>
    /// Global weight per word, written by GlobalTermWeighting from allWordsTemp and read by
    /// IndexDocument to scale each document's own word weight; words that occur only in the query
    /// never get an entry.
    /// </summary>
    public Hashtable allWords = new Hashtable();

    /// <summary>
    /// Number of non-query documents in which each word occurs, counted by the text-based
    /// AddDocument; a word found in patterns 3 and 8 ends up at 2.
    /// </summary>
    public Hashtable allWordsTemp = new Hashtable();

    /// <summary>
    /// Scratch table of the scaled weight of each word of the document IndexDocument is walking;
    /// every call clears it, which is harmless for the caller because recursion starts only after
    /// the caller has finished reading it.
    /// </summary>
    public Hashtable weightedWords = new Hashtable();

    public Hashtable weightedWordsDone = new Hashtable();

    /// <summary>
    /// Maps each word of the query document to its QueryTerm; IndexDocument looks up every query
    /// word here, so the table must cover all of them.
    /// </summary>
    public Hashtable stemmedQueryTerms = new Hashtable();

    /// <summary>
    /// Per document key, the summed word ratios that pointed at the query document; ReIndex clears
    /// it before each round.
    /// </summary>
    public Hashtable relativesHelp = new Hashtable();

    /// <summary>
    /// Matched query terms for the current pattern, keyed by reference term or by the term itself,
    /// each value an ArrayList of SingleTerm; ReIndex hands it to the XML writer and CalculateScore
    /// clears it before the next pattern.
    /// </summary>
    public Hashtable matchTerms = new Hashtable();
    
    public ArrayList matchedCompoundTermList = new ArrayList();

    /// <summary>
    /// Running total of each pattern's score over every attribute matched by this instance; only
    /// positive per-attribute scores are added.
    /// </summary>
    public LookupCollection overallScoreValuesInitial = new LookupCollection();

    /// <summary>
    /// Per-attribute scores, one or more entries per call to MostSimilarToInitial; emptied once
    /// they have been added to the totals.
    /// </summary>
    public LookupCollection scoreValuesInitial = new LookupCollection();

    /// <summary>
    /// Filled only by MostSimilarTo; no method in this class clears it.
    /// </summary>
    public LookupCollection scoreValues = new LookupCollection();

    /// <summary>
    /// File name under the Detailed folder that holds the matched patterns; read by
    /// SelectPatternAttributeFromXml and passed to the XML writer and the node deleter.
    /// </summary>
    public string xmlPath;

    public string partXmlPath;

    /// <summary>
    /// Both counters are handed to each new WriteMatchedPatterns in ReIndex and read back
    /// afterwards, so the next writer starts from the values the previous write left behind rather
    /// than from zero.
    /// </summary>
    protected int queryTermIDCounter = 0;

    protected int matchTermIDCounter = 0;

    /// <summary>
    /// The constructor sets only one of the three component fields, chosen by componentType, and
    /// the matching Match...ToPatterns method dereferences it.
    /// </summary>
    public SystemTermListComp systemTLComp;

    public UseCaseTermListComp useCaseTLComp;

    public ArrayList actionTLCompList;

    public SortedList patternDescriptions;  

    /// <summary>
    /// componentType picks the field that receives requestComponent; any other value leaves all
    /// three null, and a component of the wrong type makes the cast throw InvalidCastException.
    /// </summary>
    public VSM_PC(string xmlPath, string partXmlPath, object requestComponent, string componentType)
    {
      this.xmlPath = xmlPath;
      this.partXmlPath = partXmlPath;

      if (componentType.Equals("SystemComp"))
        this.systemTLComp = (SystemTermListComp)requestComponent;
      else if (componentType.Equals("UseCaseComp"))
        this.useCaseTLComp = (UseCaseTermListComp)requestComponent;
      else if (componentType.Equals("ActionComp"))
        this.actionTLCompList = (ArrayList)requestComponent;                      
    }

    /// <summary>
    /// Builds the document only once per key; a second call with the same key skips construction
    /// and counting but still rewrites that document's word weights into the index.
    /// </summary>
    public void AddDocument(string dockey, string documentstring)
    {
      Document doc = LoadDoc(dockey);
      if (doc == null)
      {
        doc = new Document(dockey, documentstring, null);
        // Only non-query documents add to allWordsTemp, so document frequencies describe the
        // pattern set alone.
        if (dockey!="query")
          {
            // The keys of doc.words are distinct, so each document raises a word's count by at
            // most one.
            foreach(object id in doc.words.Keys)
              {
                int docId = 0;
    
                // The first sighting stores 1; later documents read the boxed count and add one,
                // so a third pattern containing the word turns 2 into 3.
                object objNumDocsFound = allWordsTemp[(String)id];
                if (objNumDocsFound == null)
                  {
                    docId = 1;
                  }
                else
                  {
                    docId = (int)objNumDocsFound;
    
                    docId++;
                  }
    
                allWordsTemp[(String)id] = docId;
              }
          }
        SaveDoc(dockey, doc);
      }      
      // Registers this document's weight for every word under its key, so each WordIndex maps
      // document keys to that word's weight in them; IndexDocument walks these maps to find
      // documents that share a word.
      foreach(String word in doc.words.Keys)
      {
        WordIndex wordIndex = LoadWord(word);
        if (wordIndex == null)
        {
          wordIndex = new WordIndex();
        }
        wordIndex.documents[dockey] =  doc.words[word];
        SaveWord(word, wordIndex);
      }
    }

    /// <summary>
    /// Builds the query document from prepared query terms instead of text and leaves allWordsTemp
    /// untouched; stemmedQueryTerms is replaced only when the document is new, so a query already
    /// in docs keeps the previous lookup table.
    /// </summary>
    public void AddDocument(string dockey, Hashtable queryTerms)
    {
      Document doc = LoadDoc(dockey);
      if (doc == null)
      {
        doc = new Document(dockey, "", queryTerms);
        SaveDoc(dockey, doc);
        stemmedQueryTerms = doc.stemmedQueryTerms;
      }      
      foreach(String word in doc.words.Keys)
      {
        WordIndex wordIndex = LoadWord(word);
        if (wordIndex == null)
        {
          wordIndex = new WordIndex();
        }
        wordIndex.documents[dockey] =  doc.words[word];
        SaveWord(word, wordIndex);
      }
    }

    /// <summary>
    /// Text-query variant: words, docs and matchTerms are emptied at the end of every pattern pass,
    /// so each later pass starts from empty tables. Pattern keys must parse as long, or
    /// Convert.ToInt64 throws.
    /// </summary>
    private void CalculateScore(SortedList patternDescriptions, string queryTerms, string componentType, 
                                string attributeType)
    {
      string compId = "";

      //add query-document
      //adding queryTermList as a document:
      if (!queryTerms.Equals(String.Empty))
       AddDocument("query", queryTerms);

      for (int i=0; i<patternDescriptions.Count; i++)
      {
        if (!patternDescriptions.GetByIndex(i).ToString().Equals(String.Empty)) 
          AddDocument(patternDescriptions.GetKey(i).ToString(), patternDescriptions.GetByIndex(i).ToString());

        // The key is trimmed before parsing, so ids padded with spaces still convert.
        compId = patternDescriptions.GetKey(i).ToString().Trim();

        this.ReIndex(System.Convert.ToInt64(compId), componentType, attributeType);
        this.MostSimilarToInitial("query", System.Convert.ToInt64(compId), componentType, 
                                  attributeType);
        
        //clear all data
        words.Clear();
        docs.Clear();
        matchTerms.Clear();
      }
      
      //add overall score-values from different OverallScoreValues on the query terms
      //between the patterns and the component
      this.AddUpOverallScoreForQueryElements();

      scoreValuesInitial.Clear();
    }

    /// <summary>
    /// Runs one attribute's comparison in two passes over the same pattern texts. The first pass
    /// only fills allWordsTemp so GlobalTermWeighting can turn document frequencies into allWords;
    /// after the tables are emptied, the second pass keeps the query document while adding, scoring
    /// and removing one pattern at a time.
    /// </summary>
    private void CalculateScore(SortedList patternDescriptions, Hashtable queryTerms, 
                                string componentType, string attributeType)
    {
      // The tables may still hold entries from an earlier attribute, and they would skew the document
      // frequencies.
      words.Clear();
      docs.Clear();

      TermWeighting weighting = new TermWeighting();

      string compId = "";

      for (int i=0; i<patternDescriptions.Count; i++)
      {
        if (!patternDescriptions.GetByIndex(i).ToString().Equals(String.Empty)) 
          AddDocument(patternDescriptions.GetKey(i).ToString(), patternDescriptions.GetByIndex(i).ToString());
      }

      //calculate Global-Term-Weight
      this.GlobalTermWeighting(patternDescriptions.Count);

      // The counts are no longer needed once turned into weights, and emptying words and docs lets
      // the query and each pattern be indexed without the other patterns.
      allWordsTemp.Clear();
      words.Clear();
      docs.Clear();

      //adding queryTermList as a document:
      if (queryTerms.Count>0) //is there at least one query-term?
       AddDocument("query", queryTerms);

      // When there were no query terms, no query document exists, so MostSimilarToInitial returns
      // at once and records no score for this attribute's patterns.
      for (int i=0; i<patternDescriptions.Count; i++)
      {
        if (!patternDescriptions.GetByIndex(i).ToString().Equals(String.Empty)) 
          AddDocument(patternDescriptions.GetKey(i).ToString(), patternDescriptions.GetByIndex(i).ToString());

        compId = patternDescriptions.GetKey(i).ToString().Trim();

        // ReIndex computes relatives for the documents now present and writes this pattern's
        // matched terms; MostSimilarToInitial then records the query's score for the pattern.
        this.ReIndex(System.Convert.ToInt64(compId), componentType, attributeType);
        this.MostSimilarToInitial("query", System.Convert.ToInt64(compId), componentType, 
                                   attributeType);

        //empty all specifc indices:
        Document singleDoc = this.LoadDoc(patternDescriptions.GetKey(i).ToString());

        // Drops the whole WordIndex entry of each word of this pattern, together with the pattern
        // document below, so the next iteration does not see this pattern as a relative of the
        // query.
        foreach (String word in singleDoc.words.Keys)
        {
          words.Remove("word-"+word); //wordIndex in wordlist
        }

        // The "doc-" prefix is written out here because docs is reached directly rather than
        // through a helper.
        docs.Remove("doc-"+patternDescriptions.GetKey(i)); //document in doclist

        //clear all data
        matchTerms.Clear();
      }

      //add overall score-values from different OverallScoreValues on the query terms
      //between the patterns and the component
      this.AddUpOverallScoreForQueryElements();

      // The per-attribute scores are now in the totals; clearing them keeps the next attribute
      // from adding them a second time.
      scoreValuesInitial.Clear();

      //to calculate global-term-weights for next doc-subset:
      allWordsTemp.Clear();
      // Resetting the global weights makes the next call recompute them from its own pattern set.
      allWords.Clear();

      weightedWordsDone.Clear();
    }

    /// <summary>
    /// Term Weighting
    /// </summary>
    /// <param name="noOfDocs"></param>
    private void GlobalTermWeighting(int noOfDocs)
    {
      // Converts each word's document count into a global weight with
      // ProbInverseDocumentFrequency, using noOfDocs as the collection size; the caller passes the
      // number of pattern keys, which also counts patterns whose text was empty and never became a
      // document.
      TermWeighting weighting = new TermWeighting();
      int docId;
      foreach (string id in this.allWordsTemp.Keys)
      {
        docId = System.Convert.ToInt32(this.allWordsTemp[id]);
        double value = weighting.ProbInverseDocumentFrequency(noOfDocs, docId);
        this.allWords[(String)id] = (double)value;
      }
    }

    /// <summary>
    /// Adds each positive per-pattern score to the running total, creating the entry on first
    /// sight; a total of 0.4 plus a new score of 0.3 becomes 0.7. Zero or negative scores are
    /// skipped, so a pattern that never scored above zero has no total at all, which
    /// MatchUseCaseCompToPatterns treats as a reason to delete it.
    /// </summary>
    private void AddUpOverallScoreForQueryElements()
    {
      double scoreValue, storedScoreValue;
      foreach (object key in scoreValuesInitial.Keys)
      {
        scoreValue = 0.0;
        storedScoreValue = System.Convert.ToDouble(scoreValuesInitial[key]);
        object overallScoreValue = overallScoreValuesInitial[key];

        //avoid negative values:
        if (storedScoreValue > 0)
        {
          if (overallScoreValue == null)	// not exist
          {
            scoreValue = storedScoreValue;
            overallScoreValuesInitial.Add(key, scoreValue);
          }
          else	// exist
          {
            scoreValue = (double)overallScoreValue;
            scoreValue += storedScoreValue;
            overallScoreValuesInitial.Remove(key);
            overallScoreValuesInitial.Add(key, scoreValue);
          }
        }        
      } //for each scorevalue
    }

    /// <summary>
    /// Recomputes relatives for every document in docs, then writes matchTerms for the component
    /// type. Each document's walk gets fresh restrictwords and restrictdocs tables, so a word or
    /// document is handled once per walk but again in the next document's walk.
    /// </summary>
    public void ReIndex(long currentPatternId, string componentType, string attributeType)
    {
      // reset relatives for each document
      foreach (Object id in docs.Values)
      {
        Object obj = id;
        if (obj is Document)
        {
          Document me = (Document)obj;
          me.relatives.Clear();

          // relativesHelp is cleared here as well, so its sums cover only the current round.
          relativesHelp.Clear();
        }
      }

      // re-calculate relatives
      foreach (Object id in docs.Values)
      {
        Object obj = id;
        if (obj is Document)
        {
          Document me = (Document)obj;
          IndexDocument(me,
                        me.relatives, this.relativesHelp, 
                        new Hashtable(), new Hashtable(), 1.0, 1, currentPatternId, componentType, 
                        attributeType);
        }
      }

      //call writexmlclass for writing matched patterns into xml-file
      XMLProc.WriteMatchedPatterns writeXmlMatchedPatterns = new WriteMatchedPatterns(this.xmlPath, 
                                                                                      this.partXmlPath);

      // An unknown component type writes nothing, although relatives were still recomputed above.
      if (componentType.Equals("SystemComp"))
      {
        //write matched Patterns to XML-File
        writeXmlMatchedPatterns.WriteSystemCompToXml(matchTerms, attributeType, currentPatternId);
      }
      else if (componentType.Equals("UseCaseComp"))
      {
        // The counters move from this instance into the new writer and are copied back after the
        // write.
        writeXmlMatchedPatterns.AssignTermIDCounter(this.queryTermIDCounter, this.matchTermIDCounter);

        //write matched Patterns to XML-File
        writeXmlMatchedPatterns.WriteUseCaseCompToXml(matchTerms, attributeType, currentPatternId);

        this.queryTermIDCounter = writeXmlMatchedPatterns.GetQueryTermIDCounter();
        this.matchTermIDCounter = writeXmlMatchedPatterns.GetMatchTermIDCounter();
      }
      else if (componentType.Equals("ActionComp"))
      {
        //write matched Patterns to XML-File
        writeXmlMatchedPatterns.WriteActionCompToXml(matchTerms, attributeType, currentPatternId);
      }
    }

    /// <summary>
    /// Clears every document's relatives without recomputing them and without touching
    /// relativesHelp.
    /// </summary>
    public void ReIndex()
    {
      // reset relatives for each document
      foreach (Object id in docs.Values)
      {
        Object obj = id;
        if (obj is Document)
        {
          Document me = (Document)obj;
          me.relatives.Clear();
        }
      }

      // re-calculate relatives
      foreach (Object id in docs.Values)
      {
        Object obj = id;
        if (obj is Document)
        {
          Document me = (Document)obj;
        }
      }
    }

    /// <summary>
    /// Adds to relatives, for every other document sharing a word with parent, the sum of parent's
    /// normalized word weights, and records each shared word in matchTerms when parent is the
    /// query. It then recurses into each related document with the same relatives, restrictwords
    /// and restrictdocs tables, so handled words and documents are skipped and all scores gather in
    /// the table of the document the walk started from. Both exits return 0.0.
    /// </summary>
    double IndexDocument(Document parent, Hashtable relatives, Hashtable relativesHelp, Hashtable restrictwords, Hashtable restrictdocs, double relativeScore, int depth, 
                         long currentPatternId, string componentType, string attributeType)
    {
      //overall match-score for each document to be compared:
      double currentmaxscore_ = 0.0;

      weightedWords.Clear();
      //get maximum relative value of this document
      foreach (Object id in parent.words.Keys)
      {
        String word = (String)id;
        Object o = parent.words[word];
        Double weight = (Double)o;
        // A word's weight is its local weight times its global weight from allWords; a stored
        // global weight of zero gives 0.1 instead, and a word with no global weight keeps its
        // local weight.
        if (allWords[word] != null)
        {
          if (System.Convert.ToDouble(allWords[word]) != 0)
            weight *= (Double)allWords[word];
          else
            weight = 0.1;
        }

        // Negative products are raised to 0.1, so no weight below zero reaches the maximum or the
        // ratios.
        if (weight < 0.0)
          weight = 0.1;

        //maximum match-score for the document's words:
        if (weight > currentmaxscore_)
          currentmaxscore_ = weight;

        weightedWords[word] = weight;
      }

      //now index this document relative to the others
      foreach (Object id in parent.words.Keys)
      {
        String word = (String)id;
        // restrictwords is shared across the recursive walk, so a word counted at one level is not
        // counted again deeper down.
        if (restrictwords[word] != null)
        {
          continue;
        }
        restrictwords[word] = word;

        WordIndex wordIndex = LoadWord(word);
        // A word whose WordIndex was removed or is empty links to no document.
        if (wordIndex == null || wordIndex.documents.Count == 0)
        {
          continue;
        }

        Double weight = (Double)weightedWords[word];
        // Dividing by the document's largest weight puts every ratio between 0 and 1: with weights
        // 2.0 and 0.5 the ratios are 1.0 and 0.25.
        double maxWeigthForDoc = weight / currentmaxscore_;
        foreach (string dockey in wordIndex.documents.Keys)
        {
          // A document is never its own relative.
          if (dockey.Equals(parent.dockey))
            continue;

          // this is the document's relative value, based on how many hits it had for this word
          Object existingObj = relatives[dockey];

          // Scores add up per related document: if two query words with ratios 1.0 and 0.25 both
          // occur in pattern 7, relatives["7"] becomes 1.25.
          relatives[dockey] = maxWeigthForDoc + ((existingObj != null) ? (double)existingObj : 0.0);

          // When the related document is the query, the same ratio is also summed under the
          // parent's key in relativesHelp.
          if (dockey.Equals("query"))
          {
            object relExObj = relativesHelp[parent.dockey];
            relativesHelp[(string)parent.dockey] = maxWeigthForDoc + ((relExObj != null) ? (double)relExObj : 0.0);
          }
              
          // Matched-term details are collected only while the query itself is walked, at the top
          // or deeper in the recursion; one SingleTerm is added per related document that contains
          // the word.
          if (parent.dockey.Equals("query"))
            {
              SingleTerm singleTerm = new SingleTerm();
              
              //OriginalTerm
              QueryTerm queryTerm = (QueryTerm)stemmedQueryTerms[word];
                   
              //is reference-term:
              if (queryTerm.RefTermValue != null)
                {
                   // Expanded terms are grouped under their reference term, so a related term and
                   // its source term share one list; MatchValue is the ratio rounded to four
                   // places, so 0.333333 becomes 0.3333.
                   if (matchTerms.ContainsKey(queryTerm.RefTermValue))
                     {
                        ArrayList matchTermsList = (ArrayList)matchTerms[queryTerm.RefTermValue];

                        //fill Term-Values
                        singleTerm.TermValue = queryTerm.TermValue;
                        singleTerm.MatchValue = System.Math.Round(maxWeigthForDoc, 4);
                        singleTerm.RefTermValue = queryTerm.RefTermValue;
                        singleTerm.ExpType = queryTerm.ExpType;

                        matchTermsList.Add(singleTerm);

                        // The list was already updated in place; the Remove and Add pair puts the
                        // same list back under the key.
                        matchTerms.Remove(queryTerm.RefTermValue);
                        matchTerms.Add(queryTerm.RefTermValue, matchTermsList);
                     }
                   else
                     {
                        //fill Term-Values
                        singleTerm.TermValue = queryTerm.TermValue;
                        singleTerm.MatchValue = System.Math.Round(maxWeigthForDoc, 4);
                        singleTerm.RefTermValue = queryTerm.RefTermValue;
                        singleTerm.ExpType = queryTerm.ExpType;

                        ArrayList matchTermsList = new ArrayList();
                        matchTermsList.Add(singleTerm);

                        matchTerms.Add(queryTerm.RefTermValue, matchTermsList);
                     }
                }
              else // no reference-term
                {
                   // Terms without a reference term are grouped under their own text and marked as
                   // original, with RefTermValue set to the term itself so every field is filled
                   // in both branches.
                   if (matchTerms.ContainsKey(queryTerm.TermValue))
                     {
                        ArrayList matchTermsList = (ArrayList)matchTerms[queryTerm.TermValue];

                        //fill Term-Values
                        singleTerm.TermValue = queryTerm.TermValue;
                        singleTerm.MatchValue = System.Math.Round(maxWeigthForDoc, 4);
                        singleTerm.RefTermValue = queryTerm.TermValue;
                        singleTerm.ExpType = "original";

                        matchTermsList.Add(singleTerm);

                        matchTerms.Remove(queryTerm.TermValue);
                        matchTerms.Add(queryTerm.TermValue, matchTermsList);
                     }
                   else
                     {
                        //fill Term-Values
                        singleTerm.TermValue = queryTerm.TermValue;
                        singleTerm.MatchValue = System.Math.Round(maxWeigthForDoc, 4);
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

      // walk down the tree (document.relatives contains an entry for the 
      // documents which are related to this (document) document
      if (depth >= 9)
      {
        // The top call has depth 1, so depth nine is the last level that indexes words and then
        // stops before recursing.
        return 0.0;
      }

      // relatives is copied to a list first because the recursive calls add keys to it, and a
      // Hashtable throws if it changes while its keys are being enumerated.
      ArrayList base_relatives = new ArrayList(relatives.Keys);
      foreach (Object id in base_relatives)
      {
        String dockey = (String)id;

        if (restrictdocs[dockey] != null)
        {
          continue;
        }
        // Marking a document before descending keeps the walk from visiting it twice, even through
        // another branch.
        restrictdocs[dockey] = dockey;

        Document doc = LoadDoc(dockey);
        // relatives belongs to the starting document, so it can list the current parent, which is
        // skipped here.
        if (doc == parent) // don't come back
        {
          continue;
        }

        IndexDocument(doc, relatives, relativesHelp, restrictwords, restrictdocs, relativeScore / 2.0, depth + 1, currentPatternId, componentType, 
                      attributeType);
      }

      return 0.0;
    }

    /// <summary>
    /// search the most similar document to the given document
    /// </summary>
    public void MostSimilarToInitial(string dockey, long currentPatternId, string componentType, string attributeType)
    {
      // Records each document related to dockey in scoreValuesInitial as key and score; when there
      // are none, currentPatternId is recorded with 0.0, which AddUpOverallScoreForQueryElements
      // then skips.
      Document doc = (Document)LoadDoc(dockey);
      if (doc == null)
        return;


      // rank the keys by value
      SortedList list = new SortedList();
      if (doc.relatives.Count > 0)
      {
        Object ret = "";
        foreach (DictionaryEntry entry in doc.relatives)
        {
          double val = (double)(entry.Value);
          string key = (string)(entry.Key);
          // The SortedList is keyed by score, so two related documents with exactly the same score
          // collapse into one entry and the later one in enumeration order wins.
          list[val] = key;
        }

        for(int i=0; i<list.Count; i++)
        {
          // GetByIndex gives the document key and GetKey its score, so entries go in as key and
          // score in ascending score order.
          this.scoreValuesInitial.Add(list.GetByIndex(i), list.GetKey(i));
        }

        for (int i = list.Count - 1; i >= 0; i--)
        {
          String s = (string)list.GetByIndex(i);
          ret = list.GetKey(i);
        }
      }
      else
      {
        double storeZero = 0.0;
        this.scoreValuesInitial.Add(currentPatternId, storeZero);
      }
    }

    /// <summary>
    /// search the most similar document to the given document
    /// </summary>
    public void MostSimilarTo(string dockey, int patternID)
    {
      // Same ranking as MostSimilarToInitial, but into scoreValues and with no zero entry when the
      // document has no relatives.
      Document doc = (Document)LoadDoc(dockey);
      if (doc == null)
        return;

      // rank the keys by value
      SortedList list = new SortedList();
      if (doc.relatives.Count > 0)
      {
        Object ret = "";
        foreach (DictionaryEntry entry in doc.relatives)
        {
          Double val = (Double)(entry.Value);
          Object key = (string)(entry.Key);

          list[val] = key;
        }

        for(int i=0; i<list.Count; i++)
        {
          this.scoreValues.Add(list.GetByIndex(i), list.GetKey(i));
        }

        for (int i = list.Count - 1; i >= 0; i--)
        {
          string s = (string)list.GetByIndex(i);
          ret = list.GetKey(i);
        }
      }
    }

    public void MatchSystemCompToPatterns(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
    {
      //match system name:
      if (this.systemTLComp.SystemName != null)
      {
      }

      //match other:
      if (this.systemTLComp.Other != null)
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
    /// match useCaseName, Other, Precis Terms?, List of Actors, Ext.Points, 
    /// FunctReqs, NonFunctReqs
    /// </summary>
    public void MatchUseCaseCompToPatterns(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
    {
      // Requires an instance built with "UseCaseComp". Each non-null attribute is matched against
      // a different pattern element: the name against UseCaseName, actors against
      // PatternComsumers, precis against Precis, other against Miscellanous, and each functional
      // requirement against ShortPatternDescription.
      Hashtable query;

      //match useCaseName:
      if (this.useCaseTLComp.UseCaseName != null)
      {
        query = this.CollectAllQueryTermsForAttribute(this.useCaseTLComp.UseCaseName);

        //for each matching pattern ompare
        this.patternDescriptions = this.SelectPatternAttributeFromXml("UseCaseName");

        this.CalculateScore(this.patternDescriptions, 
                             query, "UseCaseComp", "UseCaseName");

        //and compare the query terms to the patterns in xml that had a match on "UseCaseName" 
        //attribute of useCase
      }

      //process actor list
      if (this.useCaseTLComp.Actors != null)
      {
        // The actor queries are merged into one table, so a term shared by two actors keeps the
        // QueryTerm of the later actor.
        query = new Hashtable();

        //for every actor defined in the Actor-List, get Actor-Name
        for (int actorCount = 0; actorCount < this.useCaseTLComp.Actors.Count; actorCount++)
        {
          ////match results from actors vs. consumers!
          ActorTermList actor = (ActorTermList)this.useCaseTLComp.Actors[actorCount];

          ArrayList actorNamesList = actor.ActorName;

          Hashtable currentQueries = 
            this.CollectAllQueryTermsForAttribute(actorNamesList);
      
          foreach (string currentQueryItem in currentQueries.Keys)
          {
            query[currentQueryItem] = currentQueries[currentQueryItem];
          }         
        }
      
        //for each matching pattern compare
        this.patternDescriptions = this.SelectPatternAttributeFromXml("PatternComsumers");

        //store query-results in hashtable
        this.CalculateScore(this.patternDescriptions, 
                             query, "UseCaseComp", "Actors");

        /*to the patterns in xml that had a match on "Actors" attribute of useCase*/
      }

      //match precis:
      if (this.useCaseTLComp.Precis != null)
      {
        query = this.CollectAllQueryTermsForAttribute(this.useCaseTLComp.Precis);

        //for each matching pattern ompare
        this.patternDescriptions = this.SelectPatternAttributeFromXml("Precis");

        this.CalculateScore(this.patternDescriptions, 
                            query, "UseCaseComp", "Precis");

        /*to the patterns in xml that had a match on "Precis" attribute of useCase*/
      }

      //match other:
      if (this.useCaseTLComp.Other != null)
      {
        query = this.CollectAllQueryTermsForAttribute(this.useCaseTLComp.Other);

        //for each matching pattern compare
        this.patternDescriptions = this.SelectPatternAttributeFromXml("Miscellanous");

        this.CalculateScore(this.patternDescriptions, 
                            query, "UseCaseComp", "Other");
        
        /*to the patterns in xml that had a match on "Other" attribute of useCase*/
      }



      //match requirements:
      if(selectedFReqsDescr != null)
      {
        // Each functional requirement is scored on its own, so a pattern's total can grow once per
        // requirement; every element must be a FunctReqComp or the cast throws.
        for (int docid = 0; docid < selectedFReqsDescr.Count; docid++)
        {
          GenericReqComp freqCurr = (FunctReqComp)selectedFReqsDescr[docid];

          query = this.CollectAllQueryTermsForAttribute(freqCurr.Description);

          this.patternDescriptions = this.SelectPatternAttributeFromXml("ShortPatternDescription");

          this.CalculateScore(this.patternDescriptions, 
                               query, "UseCaseComp", "FunctReq");
        }
      }

      if (selectedNFReqsDescr != null)
      {
      }

      XMLProc.NodeDeleteManager xmlDeleteNode = new NodeDeleteManager("PC");

      //if 0.0 in OverallScore: delete the pattern-node
      //read out xml-doc for pattern having value of 0.0 in the overall-score-node:

      ArrayList deleteNodesList = new ArrayList();

      //get zero-scores from already saved overallscores
      for (int i=0; i<this.patternDescriptions.Count; i++)
      {
        // patternDescriptions holds whatever the last matched attribute loaded, so at least one
        // branch above must have set it; its patterns with no total are queued for deletion.
        string patternID = this.patternDescriptions.GetKey(i).ToString().Trim();

        object currentOverallSum = this.overallScoreValuesInitial[this.patternDescriptions.GetKey(i)];

        if (currentOverallSum == null)
        {
          deleteNodesList.Add(patternID);
        }
      }

      //delete all node containing the pattern id:
      //get zero-scores found in the previously match-processes
      foreach (object id in this.overallScoreValuesInitial.Keys)
      {
        object key = id;
        double overallScore = System.Convert.ToDouble(this.overallScoreValuesInitial[key]);

        // Totals below 0.01 are both queued for deletion and dropped, so they stay out of the
        // normalization below.
        if (overallScore<0.01)
        {
          deleteNodesList.Add(key.ToString());
          this.overallScoreValuesInitial.Remove(key);
        }
      }

      // The collected ids are passed to the deleter before any score is normalized or written.
      int deletedPatterns = xmlDeleteNode.ProcessFile("\\Detailed\\"+this.xmlPath, "MatchedPattern", "PatternId", 
                                     null, deleteNodesList);

      //normalize scores for better human reception (between 0.0 and 1.0):
      Hashtable roundedOverallScores = new Hashtable();

      //round values:
      foreach (object key in this.overallScoreValuesInitial.Keys)
      {
        // Totals are rounded to four places before the average and standard deviation are taken,
        // so 1.234567 becomes 1.2346.
        double score = (double)this.overallScoreValuesInitial[key];
        double roundedScore = System.Math.Round(score, 4);

        roundedOverallScores.Add(key, roundedScore);
      }

      //calculation of standard-deviation of overall match:
      StatsNormalization statsNormalize = new StatsNormalization();

      double calculatedOverallAvg = statsNormalize.GetAvg(roundedOverallScores);
      double calculatedStdDevOverall = statsNormalize.GetStandardDeviation(roundedOverallScores);
      
      //calculated normalized overal score
      Hashtable normalizedOverallScores = new Hashtable();
      foreach (object key in roundedOverallScores.Keys)
      {
        double val = statsNormalize.StatisticalNormalization((double)roundedOverallScores[key], 
          calculatedOverallAvg, calculatedStdDevOverall);

        // The normalized value is rounded to two places and scaled to percent: 0.734 gives 73.0,
        // and 1.27 gives 127.0, which the cap lowers to 100.0; values below zero are not clamped.
        double roundedDeviationSum = System.Math.Round(val, 2);

        double scoreInPercent = roundedDeviationSum * 100.0;

        if (scoreInPercent > 100.0)
          scoreInPercent = 100.0;
        
        normalizedOverallScores.Add(key, scoreInPercent);
      }

      //write final overall-scores to final xml-file
      WriteMatchedPatterns writeXmlMatchedPatterns = 
        new XMLProc.WriteMatchedPatterns(this.xmlPath, this.partXmlPath);
      
      // Scores are written before the Basic version is produced, and the detailed file is
      // processed for PatternId and PatternName before the Basic output is sorted.
      writeXmlMatchedPatterns.UpdateOverallMatchScore(normalizedOverallScores);

      writeXmlMatchedPatterns.WriteDifferentVersionMatchedPatternsToXml("Basic");

      int deleted1 = xmlDeleteNode.ProcessFile("\\Detailed\\"+this.xmlPath, "PatternId", 
                                               null, null, null);

      int deleted2 = xmlDeleteNode.ProcessFile("\\Detailed\\"+this.xmlPath, "PatternName", 
                                               null, null, null);

      writeXmlMatchedPatterns.TransformXmlToSortedXml("Basic");
    }

    /// <summary>
    /// Loops over the action components but matches nothing; the FunctReqs and NonFunctReqs loops
    /// only change their own counters.
    /// </summary>
    public void MatchActionCompToPatterns(ArrayList selectedFReqsDescr, ArrayList selectedNFReqsDescr)
    {
      if (this.actionTLCompList != null)
        {
        for (int actionCount=0; actionCount<this.actionTLCompList.Count; actionCount++)
        {
          ActionTermListComp actionTermListComp = (ActionTermListComp)this.actionTLCompList[actionCount];

          //match list of actors with consumer list of patterns:
          if (actionTermListComp.Actors != null)
          {
            for (int userCount=0; userCount<actionTermListComp.Actors.Count; userCount++)
            {
             ActorTermList actor = (ActorTermList)actionTermListComp.Actors[userCount];

             SingleTerm actorName = (SingleTerm)actor.ActorName[0];
            }
          }

          //or match natural language statements with patterns...
          if (actionTermListComp.NatLang != null)
          {
          }

          //match other:
          if (actionTermListComp.Other != null)
          {

          }
          
          //match functional requirements:
          if (actionTermListComp.FunctReqs != null)
          {
            for (int freqCount = 0; freqCount<actionTermListComp.FunctReqs.Count; freqCount++)
            {
              freqCount++;
            }
          }

          if (actionTermListComp.NonFunctReqs != null)
          {
            for (int nfreqCount=0; nfreqCount<actionTermListComp.NonFunctReqs.Count; nfreqCount++)
            {
              nfreqCount = nfreqCount + 2;
            }
          }

        }
      }
    }

    private string CollectAllQueryTermsForAttribute_OLD(ArrayList componentList)
    {
      // Builds a flat string instead of a table: use-case names as text¬weight pairs joined by
      // commas, with weight 1.0 unless the term has a reference term, then each compound term
      // followed by ", ", then additional terms as text¬weight pairs. The parts are joined with
      // nothing between them, so a result can read "order¬1.0,buy¬0.8customer, ".
      string allQueryTerms = "";

      ArrayList useCaseNames = (ArrayList)componentList[0];

      if (useCaseNames != null)
      {
        string useCaseNamesStr = "";

        for (int i=0; i<useCaseNames.Count; i++)
        {
          SingleTerm docList = (SingleTerm)useCaseNames[i];

          //write row values to string
          useCaseNamesStr += docList.TermValue.ToString();
          useCaseNamesStr += "¬";

          if (docList.RefTermValue != null)
            useCaseNamesStr += docList.ExpWeight.ToString();
          else
            useCaseNamesStr += "1.0";

          if (i+1<useCaseNames.Count)
            useCaseNamesStr += ",";
        }        

        allQueryTerms += useCaseNamesStr;
      }

      ArrayList actorNames = (ArrayList)componentList[1];

      if (actorNames != null)
      {
        string actorsStr = "";

        for (int i=0; i<actorNames.Count; i++)
        {
          CompoundTerm currCompoundTerm = (CompoundTerm)actorNames[i];

          //write row values to string
          actorsStr += currCompoundTerm.TermValue.ToString();
          actorsStr += ", ";
        }

        allQueryTerms += actorsStr;
      }

      ArrayList miscellanousTerms = (ArrayList)componentList[2];

      if (miscellanousTerms != null)
      {
        string miscRowsStr = "";

        for (int i=0; i<miscellanousTerms.Count; i++)
        {
          AdditionalTerm currTermValue = (AdditionalTerm)miscellanousTerms[i];

          //write row values to string
          miscRowsStr += currTermValue.TermValue.ToString();
          miscRowsStr += "¬";
          miscRowsStr += currTermValue.ExpWeight.ToString();

          if (i+1<miscellanousTerms.Count)
            miscRowsStr += ",";
        }

        allQueryTerms += miscRowsStr;
      }

      return allQueryTerms;
    }
    
    /// <summary>
    /// componentList must have at least three slots, holding SingleTerm names, CompoundTerm actors
    /// and AdditionalTerm extras, any of which may be null. The result is keyed by term text, and
    /// the first QueryTerm stored for a text wins. Names and extras containing a space are split,
    /// so "place order" yields keys "place", "order" and "place order"; compound terms are kept
    /// whole.
    /// </summary>
    private Hashtable CollectAllQueryTermsForAttribute(ArrayList componentList)
    {
      Hashtable queryTermList = new Hashtable();

      ArrayList useCaseNames = (ArrayList)componentList[0];

      if (useCaseNames != null)
      {
        Hashtable origQueryTermList = new Hashtable();

        for (int i=0; i<useCaseNames.Count; i++)
        {
          SingleTerm term = (SingleTerm)useCaseNames[i];

          // Checking the whole text first also skips phrases already stored, so a repeated phrase
          // is not split again.
          if (!queryTermList.ContainsKey(term.TermValue.ToString()))
          {
            char[] spaces = new char[1];
            spaces[0] = ' ';

            //perform split:
            if (term.TermValue.LastIndexOfAny(spaces)>-1)
              {
                string[] splitElements = term.TermValue.Split(spaces);

                for(int j=0; j<splitElements.Length; j++)
                  {
                    if (!queryTermList.ContainsKey(splitElements[j].ToString()))
                      {
                        QueryTerm termVal = new QueryTerm();
                        termVal.TermValue = splitElements[j].ToString();
                        termVal.Pos = term.Pos;
                        termVal.Wnsn = term.Wnsn;

                        // Expanded terms carry their expansion data; plain terms carry Occurrence
                        // instead, with ExpType and RefTermValue null, which IndexDocument records
                        // as original terms.
                        if (term.ExpType!=null)
                          {
                            termVal.ExpType = term.ExpType;
                            termVal.ExpWeight = term.ExpWeight;
                            termVal.RefTerm = term.RefTerm;
                            termVal.RefTermValue = term.RefTermValue;

                            queryTermList.Add(splitElements[j].ToString(), termVal);
                          }
                        else
                          {
                            termVal.Occurrence = term.Occurrence;
                            termVal.ExpType = null;
                            termVal.RefTermValue = null;

                            queryTermList.Add(splitElements[j].ToString(), termVal);
                          }
                      }
                  }
              }

            QueryTerm termVal2 = new QueryTerm();
            termVal2.TermValue = term.TermValue;
            termVal2.Pos = term.Pos;
            termVal2.Wnsn = term.Wnsn;

            if (term.ExpType!=null)
              {
                termVal2.ExpType = term.ExpType;
                termVal2.ExpWeight = term.ExpWeight;
                termVal2.RefTerm = term.RefTerm;
                termVal2.RefTermValue = term.RefTermValue;

                // This Add cannot collide: the whole text was checked above, and split parts
                // contain no space while a text that was split does.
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

      ArrayList actorNames = (ArrayList)componentList[1];

      if (actorNames != null)
      {
        for (int i=0; i<actorNames.Count; i++)
        {
          CompoundTerm compoundTerm = (CompoundTerm)actorNames[i];

          if (!queryTermList.ContainsKey(compoundTerm.TermValue.ToString()))
          {
            QueryTerm termVal = new QueryTerm();
            termVal.TermValue = compoundTerm.TermValue;
            termVal.Pos = compoundTerm.Pos;
            termVal.Occurrence = compoundTerm.Occurrence;
            // Compound terms store CompWeight as ExpWeight and set no ExpType, so IndexDocument
            // groups them by RefTermValue when that is set.
            termVal.ExpWeight = compoundTerm.CompWeight;
            termVal.RefTermValue = compoundTerm.RefTermValue;

            queryTermList.Add(compoundTerm.TermValue.ToString(), termVal);
          }
        }
      }

      ArrayList miscellanousTerms = (ArrayList)componentList[2];

      if (miscellanousTerms != null)
      {
        for (int i=0; i<miscellanousTerms.Count; i++)
        {
          AdditionalTerm term = (AdditionalTerm)miscellanousTerms[i];

          if (!queryTermList.ContainsKey(term.TermValue.ToString()))
          {
            char[] spaces = new char[1];
            spaces[0] = ' ';

            //perform split:
            if (term.TermValue.LastIndexOfAny(spaces)>-1)
              {
                string[] splitElements = term.TermValue.Split(spaces);

                for(int j=0; j<splitElements.Length; j++)
                  {
                    if (!queryTermList.ContainsKey(splitElements[j].ToString()))
                      {
                        QueryTerm termVal = new QueryTerm();
                        termVal.TermValue = splitElements[j].ToString();
                        termVal.Pos = term.Pos;
                        termVal.Wnsn = term.Wnsn;
                        // Additional terms always copy the expansion fields and never Occurrence,
                        // whether or not ExpType is set.
                        termVal.ExpType = term.ExpType;
                        termVal.ExpWeight = term.ExpWeight;
                        termVal.RefTerm = term.RefTerm;
                        termVal.RefTermValue = term.RefTermValue;
                        queryTermList.Add(splitElements[j].ToString(), termVal);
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
    /// Returns, per PatternId text, the text of the first element named attribute anywhere inside
    /// that MatchedPattern, leaving out patterns where the element is missing or empty.
    /// </summary>
    private SortedList SelectPatternAttributeFromXml(string attribute)
    {
      //string from xml-doc
      string patId = "";

      //return value
      SortedList list = new SortedList();

      XmlDocument xmlDoc = new XmlDocument(); 
      string path = ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "MatchedPatterns\\Detailed\\" + this.xmlPath;

      xmlDoc.Load(path);

      //foreach pattern that matched the attribute of a component
      foreach (XmlNode patNode in (XmlNodeList)xmlDoc.SelectNodes("/MatchedPatterns/MatchedPattern/PatternId"))
      {
        if (patNode!=null)
        {
          //read pattern id
          patId = patNode.InnerText.ToString();

          // patId goes into the XPath unquoted, so the comparison with normalize-space(PatternId)
          // is numeric, and ids are expected to be numeric text such as 12.
          XmlNode attributeNode = xmlDoc.SelectSingleNode("/MatchedPatterns/MatchedPattern[normalize-space(PatternId)= "+patId+"]//"+attribute+"");

          if (attributeNode != null)
          {
            // SortedList.Add throws on a repeated PatternId, and the string keys sort as text, so
            // "10" comes before "9".
            if (!attributeNode.InnerText.ToString().Equals(String.Empty))
              list.Add(patId, attributeNode.InnerText.ToString());            
          }
        }
      }

      return list;
    }
  } //end class VSM_PC
}

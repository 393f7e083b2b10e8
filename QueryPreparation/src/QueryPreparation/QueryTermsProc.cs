/*
 * Turns a piece of requirement text into a flat list of query terms, then optionally adds WordNet
 * synonym and hypernym expansions to it. CreateQueryTerms runs a fixed chain: glossary phrase
 * lookup, stop-word removal, part-of-speech tagging, stemming per selected part of speech, and
 * duplicate removal. Each resulting term gets an ID from termIDCounter. The counter lives on the
 * instance and keeps growing across calls, so every text prepared through one instance gets
 * distinct IDs. Gloss expansions are kept apart in additionalTermList, and PrepareQueryTerms
 * returns them as the third element of its result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using NLP;
using ClassComponents;
using WordNet;
using WSD;
using QueryExpansion;

namespace QueryPreparation
{
    public class QueryTermsProc
    {
        private HttpContext context = HttpContext.Current;

        /// <summary>
        /// Next term ID to hand out. It starts at 1 and is never reset, so IDs stay unique across
        /// all texts prepared by this instance. ExpandTerms receives it and hands it back so that
        /// expansion steps continue the same sequence.
        /// </summary>
        protected int termIDCounter;
        /// <summary>
        /// Replaced on every CreateQueryTerms call, so it only holds the gloss terms of the most
        /// recent text.
        /// </summary>
        protected ArrayList additionalTermList = new ArrayList();

        private int currentDomID = 0;
        private int currentSysID = 0;
        private int currentUCID = 0;

        /// <summary>
        /// The three IDs scope the local glossary lookup in CreateQueryTerms. The same values are
        /// used for every text this instance prepares.
        /// </summary>
        public QueryTermsProc(int currentDomID, int currentSysID, int currentUCID)
        {
            this.currentDomID = currentDomID;
            this.currentSysID = currentSysID;
            this.currentUCID = currentUCID;
            this.termIDCounter = 1;
        }

        /// <summary>
        /// Returns a three-element ArrayList: [0] the term list from CreateQueryTerms, [1] a
        /// one-element list holding a placeholder CompoundTerm, and [2] the gloss terms. The text
        /// is lowercased before processing.
        /// </summary>
        public ArrayList PrepareQueryTerms(List<PartOfSpeechType> posTypeList, List<ExpansionType> expansionTypeList, string targetText)
        {
            ArrayList generatedTermList = new ArrayList();
            ArrayList nounList = this.CreateQueryTerms(posTypeList, expansionTypeList, targetText.ToLower());
            CompoundTerm cTerm = new CompoundTerm();
            // The placeholder takes its ID only after CreateQueryTerms has used up its IDs. On a
            // fresh instance with two glossary terms, one noun and no expansion, the nouns and
            // glossary terms get 2–4 and this term gets 5.
            cTerm.TermID = termIDCounter++;
            cTerm.TermValue = "none";
            ArrayList cTerms = new ArrayList();
            cTerms.Add(cTerm);

            generatedTermList.Add(nounList);
            generatedTermList.Add(cTerms);
            // additionalTermList is an instance field that the gloss step fills; a call without
            // gloss expansion leaves it empty.
            generatedTermList.Add(additionalTermList);
            return generatedTermList;
        }

        /// <summary>
        /// Returns glossary terms first, then nouns, verbs, adjectives and adverbs, then synonym
        /// and hypernym expansions. Parts of speech that are not selected contribute nothing.
        /// </summary>
        public ArrayList CreateQueryTerms(List<PartOfSpeechType> posTypeList, List<ExpansionType> expansionTypeList, string targetText)
        {
            bool checkNoun = false;
            bool checkVerb = false;
            bool checkAdj = false;
            bool checkAdv = false;

            // Turns the lists into flags. Repeated entries are harmless. An empty posTypeList
            // leaves only glossary terms in the result.
            foreach (PartOfSpeechType p in posTypeList)
            {
                if (p == PartOfSpeechType.noun)
                    checkNoun = true;
                if (p == PartOfSpeechType.verb)
                    checkVerb = true;
                if (p == PartOfSpeechType.adj)
                    checkAdj = true;
                if (p == PartOfSpeechType.adv)
                    checkAdv = true;
            }


            bool checkSynonym = false;
            bool checkHypernym = false;
            bool checkGloss = false;

            foreach (ExpansionType e in expansionTypeList)
            {
                if (e == ExpansionType.synonym)
                    checkSynonym = true;
                if (e == ExpansionType.hypernym)
                    checkHypernym = true;
                if (e == ExpansionType.gloss)
                    checkGloss = true;
            }
         
          

            StringProc sProc = new StringProc();
            // Glossary lookup is scoped by the domain, system and use-case IDs passed to the
            // constructor.
            ArrayList multipleWords = sProc.CheckTermsInLocalGlossary(targetText,currentDomID,currentSysID,currentUCID);
            ArrayList multipleTerms = sProc.CheckMultipleSuccessiveWords(multipleWords);
            // Drops the last two entries of the returned list. RemoveAt throws
            // ArgumentOutOfRangeException if it holds fewer than two.
            multipleTerms.RemoveAt(multipleTerms.Count - 1);
            multipleTerms.RemoveAt(multipleTerms.Count - 1);

            StopListProc sListProc = new StopListProc();
            string singleText = "single";
            ArrayList stopList = sListProc.stopWords;
            ArrayList refinedWordGlossaryList = sListProc.EliminateStopWords(multipleTerms, singleText);

            PosTagger pTagger = new PosTagger();
            // glossaryList is read from the tagger after RetrieveTaggedText, so the call has to
            // come first.
            ArrayList taggedWords = pTagger.RetrieveTaggedText(refinedWordGlossaryList);
            ArrayList assignedGlossaryList = pTagger.glossaryList;
            PosExtraction posExtraction = new PosExtraction();

            // GetAllPoS fills the four lists that the next lines read from posExtraction.
            posExtraction.GetAllPoS(taggedWords);
            ArrayList nounList = posExtraction.nounList;
            ArrayList verbList = posExtraction.verbList;
            ArrayList adjList = posExtraction.adjList;
            ArrayList advList = posExtraction.advList;

            WNProc proc = new WNProc();

            ArrayList subNounList;
            ArrayList subVerbList;
            ArrayList subAdjList;
            ArrayList subAdvList;

            // Unselected parts of speech stay null. Every later use of these lists is guarded by
            // the same flag, so the null lists are never dereferenced.
            if (checkNoun == true)
                subNounList = proc.CheckAndGetStemsForAll(nounList, "noun");
            else
                subNounList = null;

            if (checkVerb == true)
                subVerbList = proc.CheckAndGetStemsForAll(verbList, "verb");
            else
                subVerbList = null;

            if (checkAdj == true)
                subAdjList = proc.CheckAndGetStemsForAll(adjList, "adj");
            else
                subAdjList = null;

            if (checkAdv == true)
                subAdvList = proc.CheckAndGetStemsForAll(advList, "adv");
            else
                subAdvList = null;

           
            ArrayList refinedNounList;
            ArrayList refinedVerbList;
            ArrayList refinedAdjList;
            ArrayList refinedAdvList;

            if (checkNoun == true)
                refinedNounList = sProc.EliminateDuplicates(subNounList, false);
            else
                refinedNounList = null;

            if (checkVerb == true)
                refinedVerbList = sProc.EliminateDuplicates(subVerbList, false);
            else
                refinedVerbList = null;

            if (checkAdj == true)
                refinedAdjList = sProc.EliminateDuplicates(subAdjList, false);
            else
                refinedAdjList = null;

            if (checkAdv == true)
                refinedAdvList = sProc.EliminateDuplicates(subAdvList, false);
            else
                refinedAdvList = null;


            // Glossary terms are always kept, whatever parts of speech are selected.
            ArrayList refinedGlossaryList = sProc.EliminateDuplicates(assignedGlossaryList, false);
            ArrayList refinedTermList = new ArrayList();
            refinedTermList.AddRange(refinedGlossaryList);

            if (checkNoun == true)
                refinedTermList.AddRange(refinedNounList);
            if (checkVerb == true)
                refinedTermList.AddRange(refinedVerbList);
            if (checkAdj == true)
                refinedTermList.AddRange(refinedAdjList);
            if (checkAdv == true)
                refinedTermList.AddRange(refinedAdvList);


            ArrayList distFinalList = sProc.EliminateDuplicates(refinedTermList, true);

            CompleteDisambiguation cDisam = new CompleteDisambiguation();
            ArrayList disambiguatedList = cDisam.ExtractMonosemousTerms(distFinalList);

            ArrayList sList = new ArrayList();
            // Skips one ID before numbering starts. On a fresh instance the counter goes from 1 to
            // 2, so the first glossary term gets 2.
            termIDCounter = termIDCounter + 1;
            // Numbers every kept term in output order and resets its expansion fields. The zero
            // reference and "empty" type are what the rest of this code writes for a term that is
            // not an expansion.
            for (int i = 0; i < refinedGlossaryList.Count; i++)
            {
                SingleTerm wordInfo = (SingleTerm)refinedGlossaryList[i];
                wordInfo.TermID = termIDCounter++;
                wordInfo.RefTerm = 0;
                wordInfo.ExpType = "empty";
                wordInfo.ExpWeight = 0;
            }
            sList.AddRange(refinedGlossaryList);

            if (checkNoun == true)
            {
                for (int i = 0; i < refinedNounList.Count; i++)
                {
                    SingleTerm wordInfo = (SingleTerm)refinedNounList[i];
                    wordInfo.TermID = termIDCounter++;
                    wordInfo.RefTerm = 0;
                    wordInfo.ExpType = "empty";
                    wordInfo.ExpWeight = 0;
                }
                sList.AddRange(refinedNounList);
            }

            if (checkVerb == true)
            {
                for (int i = 0; i < refinedVerbList.Count; i++)
                {
                    SingleTerm wordInfo = (SingleTerm)refinedVerbList[i];
                    wordInfo.TermID = termIDCounter++;
                    wordInfo.RefTerm = 0;
                    wordInfo.ExpType = "empty";
                    wordInfo.ExpWeight = 0;
                }
                sList.AddRange(refinedVerbList);
            }

            if (checkAdj == true)
            {
                for (int i = 0; i < refinedAdjList.Count; i++)
                {
                    SingleTerm wordInfo = (SingleTerm)refinedAdjList[i];
                    wordInfo.TermID = termIDCounter++;
                    wordInfo.RefTerm = 0;
                    wordInfo.ExpType = "empty";
                    wordInfo.ExpWeight = 0;
                }
                sList.AddRange(refinedAdjList);
            }

            if (checkAdv == true)
            {
                for (int i = 0; i < refinedAdvList.Count; i++)
                {
                    SingleTerm wordInfo = (SingleTerm)refinedAdvList[i];
                    wordInfo.TermID = termIDCounter++;
                    wordInfo.RefTerm = 0;
                    wordInfo.ExpType = "empty";
                    wordInfo.ExpWeight = 0;
                }
                sList.AddRange(refinedAdvList);
            }


            ExpandTerms expTerms = new ExpandTerms();

            ArrayList synonymTermList = new ArrayList();
            if (checkSynonym == true)
            {
                // Each expansion step receives the current counter and the updated value is read
                // back afterwards. That way synonym, hypernym and gloss terms continue one ID
                // sequence without overlap.
                expTerms.AssignTermIDCounter(termIDCounter);
                synonymTermList = expTerms.ExpandTermListWithSynonyms(sList);
                termIDCounter = expTerms.GetTermIDCounter();
            }

            ArrayList hypernymTermList = new ArrayList();
            if (checkHypernym == true)
            {
                expTerms.AssignTermIDCounter(termIDCounter);
                hypernymTermList = expTerms.ExpandTermListWithHypernyms(sList);
                termIDCounter = expTerms.GetTermIDCounter();
            }

            // Gloss results go to the instance field rather than into sList. PrepareQueryTerms
            // therefore returns them separately.
            if (checkGloss == true)
            {
                expTerms.AssignTermIDCounter(termIDCounter);
                additionalTermList = expTerms.ExpandTermListWithGloss(sList);
                termIDCounter = expTerms.GetTermIDCounter();
            }
            else
                additionalTermList = new ArrayList();

            //move expanded ones to resulting arraylist
            if (checkSynonym == true)
                sList.AddRange(synonymTermList);
            // Synonym terms are appended before hypernym terms. Only the hypernym list is checked
            // for null before it is added.
            if (checkHypernym == true)
                if (hypernymTermList != null)
                    sList.AddRange(hypernymTermList);

            // The list holds the base terms with their fresh IDs, followed by any synonym and
            // hypernym expansions.
            return sList;
        }

    }
}

using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Wnlib;

namespace TelveVex
{
    /// <summary>
    /// The WordNetFiltering class.
    /// </summary>
    public class WordNetFiltering
    {
        /// <summary>
        /// hypernym list.
        /// </summary>
        public SortedList hypernymsList = new SortedList();
        /// <summary>
        /// overview list.
        /// </summary>
        public SortedList overviewList = new SortedList();
        /// <summary>
        /// Searchresults as a string.
        /// </summary>
        public string searchResult = "";
        /// <summary>
        /// list.
        /// </summary>
        public ArrayList list = new ArrayList();

        /// <summary>
        /// Captured when the object is built, so it is null if the instance is created outside a
        /// request.
        /// </summary>
        public HttpContext context = HttpContext.Current;

        /// <summary>
        /// Constructur.
        /// </summary>
        public WordNetFiltering()
        {

        }

        /// <summary>
        /// Adds a search for term: s
        /// </summary>
        public ArrayList AddSearchFor(string s, PartOfSpeech pos, string searchType)
        {
            // The search text is kept in searchResult so FilterGlossFromSYNS can work on the last
            // search made.
            Search searchresult = new Search(s, true, pos, new SearchType(true, searchType), 0);
            searchResult = searchresult.buf;
            ArrayList resultSenses = searchresult.senses;
            return resultSenses;

        }

        /// <summary>
        /// Checks whether a word is defined as a PoS. Provided a word to check and a PoS.
        /// </summary>
        public bool IsDefinedAsPoS(string toCheck, string pos2)
        {
            PartOfSpeech ps = PartOfSpeech.of(pos2);
            SearchSet toRet = WNDB.is_defined(toCheck, ps);
            // When the word itself is not found, its morphological stems are tried before giving
            // up.
            if (!toRet.NonEmpty)
            {
                bool stemChecked = this.CheckStems(toCheck, ps);
                return stemChecked;
            }
            else
            {
                return toRet.NonEmpty;
            }

        }


        /// <summary>
        /// Checks the stems of word: toCheck its PoS:pos.
        /// Returns a boolean.
        /// </summary>
        private bool CheckStems(string toCheck, PartOfSpeech pos)
        {
            SearchSet toRet = WNDB.is_defined(toCheck, pos);
            MorphStr d = new MorphStr(toCheck, pos);
            string defined;
            // MorphStr yields candidate base forms until it returns null; the word itself is
            // skipped because it was already looked up.
            while ((defined = d.next()) != null)
            {
                if (defined != toCheck)
                {
                    toRet += WNDB.is_defined(defined, pos);
                }
            }
            return toRet.NonEmpty;


        }

        /// <summary>
        /// Does a word and stems check for the word: toCheck and its PoS.
        /// </summary>
        public string CheckWordAndStems(string toCheck, string pos2)
        {
            // Returns the word itself if defined, else a stem or rebuilt phrase, or the string
            // "false" when nothing matched.
            PartOfSpeech ps = PartOfSpeech.of(pos2);
            SearchSet toRet = WNDB.is_defined(toCheck, ps);
            string toRetString = "false";
            if (!toRet.NonEmpty)
            {
                char[] space = { ' ' };

                // For a phrase, only the last word is reduced to its stem and the phrase is
                // rebuilt, e.g. "running shoes" tries "running shoe".
                if (toCheck.LastIndexOfAny(space) > -1)
                {
                   
                    string b, returnString = "";
                    ArrayList words = new ArrayList();
                    words.AddRange(toCheck.Split(space));
                    words.Reverse();
                    string keyWord = words[0].ToString().Trim();
                    b = CheckStemsForMultipleWord(keyWord, ps);
                    words.RemoveAt(0);
                    words.Insert(0, b);
                    words.Reverse();
                    for (int i = 0; i < words.Count; i++)
                    {
                        returnString += words[i].ToString();
                        returnString += " ";
                    }
                    returnString = returnString.Trim();
                    
                    SearchSet toRetMul = WNDB.is_defined(returnString, ps);
                    if (toRetMul.NonEmpty)
                        toRetString = returnString;

                }
                // A stem from this loop overwrites any phrase match found above; the last
                // differing stem wins.
                MorphStr d = new MorphStr(toCheck, ps);
                string defined;
                while ((defined = d.next()) != null)
                {
                    if (defined != toCheck)
                    {
                        toRetString = defined;
                    }
                }
            }
            else
                toRetString = toCheck;
            return toRetString;

        }

        /// <summary>
        /// Returns the last stem differing from the input, or "false" if there is none; the lookup
        /// result is not used.
        /// </summary>
        private string CheckStemsForMultipleWord(string toCheck, PartOfSpeech pos)
        {
            SearchSet toRet = WNDB.is_defined(toCheck, pos);
            string toRetString = "false";
            MorphStr d = new MorphStr(toCheck, pos);
            string defined;
            while ((defined = d.next()) != null)
            {
                if (defined != toCheck)
                {
                    toRetString = defined;
                }
            }
            return toRetString;

        }


        /// <summary>
        /// Retrieves the gloss of the parsedText with its PoS:pos
        /// This is the core algorithm for WordNet part .
        /// </summary>
        public string RetrieveGloss(string parsedText, string pos)
        {
            WordProcessing wp = new WordProcessing();
            ArrayList actor = new ArrayList();
            string synsetReturned = "";
            string noApostrophe = wp.DeleteApostropheFromString(parsedText);
            string noSymbols = wp.DeleteSymbolsFromString(noApostrophe);
            char[] space = { ' ' };

            actor.AddRange(noSymbols.Split(space));
            string checkTwoWordsRetVal = "";

            // Pairs of words are tried first; when a pair matches, both are joined with an
            // underscore and the next word is skipped.
            for (int i = 0; i < actor.Count; i++)
            {
                // A word with no following word is looked up on its own.
                if (actor.Count > (i + 1))
                {
                    checkTwoWordsRetVal = wp.CheckTwoSuccessiveWords(actor[i].ToString(), actor[i + 1].ToString(), pos);
                    if (checkTwoWordsRetVal == "false")
                    {
                        string check = CheckWordAndStems(actor[i].ToString().ToLower(), pos);
                        if (check != "false")
                        {
                            synsetReturned = this.GlossExtraction(check, pos);

                        }

                    }
                    else
                    {
                        string mergedString = actor[i].ToString() + "_" + actor[i + 1].ToString();
                        synsetReturned = this.GlossExtraction(mergedString, pos);
                        i++;

                    }
                }
                else
                {
                    string check = CheckWordAndStems(actor[i].ToString().ToLower(), pos);
                    if (check != "false")
                    {
                        synsetReturned = this.GlossExtraction(check, pos);
                    }
                }

            }


            // The gloss collected in synsetReturned is returned.
            return synsetReturned;


        }

        /// <summary>
        /// Algorithm for Word Sense Disambiguation, through SYNONYMS
        /// for parsedTerm with its PoS:p
        /// </summary>
        public string GlossExtraction(string parsedTerm, string p)
        {
            PartOfSpeech pos = PartOfSpeech.of(p);
            ArrayList aList = AddSearchFor(parsedTerm, pos, "SYNS");

            // An empty string is returned when the search finds no senses.
            if (aList == null || aList.Count == 0)
                return "";
            return aList[0].ToString();
        }



        public string FilterGlossFromSYNS()
        {
            string text = searchResult;
            ArrayList updatedText = new ArrayList();
            // Both separators are the same character, so this splits on every single hyphen.
            updatedText.AddRange(text.Split(new char[] { '-', '-' }));
            for (int i = 0; i < updatedText.Count; i++)
            {
                // Removing while moving forward skips the entry after each removed one.
                if (updatedText[i].ToString().Equals(String.Empty))
                    updatedText.RemoveAt(i);
            }

            // The pieces are joined again without their hyphens.
            return String.Concat(updatedText.ToArray());
        }	
 


    }
}

/*
 * Turns free text into lists of candidate terms. It cleans the text, splits it on spaces, and
 * matches single words or runs of two to four successive words against WordNet through the shared
 * wnProc helper, or against a glossary loaded from the database. The bracket, apostrophe and
 * symbol filters run in that fixed order before every split, so punctuation never reaches a
 * lookup. Every WordNet caller here treats the literal string "false" as the no-match result. The
 * list-based matchers append padding terms to the list passed in so look-ahead indexes stay in
 * range. EliminateDuplicates and the Concat helpers post-process the term lists the matchers
 * produce.
 */
using System;
using System.Data;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Text;

namespace NLP
{
    /// <summary>
    /// This class contains methods that analyze text.
    /// </summary>
    public class StringProc
	{
        /// <summary>
        /// Instance de la classe WNProc
        /// </summary>
        public WordNet.WNProc wnProc = new WordNet.WNProc();

        /// <summary>
        /// Instance de la classe HttpContext
        /// </summary>
        public HttpContext context = HttpContext.Current;

        /// <summary>
        /// Initialisation of the instance
        /// </summary>
        public StringProc(){}

        /// <summary>
        /// Cette methode separe un string en mots, verifie si un mot n'est pas inutile (dans la liste des stop words),
        /// et s'il est bien un mot de la WordNet avant de le retourner dans la liste des termes necessaires pour l'analyse.
        /// </summary>
        /// <param name="parsedText">Text a analyser sous forme de string</param>
        /// <param name="pos">partie de la phrase specifiée dans l'interface</param>
        /// <returns>Liste des termes possibles a ajouter a l'analyse</returns>
        public ArrayList NatLangParser(string parsedText, string pos)
        {
            // Lecture du fichier de stop words pour les supprimer du texte avant de les entrer dans la WordNet
            ArrayList strings= new ArrayList();
            // Holds the accepted stems and two-word terms in the order they are first met. The
            // Contains test further down keeps each value once.
            ArrayList result = new ArrayList();
            // Stop words are keyed by their line number, 0 to n-1, with no gaps. The scan below
            // relies on that: it walks keys upward until the SortedList indexer returns null for
            // the first missing key.
            SortedList stopWordList= new SortedList();
            // Set for a word whose lowercase form equals a stop word, and reset at the start of
            // every loop pass so one stop word does not mark the words after it.
            bool bolStopWord;

            //COMPILATION FICHIE DES STOP WORDS*****************
            string fileToCompilePath = ClassComponents.SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";                

            // The stop-word file is read again on every call, from the folder named by the
            // XmlFilePath setting. OpenOrCreate means a missing file is not an open error. An
            // empty file yields an empty list, and then no word counts as a stop word.
            FileStream fileToComp = new FileStream(fileToCompilePath, FileMode.OpenOrCreate, FileAccess.Read);
            
            // The reader is used for line-by-line reading only; nothing is ever written through
            // this stream.
            StreamReader streamToComp= new StreamReader(fileToComp);

            // Next key to assign; it equals the number of lines read so far, so keys stay
            // contiguous from 0.
            int k= 0;
            string stopWordLine;
            // Each line becomes one stop word, lowercased so the comparison below is
            // case-insensitive. A blank line adds an empty-string entry, and a line with
            // surrounding spaces keeps those spaces and so never matches a token split on spaces.
            while((stopWordLine = streamToComp.ReadLine()) != null)
            {
                stopWordList.Add(k, stopWordLine.ToLower());
                k++;
            } 
            // Reader and stream are both closed before any parsing starts, so the file is not held
            // open during the WordNet lookups that follow.
            streamToComp.Close();
            fileToComp.Close();

            //fin COMPILATION***************

            string strToParse1 = DeleteBracketsFromString(parsedText);
            // Brackets are deleted first, then apostrophes, then the remaining symbols are turned
            // into spaces. Example: "Java (SE)'s" becomes "Java SE's" after the first step and
            // "Java SEs" after the second.
            string strToParse2 = DeleteApostropheFromString(strToParse1);
            string strToParse3 = DeleteSymbolsFromString(strToParse2);

            
            char[] delimiter= {' '};
            // Splitting on a single space keeps empty tokens wherever two spaces meet, as happens
            // when a symbol next to an existing space becomes a space. Those empty tokens go
            // through the lookups like any word.
            strings.AddRange(strToParse3.Split(delimiter));



            // The pair is tried first; a two-word match consumes both words, otherwise the current
            // word is looked up alone, as is the last word. A word that starts a two-word term is
            // therefore never checked against the stop words.
            for(int i = 0; i<strings.Count;i++)
            {
                bolStopWord = false;
                // Check multiple successive words
                if (strings.Count > i) 
                {
                    // Check if the word with the next one is a 2-word term
                    string doubleCheck = (strings.Count > i + 1) ? CheckTwoSuccessiveWords(strings[i].ToString(), strings[i + 1].ToString(), pos) : "false";

                    // If there is no 2-word term in WordNet, return "false"
                    if(doubleCheck == "false")
                    {
                        // Single-word path: the word is lowercased and looked up for the given
                        // part of speech. The call returns the value to store, or "false" when
                        // WordNet has no entry, in which case the word is dropped before the
                        // stop-word scan runs.
                        string stringValue = wnProc.CheckAndGetStems(strings[i].ToString().ToLower(), pos);

                        // Check if unlikely word (stop word)                            
                        if (!stringValue.Equals("false")) 
                        {                                
                            // Scans every stop word even after a match has been found. The loop
                            // ends at the first key the SortedList does not hold, because its
                            // indexer returns null for a missing key. With an empty list the body
                            // never runs.
                            for(int j= 0; stopWordList[j]!= null; j++)
                            {                                    
                                // Both sides are lowercase here, so "The" in the text matches a
                                // stop word listed as "the" or "THE".
                                if((strings[i].ToString().ToLower()).CompareTo(stopWordList[j].ToString()) == 0)
                                    bolStopWord= true;
                            }                                
                            // Only words that passed the WordNet lookup and are not stop words
                            // reach this point; their WordNet value, not the text as written, is
                            // what gets stored.
                            if(!bolStopWord)
                            {
                                //DONT ADD IF happens to be a term that contains an "_"
                                char[] underlineChar = {'_'};

                                // A value already in result is not added again. If two different
                                // words yield the same WordNet value, only one entry is kept, at
                                // the position of the first.
                                if(!(result.Contains(stringValue)) 
                                    && !(doubleCheck.LastIndexOfAny(underlineChar) >= 0 )) 
                                {
                                    result.Add(stringValue);
                                }
                            }                            
                        }
                    }
                    // If there is a 2-word term, just add it to results 
                    else
                    {
                        //DONT ADD IF off happens to be a term that contains an "_"
                        char[] underlineChar = { '_' };

                        // A pair match is added only if its value has no underscore, but both
                        // words are consumed either way. The increment below skips the second word
                        // even when nothing was added.
                        if  (doubleCheck.LastIndexOfAny(underlineChar) < 0)
                            result.Add(doubleCheck);
                            
                        // Increment i to avoid repeat for the second word
                        i = i + 1;
                    }
                }                
            }
            // Words that failed the WordNet lookup, stop words and repeats are absent, so the
            // result is usually shorter than the word list and its positions do not line up with
            // the input words.
            return result;
        }
        /// <summary>
        /// Supprimer les nombre du texte a analyser.
        /// </summary>
        /// <param name="toCheck">String a examimer</param>
        /// <returns>String discarted numbers</returns>
        public string DeleteNumbersFromString(string toCheck)
        {
            // Only the ASCII digits 0 to 9 are removed; other characters, including letters next
            // to digits, are left in place.
            char[] numbers = {'0','1','2','3','4','5','6','7','8','9'};
            string strToCheck = toCheck;

            // Each pass removes the first digit left, and the loop ends when none remains.
            // Example: "a1b22" loses '1', then '2', then '2', giving "ab" after three passes. Text
            // without digits is returned unchanged with no pass made.
            while(strToCheck.LastIndexOfAny(numbers) > -1)
            {
                int toDiscard = strToCheck.IndexOfAny(numbers);
                if(toDiscard > -1)
                    strToCheck = strToCheck.Remove(toDiscard,1);
            }
            // Digits are deleted rather than replaced by a space, so "abc123def" becomes "abcdef",
            // one word.
            return strToCheck;
        }

        /// <summary>
        /// Replace Underline from the string to analyze
        /// </summary>
        /// <param name="toCheck">String being checked</param>
        /// <returns>String where underlines are replaced by a space</returns>
        public string ReplaceUnderlineFromString(string toCheck)
        {
            char[] toReplace = { '_' };
            string strToCheck = toCheck;

            // String.Replace swaps every underscore in one call, so the loop body runs at most
            // once. Example: "ice_cream_cone" becomes "ice cream cone".
            while (strToCheck.LastIndexOfAny(toReplace) > -1)
            {
                int replaceChar = strToCheck.IndexOfAny(toReplace);
                if (replaceChar > -1)
                    strToCheck = strToCheck.Replace("_", " ");
            }
            return strToCheck;
        }

        /// <summary>
        /// Supprimer les paranthese du texte a analyser.
        /// </summary>
        /// <param name="toCheck">String a examimer</param>
        /// <returns>String outtaken parenthesis</returns>
        public string DeleteBracketsFromString(string toCheck)
        {
            // Round, curly and square brackets are all deleted without leaving a space. Text
            // inside them merges only with what was already next to it: "Java (SE)" becomes "Java
            // SE", but "a(b)" becomes "ab".
            char[] numbers = {'(',')','{','}','[',']'};
            string strToCheck = toCheck;

            // Brackets are removed one at a time from the left, and the loop stops once none of
            // the six characters remains. Unbalanced brackets are removed the same way.
            while(strToCheck.LastIndexOfAny(numbers) > -1)
            {
                int toDiscard = strToCheck.IndexOfAny(numbers);
                if(toDiscard > -1)
                    strToCheck = strToCheck.Remove(toDiscard,1);
            }
            return strToCheck;
        }
        /// <summary>
        /// Supprimer les apostrophes du texte a analyser.
        /// </summary>
        /// <param name="toCheck">String a examimer</param>
        /// <returns>String outtaken apostrofe</returns>
        public string DeleteApostropheFromString(string toCheck)
        {
            // Straight apostrophes and backquotes are both deleted, which joins the parts of a
            // contraction or possessive: "don't" becomes "dont" and "SE's" becomes "SEs".
            char[] numbers = {'\'','`'};
            string strToCheck = toCheck;

            // Same removal loop as the bracket filter: leftmost match removed per pass until none
            // remains.
            while(strToCheck.LastIndexOfAny(numbers) > -1)
            {
                int toDiscard = strToCheck.IndexOfAny(numbers);
                if(toDiscard > -1)
                    strToCheck = strToCheck.Remove(toDiscard,1);
            }
            return strToCheck;
        }

        /// <summary>
        /// Outtake unwanted symbols from the string
        /// </summary>
        /// <param name="toCheck">String to check</param>
        /// <returns>the filtered string.</returns>
        public string DeleteSymbolsFromString(string toCheck)
        {
            //Symbols to be removed( '=' are here because the acronym are parsed using the format: Java (SE), could transform it in Java = Standard Edition...)
            char[] numbers= {'.', ',', ';', '?', '!', '\\', '/', '"', '=', '#', '-'};
            // Each symbol is replaced by a space rather than deleted, so the length is kept and
            // the words it separated stay apart. Example: "C#/Java" becomes "C  Java" with two
            // spaces, and a later split on ' ' turns that into an empty token between the words. A
            // hyphen also splits "e-mail" into "e mail".
            string strToCheck= toCheck;

            //Check if string contains any of the symbols.
            while(strToCheck.LastIndexOfAny(numbers) > -1)
            {
                // Each pass finds the leftmost listed symbol. Removing it and inserting a space at
                // the same index means the string never grows or shrinks, and the loop ends once
                // every listed symbol is gone.
                int replace= strToCheck.IndexOfAny(numbers);
                if (replace> -1)
                {
                    strToCheck= strToCheck.Remove(replace, 1);
                    strToCheck= strToCheck.Insert(replace, " "); //The character is removed and replaced by a space.
                }
            }
            return strToCheck;
        }


        /// <summary>
        /// Replace apostrophe from the string to analyze
        /// </summary>
        /// <param name="toCheck">String being checked</param>
        /// <returns>String where apostrophe are replaced by a lower back quote</returns>
        public string ReplaceApostropheFromString(string toCheck)
        {
            // Every apostrophe becomes a backquote in one Replace call, so the loop runs at most
            // once. ReplaceApostropheFromStringBack performs the reverse mapping.
            char[] toReplace = { '\'' };
            string strToCheck = toCheck;

            while (strToCheck.LastIndexOfAny(toReplace) > -1)
            {
                int replaceApo = strToCheck.IndexOfAny(toReplace);
                if (replaceApo > -1)
                    strToCheck = strToCheck.Replace("'", "`");
            }
            return strToCheck;
        }

        /// <summary>
        /// Replace back quote from the string to analyze
        /// </summary>
        /// <param name="toCheck">String being checked</param>
        /// <returns>String where back quote are replaced by a apostrophe</returns>
        public string ReplaceApostropheFromStringBack(string toCheck)
        {
            // The reverse mapping turns every backquote into an apostrophe, including any that
            // were in the text before ReplaceApostropheFromString ran. The round trip is therefore
            // exact only for text that started without backquotes. Example: "O'Neil" becomes
            // "O`Neil" and comes back as "O'Neil".
            char[] toReplace = { '`' };
            string strToCheck = toCheck;

            while (strToCheck.LastIndexOfAny(toReplace) > -1)
            {
                int replaceApo = strToCheck.IndexOfAny(toReplace);
                if (replaceApo > -1)
                    strToCheck = strToCheck.Replace("`", "'");
            }
            return strToCheck;
        }

        /// <summary>
        /// Cette methode verifie si deux termes successifs sont une entitee de la worldNet
        /// </summary>
        /// <param name="first">Premier mot de la chaine de caracteres</param>
        /// <param name="second">Second mot de la chaine de caracteres</param>
        /// <param name="pos">partie de la phrase specifiée dans l'interface</param>
        /// <returns>Une liste de mots (terms) a ajouter a l'analyse
        /// </returns>
        public string CheckTwoSuccessiveWords(string first, string second, string pos)
        {
            // An empty second word returns "false" with no lookup, which NatLangParser reads as
            // "no pair". Otherwise the words are joined with one space, so "ice" and "cream" give
            // "ice cream", and that string is looked up for pos. The result is "false" or the
            // value WordNet returns for the pair.
            string result= "false";
            if (second != string.Empty)
            {  
                // Neither word is lowercased or trimmed here, so the lookup sees the pair as the
                // caller passed it.
                StringBuilder sb= new StringBuilder(first);  
                sb.Append(" ");
                sb.Append(second);            
                result= wnProc.CheckAndGetStems(sb.ToString(), pos); 
            }           
            return result;            
        }

        /// <summary>
        /// Cette methode separe un string en mots selon les caracteres de separation
        /// et retire les chaines vides.
        /// </summary>
        /// <param name="toSeparate">String a analyser</param>
        /// <param name="delim">Caractere de separation</param>
        /// <returns>Une liste des mots contenu dans le string (ne contenant pas d espaces)</returns>
        public SortedList SeperateStringByChar(string toSeparate, char[] delim)
        {
            char[] delimiter= delim;
            ArrayList strings= new ArrayList();
            // Splitting keeps empty pieces between adjacent delimiters and at the ends; they are
            // removed in the second loop.
            strings.AddRange(toSeparate.Split(delimiter));
            
            string term;
            // Keys are the split positions, so the SortedList returns pieces in their original
            // order.
            SortedList sl= new SortedList();

            for(int i = 0; i<strings.Count;i++)
            {
                // Each piece is trimmed and stored under its split position i. A piece made only
                // of spaces therefore becomes empty here and is dropped below.
                term=  strings[i].ToString().Trim();
                sl.Add(i,term);
            }

            //Empty strings needed to removed
            //Another for loops for the removing allows to take advantage of the 
            //sorted feature, removing the strings from the end to the beginning.
            for (int i= sl.Count - 1; i>= 0; i--)//Dissmis empty strings
            {
                // Removing from the last index to the first keeps the indexes still to be visited
                // valid. Keys are not renumbered and keep gaps: "a,,b" split on ',' gives keys 0,
                // 1 and 2, and after the empty piece is removed the list holds 0 -> "a" and 2 ->
                // "b".
                if (sl.GetByIndex(i).ToString().Equals(string.Empty))
                    sl.RemoveAt(i);
            }
            // Callers reading by key must expect gaps. GetByIndex gives the surviving pieces in
            // their original order, from 0 to Count - 1.
            return sl;
        }


        /// <summary>
        /// Cette methode retire les termes en double et compte leurs occurences,
        /// en ignorant les termes dont la valeur est "false".
        /// </summary>
        /// <param name="termsToCheck">Liste des termes a evaluer</param>
        /// <param name="forAdvance">Conserver l'occurence deja connue des termes</param>
        /// <returns>Liste contenant chaque terme une seule fois avec son nombre d'occurences
        /// </returns>
        public ArrayList EliminateDuplicates(ArrayList termsToCheck, bool forAdvance)
        {
            //Implementation d'une hashtable favoris aveu la comparaison a realiser.
            Hashtable results = new Hashtable();

            // Terms are merged by exact TermValue through the Hashtable, so values differing only
            // in case stay separate. The first term seen for each value is the one kept and
            // updated.
            int i;
            for (i = 0; i < termsToCheck.Count; i++)
            {
                //Recuperation du terme.
                ClassComponents.SingleTerm currentTerm = (ClassComponents.SingleTerm)termsToCheck[i];
                // Every item must be a SingleTerm; any other object makes the cast above throw.
                string targetValue = currentTerm.TermValue;
                int thisSenseNb = currentTerm.Wnsn;

                // Terms whose value is the literal "false", such as failed WordNet lookups, are
                // dropped and not counted at all.
                if (!targetValue.Equals("false"))
                {
                    //Si le terme n'est pas deja contenu dans la hashTable.
                    if (!results.Contains(targetValue))
                    {
                        //Si avancer, conserver l'information de l'occurence, sinon l'occurence vaut 1
                        if (forAdvance)
                            currentTerm.Occurrence = currentTerm.Occurrence;
                        else
                            currentTerm.Occurrence = 1;

                        // With forAdvance true the incoming Occurrence is kept as the starting
                        // count; otherwise the count restarts at 1. Example with forAdvance false:
                        // values java, java, false, sql give java with 2 and sql with 1. With
                        // forAdvance true, a first java already carrying 3 ends at 4.
                        results.Add(targetValue, currentTerm);
                    }
                    //Sinon, incrementer l'occurence.
                    else
                    {
                        //Dans le cas ou ce terem a ete parse sans donnees de WN.
                        //Traitement special 
                        ClassComponents.SingleTerm tempSingleTerm = (ClassComponents.SingleTerm)results[targetValue];

                        // A repeat supplies a sense number only when the stored term has none
                        // above zero. Stored Wnsn 0 with an incoming 2 gives 2, while a stored 1
                        // keeps 1 whatever comes later.
                        if (tempSingleTerm.Wnsn < 1 && thisSenseNb > 0)
                            tempSingleTerm.Wnsn = thisSenseNb;

                        // Each repeat adds exactly one, whatever Occurrence the repeat itself
                        // carried, even with forAdvance true.
                        tempSingleTerm.Occurrence += 1;
                        // Writing the term back under its key keeps the Hashtable entry current
                        // with the updated count and sense number.
                        results[targetValue] = tempSingleTerm;
                    }
                }
            }

            //Then since there is no need for duplicates, we copy again into the same temporary resulting structure
            //since it's dynamic.
            termsToCheck.Clear();

            // The input list was cleared just above and is refilled here, so the caller's list
            // object itself now holds the merged terms. Their order follows Hashtable enumeration,
            // not the input order.
            foreach (DictionaryEntry de in results)
            {
                //Recuperation du terme.
                ClassComponents.SingleTerm currentTerm = (ClassComponents.SingleTerm)de.Value;
                termsToCheck.Add(currentTerm);
            }

            // Returns the same ArrayList that was passed in, now holding one term per distinct
            // value.
            return termsToCheck;
        }

        /// <summary>
        /// Cette methode concatene les termes d'une liste en string
        /// </summary>
        /// <param name="targetList">Liste contenant des objets a concatener</param>
        /// <returns>String contenant les termes de la liste. Les termes sont separes par un
        /// espace blanc.(" ")
        /// </returns>
        public string ConcatListInOneString(ArrayList targetList)
        {
            // Every item's ToString() is followed by a space, so the result always ends with one:
            // "a","b" gives "a b ". An empty list gives an empty string.
            string result= "";
            for (int i= 0; i< targetList.Count; i++)
            {
                // Items of any type are accepted; each contributes whatever its ToString()
                // returns.
                result+= targetList[i].ToString();
                result+= " ";
            }            
            return result;
        }

        /// <summary>
        /// Concatenates the values of the terms of a list in one string.
        /// </summary>
        /// <param name="targetList">List of terms to concatenate</param>
        /// <returns>String containing the term values separated by a space</returns>
        public string ConcatListWithTermsInOneString(ArrayList targetList)
        {
            // Unlike ConcatListInOneString, this joins the TermValue of each item rather than the
            // item itself. The output has the same trailing space.
            string result = "";
            for (int i = 0; i < targetList.Count; i++)
            {
                // Items must be SingleTerm; any other object makes this cast throw.
                ClassComponents.SingleTerm currentTerm = (ClassComponents.SingleTerm)targetList[i];
                result += currentTerm.TermValue.ToString();
                result += " ";
            }
            return result;
        }

        /// <summary>
        /// This method compares the terms contained in the string with the ones contained in the
        /// specified glossary.
        /// </summary>
        /// <param name="parsedText">Text a analyser sous forme de string</param>
        /// <param name="domID">Identifiant du domaine de connaissance</param>
        /// <param name="sysID">Identifiant du systeme de connaissance</param>
        /// <param name="ucID">Identifiant du cas d'utilisation</param>
        /// <returns>Liste des termes trouves en relation avec le text et le systeme de connaissance</returns>
        public ArrayList CheckTermsInLocalGlossary(string parsedText, int domID, int sysID, int ucID)
        {
            // Matches the cleaned text against the glossary of the given domain, system and use
            // case. It returns one SingleTerm per matched phrase or unmatched word, in text order,
            // with InGlossary telling the two apart.
            DBSelect DBSelectTool = new DBSelect();
            ArrayList result = new ArrayList();
            ArrayList strings = new ArrayList();
            ArrayList termsInGlossary = new ArrayList();
            bool found = false;

            // Only the first table of the returned DataSet is read.
            DataSet ds = DBSelectTool.GetAllTermsWithinGlossaryDS(domID, sysID, ucID);

            if (ds.Tables[0].Rows.Count != 0)
            {
                DataTable table = ds.Tables[0];
                // Select() with no filter returns every row of the table.
                DataRow[] rows = table.Select();

                for (int i = 0; i < rows.Length; i++)
                {
                    Array values = rows[i].ItemArray;
                    // Only the value (column 1), part of speech (column 4) and sense number
                    // (column 2) are copied; the other columns are ignored.
                    ClassComponents.SingleTerm newDetectedTerm = new ClassComponents.SingleTerm();

                    /*
                     * 0 - idTerms
                     * 1 - strings
                     * 2 - sensenb
                     * 3 - origgloss
                     * 4 - partofspeech
                     * 5 - definitions
                     * 6 - senseidparent
                     * 7 - hasNegativeRelation
                     */

                    newDetectedTerm.TermValue = values.GetValue(1).ToString();
                    
                    if (values.GetValue(4) != null)
                        newDetectedTerm.Pos = values.GetValue(4).ToString();

                    // The sense number is narrowed with Convert.ToInt16 before being stored in
                    // Wnsn.
                    if (values.GetValue(2) != null)
                        newDetectedTerm.Wnsn = Convert.ToInt16(values.GetValue(2));

                    termsInGlossary.Add(newDetectedTerm);
                }
            }
            else
            {
                // With an empty glossary a single entry "dummy" is added so the inner loop still
                // runs once per word. That pass is what fills termToAdd with the plain word and
                // InGlossary false; without it every result term would keep its default values.
                ClassComponents.SingleTerm newDetectedTerm = new ClassComponents.SingleTerm();
                newDetectedTerm.TermValue = "dummy";
                termsInGlossary.Add(newDetectedTerm);
            }

            // Same cleaning as NatLangParser. Glossary entries are compared uncleaned, so an entry
            // written "Java (SE)" cannot match, while "Java SE" can.
            string strToParse1 = DeleteBracketsFromString(parsedText);
            string strToParse2 = DeleteApostropheFromString(strToParse1);
            string strToParse3 = DeleteSymbolsFromString(strToParse2);
            char[] delimiter = { ' ' };
            strings.AddRange(strToParse3.Split(delimiter));
            // Three padding words keep i + 3 in range for every real word. The loop condition
            // stops before the padding itself is examined, and a window can include padding words
            // only when it starts near the end of the text.
            strings.Add("dummy");
            strings.Add("dummy2");
            strings.Add("dummy3");
            string stringValue = "";

            // With n real words the list holds n + 3 entries and i runs from 0 to n - 1. The
            // increments made on a match make the loop skip the words that the match consumed.
            for (int i = 0; (i + 3) < strings.Count; i++)
            {
                ClassComponents.SingleTerm termToAdd = new ClassComponents.SingleTerm();

                // Empty tokens, left by double spaces, produce no result entry at all.
                if (!strings[i].ToString().Equals(string.Empty))
                {
                    // found is per word. Once any glossary entry matches at any window length,
                    // later entries are not tried, so the first matching entry in row order wins
                    // even if a later one would match a longer window.
                    found = false;
                    for (int y = 0; y < termsInGlossary.Count; y++)
                    {
                        ClassComponents.SingleTerm termInGlossary = (ClassComponents.SingleTerm)termsInGlossary[y];
                        string glossaryInside = termInGlossary.TermValue;
                        stringValue = "";

                        // Check multiple successive words
                        if (strings.Count > i + 3)
                        {
                            // The four-word window is rebuilt for every glossary entry, with words
                            // joined by single spaces. A window holding an empty token, as in "a
                            // b", has a double space and cannot equal an entry written with one.
                            stringValue = stringValue + strings[i].ToString() + " ";
                            stringValue = stringValue + strings[i + 1].ToString() + " ";
                            stringValue = stringValue + strings[i + 2].ToString() + " ";
                            stringValue += strings[i + 3].ToString();

                            if (!found)
                            {
                                // Comparison is case-insensitive, and the stored value is the
                                // lowercased glossary text, not the text as written. Wnsn and Pos
                                // come from the glossary row.
                                if (stringValue.ToLower() == glossaryInside.ToLower())
                                {
                                    found = true;
                                    termToAdd.TermValue = glossaryInside.ToLower();
                                    termToAdd.Wnsn = termInGlossary.Wnsn;
                                    termToAdd.Pos = termInGlossary.Pos;
                                    termToAdd.InGlossary = true;
                                    // Skips the three following words; the for-loop increment then
                                    // moves past the fourth. Example: words a b c d e with an
                                    // entry "a b c d" yield that term and continue at e.
                                    i += 3;
                                }
                                else
                                {
                                    // Falls back to three words for the same glossary entry. The
                                    // two-word and one-word tests below follow the same pattern,
                                    // advancing i by 2 and by 1.
                                    stringValue = "";

                                    if (strings.Count > i + 2)
                                    {
                                        stringValue = stringValue + strings[i].ToString() + " ";
                                        stringValue = stringValue + strings[i + 1].ToString() + " ";
                                        stringValue += strings[i + 2].ToString();

                                        if (!found)
                                        {
                                            if (stringValue.ToLower() == glossaryInside.ToLower())
                                            {
                                                found = true;
                                                termToAdd.TermValue = glossaryInside.ToLower();
                                                termToAdd.Wnsn = termInGlossary.Wnsn;
                                                termToAdd.Pos = termInGlossary.Pos;
                                                termToAdd.InGlossary = true;
                                                // Consumes the two words after the current one, so a
                                                // three-word phrase gives one result term.
                                                i += 2;
                                            }
                                            else
                                            {
                                                stringValue = "";

                                                if (strings.Count > i + 1)
                                                {
                                                    stringValue = stringValue + strings[i].ToString() + " ";
                                                    stringValue += strings[i + 1].ToString();

                                                    

                                                    if (!found)
                                                    {
                                                        if (stringValue.ToLower() == glossaryInside.ToLower())
                                                        {
                                                            found = true;
                                                            termToAdd.TermValue = glossaryInside.ToLower();
                                                            termToAdd.Wnsn = termInGlossary.Wnsn;
                                                            termToAdd.Pos = termInGlossary.Pos;
                                                            termToAdd.InGlossary = true;
                                                            // Consumes the next word, so a two-word phrase gives
                                                            // one result term.
                                                            i += 1;
                                                        }
                                                        else
                                                        {
                                                            // Single-word test. An unmatched word is kept as
                                                            // written, not lowercased, with InGlossary false and
                                                            // no sense number or part of speech. Each
                                                            // non-matching entry rewrites the same values, so
                                                            // passes after the first change nothing.
                                                            stringValue = strings[i].ToString();

                                                            if (!found)
                                                            {
                                                                if (stringValue.ToLower() == glossaryInside.ToLower())
                                                                {
                                                                    found = true;
                                                                    termToAdd.TermValue = glossaryInside.ToLower();
                                                                    termToAdd.Wnsn = termInGlossary.Wnsn;
                                                                    termToAdd.Pos = termInGlossary.Pos;
                                                                    termToAdd.InGlossary = true;
                                                                }
                                                                else
                                                                {
                                                                    termToAdd.TermValue = stringValue;
                                                                    termToAdd.InGlossary = false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // One term is added per non-empty word or matched phrase, so the result keeps
                    // the word order of the text. Its items are SingleTerm objects with InGlossary
                    // set, the shape that CheckMultipleSuccessiveWords and CheckTermsInWordNet
                    // read.
                    result.Add(termToAdd);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks successive terms that are not in the glossary as three-, two- or one-word terms in WordNet.
        /// </summary>
        /// <param name="parsedTextList">List of terms to check</param>
        /// <returns>List of the resulting terms</returns>
        public ArrayList CheckMultipleSuccessiveWords(ArrayList parsedTextList)
        {
            // Each term already flagged InGlossary passes through unchanged. Every other term
            // starts a window of up to three successive non-glossary terms, checked in WordNet
            // from longest to shortest, and a matched phrase replaces the terms it covers.
            ArrayList result = new ArrayList();
            string allInOneString;            

            ClassComponents.SingleTerm dummy = new ClassComponents.SingleTerm();
            dummy.TermValue = "dummy";
            dummy.InGlossary = false;
            // Two padding terms are appended to the caller's list, so the list passed in grows by
            // two on every call; they keep i + 1 and i + 2 in range.
            parsedTextList.Add(dummy);

            ClassComponents.SingleTerm dummy2 = new ClassComponents.SingleTerm();
            dummy2.TermValue = "dummy2";
            dummy2.InGlossary = false;
            parsedTextList.Add(dummy2);            

            string stringValue = "";

            // The loop also visits the padding terms. At the last two positions the Count > i + 2
            // test fails, so no lookup runs and a SingleTerm with default values is added for
            // each, unless a match already consumed them.
            for (int i = 0; i < parsedTextList.Count; i++)
            {                
                ClassComponents.SingleTerm currentTerm = (ClassComponents.SingleTerm)parsedTextList[i];
                string currentTermValue = currentTerm.TermValue;

                // If current term's position in string list is less than number of elements - 2
                // and there are two words ahead.
                //We then verify if there is a link between them.
                if (!currentTerm.InGlossary)
                {
                    // A fresh term per window; it receives only TermValue and Pos, so sense
                    // numbers from the input are not carried over.
                    ClassComponents.SingleTerm termToAdd = new ClassComponents.SingleTerm();

                    stringValue = "";
                    allInOneString = "false";
                    // The three-word window needs two more terms after the current one. With those
                    // present, the window is tried only if neither of them is a glossary term, so
                    // a phrase never swallows a glossary match.
                    if (parsedTextList.Count > i + 2)
                    {
                        ClassComponents.SingleTerm nextTerm = (ClassComponents.SingleTerm)parsedTextList[i + 1];
                        string nextTermValue = nextTerm.TermValue;
                        ClassComponents.SingleTerm nextNextTerm = (ClassComponents.SingleTerm)parsedTextList[i + 2];
                        string nextNextTermValue = nextNextTerm.TermValue;

                        // Check multiple successive words
                        if (!nextTerm.InGlossary && !nextNextTerm.InGlossary)
                        {
                            stringValue = stringValue + currentTermValue + " ";
                            stringValue = stringValue + nextTermValue + " ";
                            stringValue += nextNextTermValue;

                            

                            if (allInOneString.Equals("false"))
                            {
                                // All three parts of speech are looked up, and later matches
                                // overwrite earlier ones, so adjective beats verb and verb beats
                                // noun. A phrase found as both noun and adjective is stored with
                                // the adjective value and "JJ".
                                string stringValue1 = wnProc.CheckAndGetStems(stringValue, "noun");                                
                                string stringValue2 = wnProc.CheckAndGetStems(stringValue, "verb");
                                string stringValue3 = wnProc.CheckAndGetStems(stringValue, "adj");

                                if (!stringValue1.Equals("false") || !stringValue2.Equals("false") || !stringValue3.Equals("false"))
                                {
                                    // If at least one POS validated, add it to term list
                                    if (!stringValue1.Equals("false"))
                                    {
                                        allInOneString = "noun";
                                        stringValue = stringValue1;
                                        termToAdd.TermValue = stringValue1;
                                        termToAdd.Pos = "NN";
                                    }
                                    if (!stringValue2.Equals("false"))
                                    {
                                        allInOneString = "verb";
                                        stringValue = stringValue2;
                                        termToAdd.TermValue = stringValue2;
                                        termToAdd.Pos = "VB";
                                    }
                                    if (!stringValue3.Equals("false"))
                                    {
                                        allInOneString = "adj";
                                        stringValue = stringValue3;
                                        termToAdd.TermValue = stringValue3;
                                        termToAdd.Pos = "JJ";
                                    }
                                    // The two following terms are consumed by the three-word match
                                    // and will not appear on their own in the result.
                                    i+=2;
                                    
                                }
                                // If no POS validated for three words, add the first two of the three to verify
                                else
                                {
                                    stringValue = "";

                                    // Only reached when the three-word window failed. Both
                                    // conditions already hold here, since Count > i + 2 and
                                    // nextTerm was checked above. The pair follows the same noun,
                                    // verb, adjective precedence.
                                    if (parsedTextList.Count > i + 1 && !nextTerm.InGlossary)
                                    {

                                        // Check multiple successive words
                                        stringValue = stringValue + currentTermValue + " ";
                                        stringValue += nextTermValue;                                    

                                        if (allInOneString.Equals("false"))
                                        {
                                            string twoWordValue1 = wnProc.CheckAndGetStems(stringValue, "noun");
                                            string twoWordValue2 = wnProc.CheckAndGetStems(stringValue, "verb");
                                            string twoWordValue3 = wnProc.CheckAndGetStems(stringValue, "adj");

                                            if (!twoWordValue1.Equals("false") || !twoWordValue2.Equals("false") || !twoWordValue3.Equals("false"))
                                            {
                                                // If at least one POS validated, add it to term list
                                                if (!twoWordValue1.Equals("false"))
                                                {
                                                    allInOneString = "noun";
                                                    stringValue = twoWordValue1;
                                                    termToAdd.TermValue = twoWordValue1;
                                                    termToAdd.Pos = "NN";
                                                }
                                                if (!twoWordValue2.Equals("false"))
                                                {
                                                    allInOneString = "verb";
                                                    stringValue = twoWordValue2;
                                                    termToAdd.TermValue = twoWordValue2;
                                                    termToAdd.Pos = "VB";
                                                }
                                                if (!twoWordValue3.Equals("false"))
                                                {
                                                    allInOneString = "adj";
                                                    stringValue = twoWordValue3;
                                                    termToAdd.TermValue = twoWordValue3;
                                                    termToAdd.Pos = "JJ";
                                                }
                                                // Consumes the next term, which is now part of the
                                                // two-word value.
                                                i++;
                                            }
                                            // If no POS validated for two words, add one of the two to verify
                                            else
                                            {
                                                stringValue = currentTermValue;

                                                if (allInOneString.Equals("false"))
                                                {
                                                    string stringValue4 = wnProc.CheckAndGetStems(stringValue, "noun");

                                                    if (!stringValue4.Equals("false"))
                                                    {
                                                        allInOneString = "noun";
                                                        termToAdd.TermValue = stringValue;
                                                        termToAdd.Pos = "todo";
                                                    }
                                                }
                                                if (allInOneString.Equals("false"))
                                                {
                                                    string stringValue5 = wnProc.CheckAndGetStems(stringValue, "verb");

                                                    if (!stringValue5.Equals("false"))
                                                    {
                                                        allInOneString = "verb";
                                                        termToAdd.TermValue = stringValue;
                                                        termToAdd.Pos = "todo";
                                                    }
                                                }
                                                if (allInOneString.Equals("false"))
                                                {
                                                    string stringValue6 = wnProc.CheckAndGetStems(stringValue, "adj");

                                                    if (!stringValue6.Equals("false"))
                                                    {
                                                        allInOneString = "adj";
                                                        termToAdd.TermValue = stringValue;
                                                        termToAdd.Pos = "todo";
                                                    }
                                                }
                                                if (allInOneString.Equals("false"))
                                                {
                                                    string stringValue7 = wnProc.CheckAndGetStems(stringValue, "adv");

                                                    if (!stringValue7.Equals("false"))
                                                    {
                                                        allInOneString = "adv";
                                                        termToAdd.TermValue = stringValue;
                                                        termToAdd.Pos = "todo";
                                                    }

                                                }
                                                if (allInOneString.Equals("false"))
                                                {                                                    
                                                    // No part of speech matched, so the term value
                                                    // becomes the marker "NoWN"; the original word is
                                                    // not kept in the term.
                                                    termToAdd.TermValue = "NoWN";
                                                    termToAdd.Pos = "todo";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when at least one of the next two terms is in the glossary.
                            // The pair is tried only if the very next term is not; otherwise the
                            // current term is checked alone.
                            stringValue = "";

                            if (parsedTextList.Count > i + 1 && !nextTerm.InGlossary)
                            {

                                // Check multiple successive words
                                stringValue = stringValue + currentTermValue + " ";
                                stringValue += nextTermValue;

                                if (allInOneString.Equals("false"))
                                {
                                    // Same three-way lookup and overwrite order as for the
                                    // three-word window: adjective over verb over noun.
                                    string stringValue1 = wnProc.CheckAndGetStems(stringValue, "noun");
                                    string stringValue2 = wnProc.CheckAndGetStems(stringValue, "verb");
                                    string stringValue3 = wnProc.CheckAndGetStems(stringValue, "adj");

                                    if (!stringValue1.Equals("false") || !stringValue2.Equals("false") || !stringValue3.Equals("false"))
                                    {
                                        // If at least one POS validated, add it to term list
                                        if (!stringValue1.Equals("false"))
                                        {
                                            allInOneString = "noun";
                                            stringValue = stringValue1;
                                            termToAdd.TermValue = stringValue1;
                                            termToAdd.Pos = "NN";
                                        }
                                        if (!stringValue2.Equals("false"))
                                        {
                                            allInOneString = "verb";
                                            stringValue = stringValue2;
                                            termToAdd.TermValue = stringValue2;
                                            termToAdd.Pos = "VB";
                                        }
                                        if (!stringValue3.Equals("false"))
                                        {
                                            allInOneString = "adj";
                                            stringValue = stringValue3;
                                            termToAdd.TermValue = stringValue3;
                                            termToAdd.Pos = "JJ";
                                        }
                                        // Consumes the next term; the glossary term after it is
                                        // then processed on its own and passed through.
                                        i++;
                                    }
                                    // If no POS validated for two words, add one of the two to verify
                                    else
                                    {
                                        stringValue = currentTermValue;

                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue4 = wnProc.CheckAndGetStems(stringValue, "noun");

                                            if (!stringValue4.Equals("false"))
                                            {
                                                allInOneString = "noun";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "todo";
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue5 = wnProc.CheckAndGetStems(stringValue, "verb");

                                            if (!stringValue5.Equals("false"))
                                            {
                                                allInOneString = "verb";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "todo";
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue6 = wnProc.CheckAndGetStems(stringValue, "adj");

                                            if (!stringValue6.Equals("false"))
                                            {
                                                allInOneString = "adj";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "todo";
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue7 = wnProc.CheckAndGetStems(stringValue, "adv");

                                            if (!stringValue7.Equals("false"))
                                            {
                                                allInOneString = "adv";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "todo";
                                            }

                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            termToAdd.TermValue = "NoWN";
                                            termToAdd.Pos = "todo";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                stringValue = currentTermValue;

                                if (allInOneString.Equals("false"))
                                {
                                    string stringValue4 = wnProc.CheckAndGetStems(stringValue, "noun");

                                    if (!stringValue4.Equals("false"))
                                    {
                                        allInOneString = "noun";
                                        termToAdd.TermValue = stringValue;
                                        termToAdd.Pos = "todo";
                                    }
                                }
                                if (allInOneString.Equals("false"))
                                {
                                    string stringValue5 = wnProc.CheckAndGetStems(stringValue, "verb");

                                    if (!stringValue5.Equals("false"))
                                    {
                                        allInOneString = "verb";
                                        termToAdd.TermValue = stringValue;
                                        termToAdd.Pos = "todo";
                                    }
                                }
                                if (allInOneString.Equals("false"))
                                {
                                    string stringValue6 = wnProc.CheckAndGetStems(stringValue, "adj");

                                    if (!stringValue6.Equals("false"))
                                    {
                                        allInOneString = "adj";
                                        termToAdd.TermValue = stringValue;
                                        termToAdd.Pos = "todo";
                                    }
                                }
                                if (allInOneString.Equals("false"))
                                {
                                    string stringValue7 = wnProc.CheckAndGetStems(stringValue, "adv");

                                    if (!stringValue7.Equals("false"))
                                    {
                                        allInOneString = "adv";
                                        termToAdd.TermValue = stringValue;
                                        termToAdd.Pos = "todo";
                                    }

                                }
                                if (allInOneString.Equals("false"))
                                {
                                    termToAdd.TermValue = "NoWN";
                                    termToAdd.Pos = "todo";
                                }

                            }
                        }
                    }

                    // One entry per window. A multi-word match replaces the terms it consumed, so
                    // the result can be shorter than the input, and it ends with the entries made
                    // for the padding positions.
                    result.Add(termToAdd);
                }
                else
                {
                    // Glossary terms are passed through as the same object, keeping their Wnsn and
                    // Pos.
                    result.Add(currentTerm);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks the terms that are not in the glossary in WordNet and assigns their part of speech.
        /// </summary>
        /// <param name="parsedTextList">List of terms to check</param>
        /// <returns>List of the resulting terms</returns>
        public ArrayList CheckTermsInWordNet(ArrayList parsedTextList)
        {
            // Same windowing as CheckMultipleSuccessiveWords: InGlossary terms pass through, and
            // others try three, two, then one successive non-glossary terms. It differs in the
            // single-word fallback, which tags by the part of speech found (NN, VB, JJ or RB), and
            // uses the value "NoWN" with Pos "none" when no part matches.
            ArrayList result = new ArrayList();
            string allInOneString;

            ClassComponents.SingleTerm dummy = new ClassComponents.SingleTerm();
            dummy.TermValue = "dummy";
            dummy.InGlossary = false;
            // The padding terms are appended to the caller's list, which grows by two per call. As
            // in CheckMultipleSuccessiveWords, the last two positions add terms with default
            // values.
            parsedTextList.Add(dummy);

            ClassComponents.SingleTerm dummy2 = new ClassComponents.SingleTerm();
            dummy2.TermValue = "dummy2";
            dummy2.InGlossary = false;
            parsedTextList.Add(dummy2);

            string stringValue = "";

            for (int i = 0; i < parsedTextList.Count; i++)
            {
                ClassComponents.SingleTerm currentTerm = (ClassComponents.SingleTerm)parsedTextList[i];
                string currentTermValue = currentTerm.TermValue;

                // If current term's position in string list is less than number of elements - 2
                // and there are two words ahead.
                //We then verify if there is a link between them.
                if (!currentTerm.InGlossary)
                {
                    ClassComponents.SingleTerm termToAdd = new ClassComponents.SingleTerm();

                    stringValue = "";
                    // Reset per window, so a match from the previous term cannot block the lookups
                    // for this one.
                    allInOneString = "false";

                    if (parsedTextList.Count > i + 2)
                    {
                        ClassComponents.SingleTerm nextTerm = (ClassComponents.SingleTerm)parsedTextList[i + 1];
                        string nextTermValue = nextTerm.TermValue;

                        ClassComponents.SingleTerm nextNextTerm = (ClassComponents.SingleTerm)parsedTextList[i + 2];
                        string nextNextTermValue = nextNextTerm.TermValue;

                        // Check multiple successive words
                        if (!nextTerm.InGlossary && !nextNextTerm.InGlossary)
                        {
                            stringValue = stringValue + currentTermValue + " ";
                            stringValue = stringValue + nextTermValue + " ";
                            stringValue += nextNextTermValue;



                            if (allInOneString.Equals("false"))
                            {
                                // Three-word lookups: adjective overrides verb, which overrides
                                // noun, when more than one part of speech matches. The stored
                                // value is the WordNet result.
                                string stringValue1 = wnProc.CheckAndGetStems(stringValue, "noun");
                                string stringValue2 = wnProc.CheckAndGetStems(stringValue, "verb");
                                string stringValue3 = wnProc.CheckAndGetStems(stringValue, "adj");

                                if (!stringValue1.Equals("false") || !stringValue2.Equals("false") || !stringValue3.Equals("false"))
                                {
                                    // If at least one POS validated, add it to term list
                                    if (!stringValue1.Equals("false"))
                                    {
                                        allInOneString = "noun";
                                        stringValue = stringValue1;
                                        termToAdd.TermValue = stringValue1;
                                        termToAdd.Pos = "NN";
                                    }
                                    if (!stringValue2.Equals("false"))
                                    {
                                        allInOneString = "verb";
                                        stringValue = stringValue2;
                                        termToAdd.TermValue = stringValue2;
                                        termToAdd.Pos = "VB";
                                    }
                                    if (!stringValue3.Equals("false"))
                                    {
                                        allInOneString = "adj";
                                        stringValue = stringValue3;
                                        termToAdd.TermValue = stringValue3;
                                        termToAdd.Pos = "JJ";
                                    }
                                    // Consumes the two following terms, which are now covered by
                                    // the three-word value.
                                    i += 2;

                                }
                                // If no POS validated for three words, add the first two of the three to verify
                                else
                                {
                                    stringValue = "";

                                    if (parsedTextList.Count > i + 1 && !nextTerm.InGlossary)
                                    {

                                        // Check multiple successive words
                                        stringValue = stringValue + currentTermValue + " ";
                                        stringValue += nextTermValue;

                                        if (allInOneString.Equals("false"))
                                        {
                                            string twoWordValue1 = wnProc.CheckAndGetStems(stringValue, "noun");
                                            string twoWordValue2 = wnProc.CheckAndGetStems(stringValue, "verb");
                                            string twoWordValue3 = wnProc.CheckAndGetStems(stringValue, "adj");

                                            if (!twoWordValue1.Equals("false") || !twoWordValue2.Equals("false") || !twoWordValue3.Equals("false"))
                                            {
                                                // If at least one POS validated, add it to term list
                                                if (!twoWordValue1.Equals("false"))
                                                {
                                                    allInOneString = "noun";
                                                    stringValue = twoWordValue1;
                                                    termToAdd.TermValue = twoWordValue1;
                                                    termToAdd.Pos = "NN";
                                                }
                                                if (!twoWordValue2.Equals("false"))
                                                {
                                                    allInOneString = "verb";
                                                    stringValue = twoWordValue2;
                                                    termToAdd.TermValue = twoWordValue2;
                                                    termToAdd.Pos = "VB";
                                                }
                                                if (!twoWordValue3.Equals("false"))
                                                {
                                                    allInOneString = "adj";
                                                    stringValue = twoWordValue3;
                                                    termToAdd.TermValue = twoWordValue3;
                                                    termToAdd.Pos = "JJ";
                                                }
                                                // Consumes the next term, which is part of the
                                                // two-word value.
                                                i++;
                                            }
                                            // If no POS validated for two words, add one of the two to verify
                                            else
                                            {
                                                stringValue = currentTermValue;

                                                if (allInOneString.Equals("false"))
                                                {
                                                    string stringValue4 = wnProc.CheckAndGetStems(stringValue, "noun");

                                                    if (!stringValue4.Equals("false"))
                                                    {
                                                        allInOneString = "noun";
                                                        termToAdd.TermValue = stringValue;
                                                        // Single-word matches keep the original text, not
                                                        // the WordNet result. They are tagged NN here and
                                                        // VB, JJ or RB for the later parts of speech. The
                                                        // first part that matches wins, the reverse of the
                                                        // multi-word precedence where the last match wins.
                                                        termToAdd.Pos = "NN";
                                                    }
                                                }
                                                if (allInOneString.Equals("false"))
                                                {
                                                    string stringValue5 = wnProc.CheckAndGetStems(stringValue, "verb");

                                                    if (!stringValue5.Equals("false"))
                                                    {
                                                        allInOneString = "verb";
                                                        termToAdd.TermValue = stringValue;
                                                        termToAdd.Pos = "VB";
                                                    }
                                                }
                                                if (allInOneString.Equals("false"))
                                                {
                                                    string stringValue6 = wnProc.CheckAndGetStems(stringValue, "adj");

                                                    if (!stringValue6.Equals("false"))
                                                    {
                                                        allInOneString = "adj";
                                                        termToAdd.TermValue = stringValue;
                                                        termToAdd.Pos = "JJ";
                                                    }
                                                }
                                                if (allInOneString.Equals("false"))
                                                {
                                                    string stringValue7 = wnProc.CheckAndGetStems(stringValue, "adv");

                                                    if (!stringValue7.Equals("false"))
                                                    {
                                                        allInOneString = "adv";
                                                        termToAdd.TermValue = stringValue;
                                                        termToAdd.Pos = "RB";
                                                    }

                                                }
                                                if (allInOneString.Equals("false"))
                                                {
                                                    termToAdd.TermValue = "NoWN";
                                                    // No part of speech matched: the term becomes "NoWN"
                                                    // with Pos "none", and the original word is not
                                                    // kept.
                                                    termToAdd.Pos = "none";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // One of the next two terms is a glossary term; the pair is tried only
                            // when the very next one is not.
                            stringValue = "";

                            if (parsedTextList.Count > i + 1 && !nextTerm.InGlossary)
                            {

                                // Check multiple successive words
                                stringValue = stringValue + currentTermValue + " ";
                                stringValue += nextTermValue;

                                if (allInOneString.Equals("false"))
                                {
                                    string stringValue1 = wnProc.CheckAndGetStems(stringValue, "noun");
                                    string stringValue2 = wnProc.CheckAndGetStems(stringValue, "verb");
                                    string stringValue3 = wnProc.CheckAndGetStems(stringValue, "adj");

                                    if (!stringValue1.Equals("false") || !stringValue2.Equals("false") || !stringValue3.Equals("false"))
                                    {
                                        // If at least one POS validated, add it to term list
                                        if (!stringValue1.Equals("false"))
                                        {
                                            allInOneString = "noun";
                                            stringValue = stringValue1;
                                            termToAdd.TermValue = stringValue1;
                                            termToAdd.Pos = "NN";
                                        }
                                        if (!stringValue2.Equals("false"))
                                        {
                                            allInOneString = "verb";
                                            stringValue = stringValue2;
                                            termToAdd.TermValue = stringValue2;
                                            termToAdd.Pos = "VB";
                                        }
                                        if (!stringValue3.Equals("false"))
                                        {
                                            allInOneString = "adj";
                                            stringValue = stringValue3;
                                            termToAdd.TermValue = stringValue3;
                                            termToAdd.Pos = "JJ";
                                        }
                                        // Consumes the next term; the glossary term after it is
                                        // passed through on its own pass.
                                        i++;
                                    }
                                    // If no POS validated for two words, add one of the two to verify
                                    else
                                    {
                                        stringValue = currentTermValue;

                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue4 = wnProc.CheckAndGetStems(stringValue, "noun");

                                            if (!stringValue4.Equals("false"))
                                            {
                                                allInOneString = "noun";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "NN";
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue5 = wnProc.CheckAndGetStems(stringValue, "verb");

                                            if (!stringValue5.Equals("false"))
                                            {
                                                allInOneString = "verb";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "VB";
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue6 = wnProc.CheckAndGetStems(stringValue, "adj");

                                            if (!stringValue6.Equals("false"))
                                            {
                                                allInOneString = "adj";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "JJ";
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue7 = wnProc.CheckAndGetStems(stringValue, "adv");

                                            if (!stringValue7.Equals("false"))
                                            {
                                                allInOneString = "adv";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "RB";
                                            }

                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            termToAdd.TermValue = "NoWN";
                                            termToAdd.Pos = "none";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The next term belongs to the glossary, so the current term is
                                // checked alone in the order noun, verb, adjective, adverb.
                                stringValue = currentTermValue;

                                if (allInOneString.Equals("false"))
                                {
                                    string stringValue4 = wnProc.CheckAndGetStems(stringValue, "noun");

                                    if (!stringValue4.Equals("false"))
                                    {
                                        allInOneString = "noun";
                                        termToAdd.TermValue = stringValue;
                                        termToAdd.Pos = "NN";
                                    }
                                }
                                if (allInOneString.Equals("false"))
                                {
                                    string stringValue5 = wnProc.CheckAndGetStems(stringValue, "verb");

                                    if (!stringValue5.Equals("false"))
                                    {
                                        allInOneString = "verb";
                                        termToAdd.TermValue = stringValue;
                                        termToAdd.Pos = "VB";
                                    }
                                }
                                if (allInOneString.Equals("false"))
                                {
                                    string stringValue6 = wnProc.CheckAndGetStems(stringValue, "adj");

                                    if (!stringValue6.Equals("false"))
                                    {
                                        allInOneString = "adj";
                                        termToAdd.TermValue = stringValue;
                                        termToAdd.Pos = "JJ";
                                    }
                                }
                                if (allInOneString.Equals("false"))
                                {
                                    string stringValue7 = wnProc.CheckAndGetStems(stringValue, "adv");

                                    if (!stringValue7.Equals("false"))
                                    {
                                        allInOneString = "adv";
                                        termToAdd.TermValue = stringValue;
                                        termToAdd.Pos = "RB";
                                    }

                                }
                                if (allInOneString.Equals("false"))
                                {
                                    termToAdd.TermValue = "NoWN";
                                    termToAdd.Pos = "none";
                                }

                            }
                        }
                    }

                    // Built terms carry only TermValue and Pos; glossary terms in the branch below
                    // are passed through untouched.
                    result.Add(termToAdd);
                }
                else
                {
                    result.Add(currentTerm);
                }
            }
            return result;
        }

        
        /// <summary>
        /// Checks whether the first term of the list has an additional part of speech in WordNet.
        /// </summary>
        /// <param name="parsedTextList">List of terms to check</param>
        /// <param name="posFound">Part of speech already found for the term</param>
        /// <returns>The additional part of speech tag, or "none"</returns>
        public string CheckTermsForAdditionalPosInWordNet(ArrayList parsedTextList, string posFound)
        {            
            // 'none' if not additionnal pos found
            string result = "none";

            // Only the first term of the list is examined. posFound names the part of speech it
            // already has, and the method checks the one paired with it: verb with noun, noun with
            // verb, adverb with adjective, adjective with adverb.
            bool posFounded = false;

            ClassComponents.SingleTerm dummy = new ClassComponents.SingleTerm();
            dummy.TermValue = "dummy";
            dummy.InGlossary = false;
            // The two padding terms are added to the caller's list even though only index 0 is
            // read. On an empty list, index 0 is therefore "dummy", which then becomes the word
            // looked up.
            parsedTextList.Add(dummy);

            ClassComponents.SingleTerm dummy2 = new ClassComponents.SingleTerm();
            dummy2.TermValue = "dummy2";
            dummy2.InGlossary = false;
            parsedTextList.Add(dummy2);

            string stringValue = "";

            ClassComponents.SingleTerm currentTerm = (ClassComponents.SingleTerm)parsedTextList[0];
            string currentTermValue = currentTerm.TermValue;                

            stringValue = "";
            posFounded = false;
            // The term's value is looked up as stored, without lowercasing or cleaning.
            stringValue = currentTermValue;

            // posFound holds a single value, so at most one of the four checks can run. For
            // example, a term with posFound "verb" that WordNet also knows as a noun returns "NN".
            if (!posFounded && posFound == "verb")
            {
                string stringValue1 = wnProc.CheckAndGetStems(stringValue, "noun");

                if (!stringValue1.Equals("false"))
                {
                    result = "NN";
                    posFounded = true;
                }
            }
            // A noun that WordNet also lists as a verb returns "VB".
            if (!posFounded && posFound == "noun")
            {
                string stringValue1 = wnProc.CheckAndGetStems(stringValue, "verb");

                if (!stringValue1.Equals("false"))
                {
                    result = "VB";
                    posFounded = true;
                }
            }
            // An adverb also listed as an adjective returns "JJ", and in the next check an
            // adjective also listed as an adverb returns "RB".
            if (!posFounded && posFound == "adv")
            {
                string stringValue1 = wnProc.CheckAndGetStems(stringValue, "adj");

                if (!stringValue1.Equals("false"))
                {
                    result = "JJ";
                    posFounded = true;
                }
            }
            if (!posFounded && posFound == "adj")
            {
                string stringValue1 = wnProc.CheckAndGetStems(stringValue, "adv");

                if (!stringValue1.Equals("false"))
                {
                    result = "RB";
                    posFounded = true;
                }
            }
            
            if (!posFounded)
            {                
                result = "none";
            }
            return result;
        }

        /// <summary>
        /// Cette methode separe un string en mots et verifie dans la WordNet si trois, deux ou un mot(s)
        /// successifs forment un terme avant de le retourner dans la liste des termes necessaires pour l'analyse.
        /// </summary>
        /// <param name="parsedText">Text a analyser sous forme de string</param>
        /// <returns>Liste des termes possibles a ajouter a l analyse</returns>
        public ArrayList CheckMultipleSuccessiveWordsFromString(string parsedText)
        {
            // Works on raw text rather than SingleTerm lists. The text is cleaned and split as in
            // NatLangParser, and each position tries three, two, then one successive word. Unlike
            // the list-based versions there is no glossary filter, and the three- and two-word
            // windows are checked only as noun and verb.
            ArrayList result = new ArrayList();
            ArrayList strings = new ArrayList();
            string allInOneString;

            string strToParse1 = DeleteBracketsFromString(parsedText);
            string strToParse2 = DeleteApostropheFromString(strToParse1);
            string strToParse3 = DeleteSymbolsFromString(strToParse2);

            char[] delimiter = { ' ' };
            strings.AddRange(strToParse3.Split(delimiter));
            // Two padding words keep i + 2 in range; they go into the local list only, so the
            // caller's data is not changed.
            strings.Add("dummy");
            strings.Add("dummy2");

            string stringValue = "";

            // The loop visits the padding too, so the last two positions skip every lookup and add
            // default terms. Empty tokens from double spaces are looked up like words.
            for (int i = 0; i < strings.Count; i++)
            {
                string stemOfCurrentString = strings[i].ToString();
                ClassComponents.SingleTerm termToAdd = new ClassComponents.SingleTerm();

                // Check multiple successive words
                stringValue = "";
                allInOneString = "false";

                // Multi-word values are stored as WordNet returns them, and the verb result
                // overrides the noun one when both match.
                if (strings.Count > i + 2)
                {
                    stringValue = stringValue + strings[i].ToString() + " ";
                    stringValue = stringValue + strings[i + 1].ToString() + " ";
                    stringValue += strings[i + 2].ToString();

                    if (allInOneString.Equals("false"))
                    {
                        string stringValue1 = wnProc.CheckAndGetStems(stringValue, "noun");
                        string stringValue2 = wnProc.CheckAndGetStems(stringValue, "verb");

                        if (!stringValue1.Equals("false") || !stringValue2.Equals("false"))
                        {
                            // If at least one POS validated, add it to term list
                            if (!stringValue1.Equals("false"))
                            {
                                allInOneString = "noun";
                                stringValue = stringValue1;
                                termToAdd.TermValue = stringValue;
                                termToAdd.Pos = "NN";
                            }
                            if (!stringValue2.Equals("false"))
                            {
                                allInOneString = "verb";
                                stringValue = stringValue2;
                                termToAdd.TermValue = stringValue;
                                termToAdd.Pos = "VB";
                            }
                            // Skips the two words joined into the three-word term.
                            i += 2;
                        }
                        // If no POS validated for three words, add the first two of the three to verify
                        else
                        {
                            stringValue = "";

                            // Always true here, because Count > i + 2 already holds.
                            if (strings.Count > i + 1)
                            {
                                // Check multiple successive words
                                stringValue = stringValue + strings[i].ToString() + " ";
                                stringValue += strings[i + 1].ToString();

                                if (allInOneString.Equals("false"))
                                {
                                    string twoWordValue1 = wnProc.CheckAndGetStems(stringValue, "noun");
                                    string twoWordValue2 = wnProc.CheckAndGetStems(stringValue, "verb");

                                    if (!twoWordValue1.Equals("false") || !twoWordValue2.Equals("false"))
                                    {
                                        // If at least one POS validated, add it to term list
                                        if (!twoWordValue1.Equals("false"))
                                        {
                                            allInOneString = "noun";
                                            stringValue = twoWordValue1;
                                            termToAdd.TermValue = stringValue;
                                            termToAdd.Pos = "NN";
                                        }
                                        if (!twoWordValue2.Equals("false"))
                                        {
                                            allInOneString = "verb";
                                            stringValue = twoWordValue2;
                                            termToAdd.TermValue = stringValue;
                                            termToAdd.Pos = "VB";
                                        }
                                        // Skips the word joined into the two-word term.
                                        i++;
                                    }
                                    // If no POS validated for two words, add one of the two to verify
                                    else
                                    {
                                        stringValue = stemOfCurrentString;

                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue3 = wnProc.CheckAndGetStems(stringValue, "noun");

                                            if (!stringValue3.Equals("false"))
                                            {
                                                allInOneString = "noun";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "todo";
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue4 = wnProc.CheckAndGetStems(stringValue, "verb");

                                            if (!stringValue4.Equals("false"))
                                            {
                                                allInOneString = "verb";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "todo";
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue5 = wnProc.CheckAndGetStems(stringValue, "adj");

                                            if (!stringValue5.Equals("false"))
                                            {
                                                allInOneString = "adj";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "todo";
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            string stringValue6 = wnProc.CheckAndGetStems(stringValue, "adv");

                                            if (!stringValue6.Equals("false"))
                                            {
                                                allInOneString = "adv";
                                                termToAdd.TermValue = stringValue;
                                                termToAdd.Pos = "todo";
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            // No part of speech matched, so the value becomes
                                            // "NoWN" and the word itself is not kept.
                                            termToAdd.TermValue = "NoWN";
                                            termToAdd.Pos = "todo";
                                        }
                                    }
                                }
                            }                            
                        }
                    }
                }
                // Each pass adds exactly one term, including the default terms for the two padding
                // positions.
                result.Add(termToAdd);
            }

            return result;
        }

        /// <summary>
        /// Splits a string in words and checks three, two or one successive word(s) in WordNet
        /// for the specified part of speech.
        /// </summary>
        /// <param name="parsedText">Text to analyze</param>
        /// <param name="pos">Part of speech to check</param>
        /// <returns>List of the resulting terms</returns>
        public ArrayList CheckMultipleSuccessiveWordsFromString(string parsedText, string pos)
        {
            // Overload restricted to one part of speech: pos is passed to every lookup and stored
            // unchanged as the term's Pos, for example "noun" rather than "NN".
            ArrayList result = new ArrayList();
            ArrayList strings = new ArrayList();
            string allInOneString;

            string strToParse1 = DeleteBracketsFromString(parsedText);
            string strToParse2 = DeleteApostropheFromString(strToParse1);
            string strToParse3 = DeleteSymbolsFromString(strToParse2);

            char[] delimiter = { ' ' };
            strings.AddRange(strToParse3.Split(delimiter));
            // Padding words, as in the overload without pos, kept in the local list only.
            strings.Add("dummy");
            strings.Add("dummy2");

            string stringValue = "";

            for (int i = 0; i < strings.Count; i++)
            {
                string stemOfCurrentString = strings[i].ToString();
                ClassComponents.SingleTerm termToAdd = new ClassComponents.SingleTerm();
                
                // Check multiple successive words
                stringValue = "";
                allInOneString = "false";

                if (strings.Count > i + 2)
                {
                    stringValue = stringValue + strings[i].ToString() + " ";
                    stringValue = stringValue + strings[i + 1].ToString() + " ";
                    stringValue += strings[i + 2].ToString();

                    if (allInOneString.Equals("false"))
                    {
                        // Three-word window looked up for pos alone; a hit consumes the next two
                        // words.
                        string stringValue1 = wnProc.CheckAndGetStems(stringValue, pos);

                        if (!stringValue1.Equals("false"))
                        {
                            // If at least one POS validated, add it to term list
                            if (!stringValue1.Equals("false"))
                            {
                                allInOneString = pos;
                                stringValue = stringValue1;
                                termToAdd.TermValue = stringValue;
                                termToAdd.Pos = pos;
                                i += 2;
                            }
                        }
                        // If no POS validated for three words, add the first two of the three to verify
                        else
                        {
                            stringValue = "";

                            if (strings.Count > i + 1)
                            {
                                // Check multiple successive words
                                stringValue = stringValue + strings[i].ToString() + " ";
                                stringValue += strings[i + 1].ToString();

                                if (allInOneString.Equals("false"))
                                {
                                    // Two-word window for pos; a hit consumes the next word.
                                    string twoWordValue1 = wnProc.CheckAndGetStems(stringValue, pos);

                                    if (!twoWordValue1.Equals("false"))
                                    {
                                        // If at least one POS validated, add it to term list
                                        if (!twoWordValue1.Equals("false"))
                                        {
                                            allInOneString = pos;
                                            stringValue = twoWordValue1;
                                            termToAdd.TermValue = stringValue;
                                            termToAdd.Pos = pos;
                                            i++;
                                        }
                                    }
                                    // If no POS validated for two words, add one of the two to verify
                                    else
                                    {
                                        stringValue = stemOfCurrentString;

                                        if (allInOneString.Equals("false"))
                                        {
                                            // Single word: unlike the overload without pos, the
                                            // stored value is the WordNet result, not the text as
                                            // written.
                                            string stringValue3 = wnProc.CheckAndGetStems(stringValue, pos);

                                            if (!stringValue3.Equals("false"))
                                            {
                                                allInOneString = pos;
                                                termToAdd.TermValue = stringValue3;
                                                termToAdd.Pos = pos;
                                            }
                                        }
                                        if (allInOneString.Equals("false"))
                                        {
                                            // No match sets "NoWN" and leaves Pos unset.
                                            termToAdd.TermValue = "NoWN";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Positions with fewer than two words after them, which are the padding positions,
                // add a term with default values.
                result.Add(termToAdd);
            }

            return result;
        }

        
    }
}

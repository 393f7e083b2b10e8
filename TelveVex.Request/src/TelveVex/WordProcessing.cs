using System;
using System.Collections;
using ClassComponents;
using System.Web;
using System.IO;
using System.Text;

namespace TelveVex
{
	public class WordProcessing
	{
		public SortedList stopWords = new SortedList();
		protected HttpContext context = HttpContext.Current;

		public WordProcessing()
		{
		}


		/// <summary>
		/// Methode zum Prüfen, ob parsedText ein StopWord ist
		/// </summary>
		/// <param name="parsedText">Zu parsender Text</param>
		/// <returns>true, wenn parsedText ein StopWord ist</returns>
		public bool DeleteStopWordsFromStringLight(string parsedText) 
		{
			bool deleted = false;
			
			string stopWordFile = SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";

			// OpenOrCreate with read-only access throws if the file is missing, because creating
			// it would need write access.
			FileStream fsSW = new FileStream(stopWordFile,FileMode.OpenOrCreate,FileAccess.Read);    //open stream 
			StreamReader streamReaderStopWords = new StreamReader(fsSW);//reader on the stream

			int counter = 0;
			string line;

			// Stops at the first matching line, comparing trimmed and lower-cased. An empty input
			// matches a blank line in the list.
			while ((line = streamReaderStopWords.ReadLine()) != null && !deleted)
			{
				if (parsedText.ToLower().Trim() == line.ToLower().Trim())
				{
					deleted=true;
				}
				counter++;
			}
			
			streamReaderStopWords.Close();
			fsSW.Close();

			return deleted;
		}

		
		/// <summary>
		/// Methode zum Prüfen, ob parsedText ein StopWord oder nicht als PoS definiert ist
		/// </summary>
		/// <param name="parsedText">Zu parsender Text</param>
		/// <returns>true, wenn parsedText ein StopWord oder nicht als PoS definiert ist</returns>
		public bool DeleteStopWordsFromStringLightWithPos(string parsedText,string pos)
		{
			bool deleted = false;
			
			string stopWordFile = SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";

			FileStream fsSW = new FileStream(stopWordFile,FileMode.OpenOrCreate,FileAccess.Read);    //open stream 
			StreamReader streamReaderStopWords = new StreamReader(fsSW);//reader on the stream
			WordNetFiltering wNetFiltering = new WordNetFiltering();

			int counter = 0;
			string line;

			while ((line = streamReaderStopWords.ReadLine()) != null && !deleted)
			{
				if (parsedText.ToLower().Trim() == line.ToLower().Trim())
				{
					deleted=true;
				}
				else if(!wNetFiltering.IsDefinedAsPoS(parsedText.ToLower().Trim(),pos))
				{
					deleted=true;
				}
				counter++;
			}
			
			streamReaderStopWords.Close();
			fsSW.Close();

			return deleted;
		}

		public ArrayList DeleteStopWordsFromString(string parsedText, string pos)
		{
			ArrayList seperatedWords = new ArrayList();
			ArrayList formedWords = new ArrayList();
			SortedList stopWordList = new SortedList();

			
			bool isStopWord;
			
			string stopWordFile = SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";

			FileStream fsSW = new FileStream(stopWordFile,FileMode.OpenOrCreate,FileAccess.Read);    //open stream 
			StreamReader streamReaderStopWords = new StreamReader(fsSW);//reader on the stream

			int counter = 0;
			string line;

			while ((line = streamReaderStopWords.ReadLine()) != null)
			{
				// Keys are the line indexes 0..n-1, so the lookup loop below can walk them until
				// it gets a null.
				stopWordList.Add(counter,line.ToLower());
				counter++;
			}
			
			streamReaderStopWords.Close();
			fsSW.Close();

			string step1 = DeleteBracketsFromString(parsedText);
			// Apostrophes are kept here, unlike in NatLangParser. Symbols become spaces, so "a,b"
			// splits into two words.
			string step3 = DeleteSymbolsFromString(step1);

			char[] charSeparators = new char[] {' '};//define array of separator chars.

			seperatedWords.AddRange(step3.Split(charSeparators));  // split the line by space--> put them in string array
			
			
			for (int j = 0; j < seperatedWords.Count; j++)
			{
				isStopWord = false;
				
				counter = 0;
				
				while (stopWordList[counter] != null)
				{
					if (seperatedWords[j].ToString().ToLower().CompareTo(stopWordList[counter].ToString()) == 0)
					{
						isStopWord = true;
					}
					counter++;
				}

				WordNetFiltering wNF = new WordNetFiltering();
				// Empty pieces from repeated spaces are skipped. A "false" result means WordNet
				// rejected the word. Duplicates are dropped while first-seen order is kept.
				if (!isStopWord && seperatedWords[j].ToString() != string.Empty)
				{
					string form = wNF.CheckWordAndStems(seperatedWords[j].ToString().ToLower(),pos);
					if (form != "false")
					{
						if (!formedWords.Contains(form)) formedWords.Add(form);
					}
				}
			}	

			return formedWords;
		}


		public SortedList CreateListWithStopWords()
		{
			SortedList stopWordsList = new SortedList();
			
			string stopWordFile = SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";

			FileStream fsSW = new FileStream(stopWordFile,FileMode.OpenOrCreate,FileAccess.Read);    //open stream 
			StreamReader streamReaderStopWords = new StreamReader(fsSW);//reader on the stream

			int counter = 0;
			string line;
			
			while ((line = streamReaderStopWords.ReadLine()) != null)
			{
				stopWordsList.Add(counter,line.ToLower());
				counter++;
			}
			
			streamReaderStopWords.Close();
			fsSW.Close();

			return stopWordsList;
		}



		/// <summary>
		/// Methode zum Parsen eines Textes in Begriffe ohne StopWords
		/// </summary>
		/// <param name="parsedText">Zu parsender Text</param>
		/// <returns>Begriffe</returns>
		public ArrayList NatLangParser(string parsedText, string pos)
		{
			ArrayList seperatedTerms = new ArrayList();
			ArrayList formedTerms = new ArrayList();
			SortedList stopWordList = new SortedList();

			
			bool isStopWord;

			string stopWordFile = SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";

			FileStream fsSW = new FileStream(stopWordFile,FileMode.OpenOrCreate,FileAccess.Read);    //open stream 
			StreamReader streamReaderStopWords = new StreamReader(fsSW);//reader on the stream

			int counter = 0;
			string line;

			while ((line = streamReaderStopWords.ReadLine()) != null)
			{
				stopWordList.Add(counter,line.ToLower());
				counter++;
			}
			
			streamReaderStopWords.Close();
			fsSW.Close();

			string step1 = DeleteBracketsFromString(parsedText);
			string step2 = DeleteApostropheFromString(step1);
			string step3 = DeleteSymbolsFromString(step2);


			char[] charSeparators = new char[] {' '};//define array of separator chars.

			seperatedTerms.AddRange(step3.Split(charSeparators));
			
			for (int j = 0; j < seperatedTerms.Count; j++)
			{
				isStopWord = false;

				// The last word has no following word, so it is handled on its own unless it was
				// already used as the second half of a pair.
				if (seperatedTerms.Count > j)
				{
					string twotogether = (seperatedTerms.Count > j+1) ? CheckTwoSuccessiveWords((string)seperatedTerms[j],(string)seperatedTerms[j+1],pos) : "false";

					if (twotogether == "false")  //Wenn CheckSuccessiveWords "false" erhalten wird, folgende Behandlung der einzelnen Begriffe
					{

						WordNetFiltering wNF = new WordNetFiltering();
						string form = wNF.CheckWordAndStems(seperatedTerms[j].ToString().ToLower(),pos);

						if (form != "false")
						{
							counter = 0;

							while (stopWordList[counter] != null)
							{
								if (seperatedTerms[j].ToString().ToLower().CompareTo(stopWordList[counter].ToString()) == 0)
								{
									isStopWord = true;
								}
								counter++;
							}

							if (!isStopWord)
							{
								char[] charArr2 = new char[]{'_'};

								// Only a "false" pair reaches this branch, so the underscore check
								// is always true here.
								if (!formedTerms.Contains(form) && twotogether.LastIndexOfAny(charArr2) < 0)
								{
									formedTerms.Add(form);
								}
							}

						}
					}
					else //Wenn CheckSuccessiveWords einen zusammengesetzten Begriff zurückgibt
					{
						char[] charArr2 = new char[]{'_'};

						// A found compound is added even if it is a stop word or a duplicate,
						// unless it contains an underscore. Both words are consumed by this step.
						if (twotogether.LastIndexOfAny(charArr2) < 0) formedTerms.Add(twotogether);
						j++;
			
					}
				}
			}



			return formedTerms;
		}

		

		/// <summary>
		/// Methode zum Löschen von Nummern aus einem String 
		/// </summary>
		/// <param name="toCheck">Zu überprüfender String</param>
		/// <returns>string</returns>
		public string DeleteNumbersFromString(string toCheck)
		{
			char[] charArr= new char[]{'0','1','2','3','4','5','6','7','8','9'};

			string text = toCheck;

			// Repeats until no digit remains, removing the leftmost digit each pass. For example,
			// "a1b2" becomes "ab".
			while (text.LastIndexOfAny(charArr) > -1)
			{
				int index = text.IndexOfAny(charArr);
				if (index > -1) text = text.Remove(index,1);
			}
			return text;
		}

		public string ReplaceUnderlineFromString(string toCheck)
		{
			char[] charArr= new char[]{'_'};

			string text = toCheck;

			while (text.LastIndexOfAny(charArr) > -1)
			{
				int index = text.IndexOfAny(charArr);
				// Replace clears every underscore at once, so the loop ends after one pass.
				if (index > -1) text = text.Replace("_"," ");
			}
			return text;
		}
		/// <summary>
		/// Methode zum Löschen von Klammern aus einem String 
		/// </summary>
		/// <param name="toCheck">Zu überprüfender String</param>
		/// <returns>string</returns>
		public string DeleteBracketsFromString(string toCheck)
		{
			char[] charArr= new char[]{'(',')','{','}','[',']'};

			string text = toCheck;

			while (text.LastIndexOfAny(charArr) > -1)
			{
				int index = text.IndexOfAny(charArr);
				if (index > -1) text = text.Remove(index,1);
			}
			return text;
		}

		/// <summary>
		/// Methode zum Löschen von Apostrophes aus einem String 
		/// </summary>
		/// <param name="toCheck">Zu überprüfender String</param>
		/// <returns>string</returns>
		public string DeleteApostropheFromString(string toCheck)
		{
			char[] charArr= new char[]{'\'','`'};

			string text = toCheck;

			while (text.LastIndexOfAny(charArr) > -1)
			{
				int index = text.IndexOfAny(charArr);
				if (index > -1) text = text.Remove(index,1);
			}
			return text;
		}


		public string DeleteSymbolsFromString(string toCheck)
		{
			char[] charArr= new char[]{'.',',',';','?','!','\\','/','"','=','#'};

			string text = toCheck;

			while (text.LastIndexOfAny(charArr) > -1)
			{
				int index = text.IndexOfAny(charArr);
				if (index > -1)
				{
					text = text.Remove(index,1);
					// The symbol is replaced by a space so words on both sides stay apart. For
					// example, "x.y" becomes "x y".
					text = text.Insert(index, " ");
				}
			}
			return text;
		}
		


		/// <summary>
		/// Methode zum Ersetzen der defekten Anführungszeichen
		/// </summary>
		/// <param name="toCheck">Zu überprüfender String</param>
		/// <returns>Bearbeiteter String</returns>
		public string ReplaceApostropheFromString(string toCheck)
		{
			char[] charArr= new char[]{'\''};

			string text = toCheck;
			

			while (text.LastIndexOfAny(charArr) > -1)
			{
				int index = text.IndexOfAny(charArr);
				// Swaps every straight apostrophe for a backtick. ReplaceApostropheFromStringBack
				// reverses this, but a backtick that was already there also comes back as an
				// apostrophe.
				if (index > -1)text = text.Replace("'","`");
			}
			return text;
		}

		/// <summary>
		/// Methode zum Ersetzen der defekten Anführungszeichen
		/// </summary>
		/// <param name="toCheck">Zu überprüfender String</param>
		/// <returns>Bearbeiteter String</returns>
		public string ReplaceApostropheFromStringBack(string toCheck)
		{
			char[] charArr= new char[]{'`'};

			string text = toCheck;
			

			while (text.LastIndexOfAny(charArr) > -1)
			{
				int index = text.IndexOfAny(charArr);
				if (index > -1)text = text.Replace("`","'");
			}
			return text;
		}


		/// <summary>
		/// Methode zum Überprüfen von 2 aneinandergrenzenden Wörtern und gebe evtl. ein Term zurück falls vorhanden
		/// </summary>
		/// <param name="first">Erster Begriff</param>
		/// <param name="second">Zweiter Begriff</param>
		/// <returns>string</returns>
		private string CheckTwoSuccessiveWords(string first, string second, string pos)
		{
			string returnvalue = "false";
			// An empty second word, from a trailing or doubled space, returns "false" without a
			// WordNet lookup.
			if (second != string.Empty)
			{
				StringBuilder term = new StringBuilder(first);
				term.Append(" ");
				term.Append(second);

				WordNetFiltering wNFFilter = new WordNetFiltering();
				
				returnvalue = wNFFilter.CheckWordAndStems(term.ToString(),pos);
			}
			return returnvalue;
		}


		/// <summary>
		/// Methode zum Aufteilen eine Strings auch Char und speichern der Begriffe in eine SortedList
		/// </summary>
		/// <param name="toSeperate">Zu bearbeitender String</param>
		/// <param name="delim">Zu benutzender char</param>
		/// <returns>SortedList</returns>
		public SortedList SeperateStringByChar(string toSeperate, char[] delim)
		{
			char[] charSep = delim;
			ArrayList arrSep = new ArrayList();
			arrSep.AddRange(toSeperate.Split(charSep));

			string temp;

			SortedList seperatedTerms = new SortedList();

			for (int i = 0; i < arrSep.Count; i++)
			{
				temp = arrSep[i].ToString().Trim();
				// Keys are the original piece indexes. After empty pieces are removed, the keys
				// can have gaps, so callers must use index access rather than the key.
				seperatedTerms.Add(i, temp);
			}
			for (int i = seperatedTerms.Count - 1; i >= 0; i--)
			{
				if (seperatedTerms.GetByIndex(i).ToString().Equals(string.Empty))seperatedTerms.RemoveAt(i);
			}
			return seperatedTerms;
		}

	}
}

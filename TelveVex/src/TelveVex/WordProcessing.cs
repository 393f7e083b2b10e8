using System;
using System.Collections;
using System.IO;
using Microsoft.Win32;
using System.Web;
using System.Text;
using WordNet;
using ClassComponents;

namespace TelveVex 
{
	/// <summary>
	/// Summary description for WordProcessing.
	/// </summary>
	public class WordProcessing 
	{
		/// <summary>
		/// The context is captured when the object is built, so an instance belongs to a single
		/// request.
		/// </summary>
		protected HttpContext context = System.Web.HttpContext.Current;
		public System.Collections.SortedList stopWords = new System.Collections.SortedList();


		public WordProcessing()
		{
		}

		/// <summary>
		/// This function checks if a string exist in the stop word list.
		/// </summary>		
		public bool DeleteStopWordsFromStringLight(string parsedText)
		{
			bool isStopWord = false;
			
			// OpenOrCreate with read access means a missing stop-word file is opened as an empty
			// file, not reported as an error.
			FileStream isr = new FileStream(SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt", FileMode.OpenOrCreate, FileAccess.Read);
			StreamReader sw = new StreamReader(isr);


			int i = 0;

			string line;
			while (((line = sw.ReadLine()) != null)&&(isStopWord == false))
			{
				if (parsedText.ToString().ToLower().Trim() == line.ToLower().Trim())
					isStopWord = true;

				i++;	// take the next string
			}

			sw.Close();
			isr.Close();

			return isStopWord;	
		}



		/// <summary>
		/// This function checks if a string. It uses also the pos value to check.
		/// </summary>		
		public bool DeleteStopWordsFromStringLightWithPos(string parsedText, string pos)
		{
			bool isStopWord = false;
			
			FileStream isr = new FileStream(SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt", FileMode.OpenOrCreate, FileAccess.Read);
			StreamReader sw = new StreamReader(isr);

			WordNetFiltering WordNetObj = new WordNetFiltering();
			int i=0;

			string line;
			while (((line = sw.ReadLine()) != null)&&(isStopWord == false))
			{

				if (parsedText.ToString().ToLower().Trim() == line.ToLower().Trim())
					isStopWord = true;
				else if(WordNetObj.IsDefinedAsPoS(parsedText.ToString().ToLower().Trim(), pos) == false)
					isStopWord = true;

				i++;	// take the next string
			}


			sw.Close();
			isr.Close();

			return isStopWord;	
		}


		/// <summary>
		/// This function compares the stop word list words with the input word. If the word is not
		/// in the list, we get the root form of it. 
		/// </summary>		
		public System.Collections.ArrayList DeleteStopWordsFromString(string parsedText, string pos)
		{
			System.Collections.ArrayList words = new System.Collections.ArrayList();
			System.Collections.ArrayList temp = new System.Collections.ArrayList();
			System.Collections.SortedList exactWords = new System.Collections.SortedList();

			bool exist;
			int j;


			FileStream isr = new FileStream(SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt", FileMode.OpenOrCreate, FileAccess.Read);
			StreamReader sw = new StreamReader(isr);

			// Create a sorted list with the stop words.
			int r = 0;
			string line;
			while ((line = sw.ReadLine()) != null)
			{
				// Keys are 0..r-1 in read order. The lookup loops below depend on that: they stop
				// at the first missing key.
				exactWords.Add(r, line.ToLower());
				r++;
			}

			sw.Close();
			isr.Close();
			
			string text = DeleteBracketsFromString(parsedText.ToString());
			string text2 = DeleteSymbolsFromString(text);

			
			char[] delim = new char[1];
			delim[0] = ' ';
			// Splitting on single spaces yields empty entries for repeated spaces; those are
			// skipped below.
			words.AddRange(text2.Split(delim));


			for(int i = 0; i < words.Count; i ++)
			{
				exist = false;
				j = 0;

				// Search if there is a stop word in the given string.
				while (exactWords[j] != null)
				{
				
					if(words[i].ToString().ToLower().CompareTo(exactWords[j].ToString()) == 0)
					{
						exist = true;
					}
					j++;
				}

				WordNetFiltering WordNetObj = new WordNetFiltering();

				//if no stop word found in the given text, find the stems of the word
				if((exist == false)&&(words[i].ToString() != string.Empty))
				{							
					string root = WordNetObj.CheckWordAndStems(words[i].ToString().ToLower(), pos);
					
					//if no root found - ignore it
					if(root != "false")
					{
						if(temp.Contains(root) == false)
							temp.Add(root);
					}
				}
			}	
			return temp;
		}


		/// <summary>
		/// This function creates the stop-words list.
		/// </summary>
		public System.Collections.SortedList CreateListWithStopWords()
		{
			System.Collections.SortedList exactWords = new System.Collections.SortedList();

			FileStream isr = new FileStream(SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt", FileMode.OpenOrCreate, FileAccess.Read);
			StreamReader sw = new StreamReader(isr);

						
			int j = 0;
			string line;
			while ((line = sw.ReadLine()) != null)
			{
				exactWords.Add(j, line.ToLower());
				j++;
			}

			sw.Close();
			isr.Close();


			return exactWords;
		}


		/// <summary>
		/// This function compares the stop word file words with the input words. If there is no stop word
		/// in the list, we use WordNet to get the root form of it.
		/// Moreover it checks if two successive words form a compound dictionary word
		/// and adds it to the result.
		/// </summary>
		public System.Collections.ArrayList NatLangParser(string parsedText, string pos)
		{
			System.Collections.ArrayList words = new System.Collections.ArrayList();
			System.Collections.ArrayList temp = new System.Collections.ArrayList();
			System.Collections.SortedList exactWords = new System.Collections.SortedList();
			bool existStop;
			int j;


			FileStream fs = new FileStream(SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt", FileMode.OpenOrCreate, FileAccess.Read);
			StreamReader sw = new StreamReader(fs);

			// Create a sorted list with the stop words.
			int r = 0;
			string line;
			while ((line = sw.ReadLine()) != null)
			{
				exactWords.Add(r, line.ToLower());
				r++;
			}

			sw.Close();
			fs.Close();
			
			string filteredText1 = DeleteBracketsFromString(parsedText.ToString());
			string filteredText2 = DeleteApostropheFromString(filteredText1);
			string filteredText3 = DeleteSymbolsFromString(filteredText2);


			char[] delim = new char[1];
			delim[0] = ' ';
			words.AddRange(filteredText3.Split(delim));

			for(int i = 0; i < words.Count; i ++)
			{
				existStop = false;

				// The last word has no following word, so it is checked alone unless it was
				// already used as the second half of a pair.
				if(words.Count > i)
				{
					string checkDouble = (words.Count > i+1) ? this.CheckTwoSuccessiveWords(words[i].ToString(), words[i+1].ToString(), pos) : "false";

					if(checkDouble == "false")
					{
						WordNetFiltering WordNetObj = new WordNetFiltering();
						string res = WordNetObj.CheckWordAndStems(words[i].ToString().ToLower(), pos);

						if(res != "false")
						{
							j = 0;
							// Search if there is a stop word in the given string.
							while (exactWords[j] != null)
							{				
								if(words[i].ToString().ToLower().CompareTo(exactWords[j].ToString()) == 0)
								{
									existStop = true;
								}

								j++;
							}

							if(existStop == false)
							{
								char[] eliminatedChars2 = new char[1];
								eliminatedChars2[0] = '_';
								// The underscore test is made on checkDouble, which here is always
								// "false".
								if((temp.Contains(res) == false)&&(checkDouble.LastIndexOfAny(eliminatedChars2) < 0))
								{
									temp.Add(res);
								}
							}
						}
					}
					else
					{
						char[] eliminatedChars2 = new char[1];
						eliminatedChars2[0] = '_';
						// A compound containing '_' is dropped, but both of its words are still
						// skipped.
						if(checkDouble.LastIndexOfAny(eliminatedChars2) < 0)
							temp.Add(checkDouble);
						
						// Skips the second word of a matched pair.
						i = i + 1;
					}
				}

			}

			return temp;
		}

		/// <summary>
		/// This function deletes the numbers from a string.
		/// </summary>
		public string DeleteNumbersFromString(string toCheck)
		{
			char[] eliminatedChars = new char[10];
			eliminatedChars[0] = '0';
			eliminatedChars[1] = '1';	
			eliminatedChars[2] = '2';
			eliminatedChars[3] = '3';
			eliminatedChars[4] = '4';	
			eliminatedChars[5] = '5';
			eliminatedChars[6] = '6';
			eliminatedChars[7] = '7';	
			eliminatedChars[8] = '8';
			eliminatedChars[9] = '9';			
			string temp = toCheck;

			// Removes one match per pass; for example, "a1b2" becomes "ab" after two passes.
			while (temp.LastIndexOfAny(eliminatedChars) > -1) 
			{
				int position = temp.IndexOfAny(eliminatedChars);

				if(position > -1)
					temp = temp.Remove(position, 1);
			}

			return temp;

		}

		/// <summary>
		/// This function replaces the underline character with SPACE
		/// </summary>
		public string ReplaceUnderlineFromString(string toCheck)
		{
			char[] eliminatedChars = new char[1];
			eliminatedChars[0] = '_';
			
			string temp = toCheck;

			while (temp.LastIndexOfAny(eliminatedChars) > -1) 
			{
				int position = temp.IndexOfAny(eliminatedChars);

				if(position > -1)
					temp = temp.Replace("_", " ");
			}

			return temp;

		}

		/// <summary>
		/// This function removes brackets () {} [] and returns a cleaner string without those symbols
		/// </summary>
		public string DeleteBracketsFromString(string toCheck)
		{
			char[] eliminatedChars = new char[6];
			eliminatedChars[0] = '(';
			eliminatedChars[1] = ')';	
			eliminatedChars[2] = '{';
			eliminatedChars[3] = '}';
			eliminatedChars[4] = '[';	
			eliminatedChars[5] = ']';		

			string temp = toCheck;

			while (temp.LastIndexOfAny(eliminatedChars) > -1) 
			{
				int position = temp.IndexOfAny(eliminatedChars);

				if(position > -1)
					temp = temp.Remove(position, 1);
			}

			return temp;

		}

		/// <summary>
		/// This function removes ' and ` character and returns a cleaner string without those symbols
		/// </summary>
		public string DeleteApostropheFromString(string toCheck)
		{
			char[] eliminatedChars = new char[2];
			eliminatedChars[0] = '\'';
			eliminatedChars[1] = '`';			
			string temp = toCheck;

			while (temp.LastIndexOfAny(eliminatedChars) > -1) 
			{
				int position = temp.IndexOfAny(eliminatedChars);

				if(position > -1)
					temp = temp.Remove(position, 1);
			}

			return temp;

		}
		 
		/// <summary>
		/// This function removes symbols and returns a cleaner string without those symbols
		/// </summary>
		public string DeleteSymbolsFromString(string toCheck)
		{
			char[] eliminatedChars = new char[10];
			eliminatedChars[0] = '.';
			eliminatedChars[1] = ',';	
			eliminatedChars[2] = ';';
			eliminatedChars[3] = '?';
			eliminatedChars[4] = '!';	
			eliminatedChars[5] = '\\';
			eliminatedChars[6] = '/';
			eliminatedChars[7] = '\"';
			eliminatedChars[8] = '=';
			eliminatedChars[9] = '#';
			
			string temp = toCheck;

			while (temp.LastIndexOfAny(eliminatedChars) > -1) 
			{
				int position = temp.IndexOfAny(eliminatedChars);

				if(position > -1)
				{
					temp = temp.Remove(position, 1);
					// Each symbol is replaced by a space so the words on either side stay apart.
					// For example, "a,b" becomes "a b".
					temp = temp.Insert(position," ");
				}
			}

			return temp;

		}
		/// <summary>
		/// This function replaces apostophe with another charcater -> ' -> `
		/// </summary>
		public string ReplaceApostropheFromString(string toCheck)
		{
			char[] eliminatedChars = new char[1];
			eliminatedChars[0] = '\'';
						
			string temp = toCheck;

			while (temp.LastIndexOfAny(eliminatedChars) > -1) 
			{
				int position = temp.IndexOfAny(eliminatedChars);

				if(position > -1)
					temp = temp.Replace("'", "`");
			}

			return temp;

		}
		/// <summary>
		/// This function replaces ` with '
		/// </summary>
		public string ReplaceApostropheFromStringBack(string toCheck)
		{
			char[] eliminatedChars = new char[1];
			eliminatedChars[0] = '`';
						
			string temp = toCheck;

			while (temp.LastIndexOfAny(eliminatedChars) > -1) 
			{
				int position = temp.IndexOfAny(eliminatedChars);

				if(position > -1)
					temp = temp.Replace("`", "'");
			}

			return temp;

		}

		/// <summary>
		/// This function checks if two words are a legal WordNet dictionary word.
		/// </summary>
		public string CheckTwoSuccessiveWords(string first, string second, string pos)
		{
			string result = "false";

			// An empty second word never forms a compound, so "false" is returned without a
			// lookup.
			if(second != string.Empty)
			{
				StringBuilder newWord = new StringBuilder(first);
				newWord.Append(" ");
				newWord.Append(second);
				WordNetFiltering WordNetObj = new WordNetFiltering();
				result = WordNetObj.CheckWordAndStems(newWord.ToString(), pos);
			}

			return result;
		}


		/// <summary>
		/// This function splits the given string in terms of the given character.
		/// As we delete more than one characters we use it only for ' ' character.
		/// </summary>
		public SortedList SeperateStringByChar(String toSeperate, char[] delim)
		{
			char[] delim2 = delim;
			System.Collections.ArrayList temp1 = new System.Collections.ArrayList();

			//seperate the text with characters
			temp1.AddRange(toSeperate.Split(delim2));
			string str;

			System.Collections.SortedList exactWords = new System.Collections.SortedList();

			for(int j = 0; j < temp1.Count; j++)
			{
				str = temp1[j].ToString().Trim();
				exactWords.Add(j, str);
			}

			// Goes backwards so RemoveAt does not shift entries not yet checked. Remaining keys
			// keep their original positions, so gaps can appear.
			for(int k = exactWords.Count - 1; k >= 0; k--)
			{
				if(exactWords.GetByIndex(k).ToString().Equals(string.Empty))
					exactWords.RemoveAt(k);
			}

			return exactWords;
		}
	}
}

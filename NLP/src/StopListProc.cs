using System.IO;
using System;
using ClassComponents;
using System.Collections;
using System.Web;

namespace NLP
{
	/// <summary>
	/// Zusammenfassende Beschreibung für StopListProc.cs.
	/// </summary>
	public class StopListProc
	{
	    	public WordNet.WNProc wnProc = new WordNet.WNProc();
		public StringProc strProc = new StringProc();
		public ArrayList stopWords = new ArrayList();
	    	public HttpContext context = HttpContext.Current;
		
		public StopListProc()
		{
					}
		/// <summary>
		/// Creates list with stopwords, for e.g. "it", "the", "are"
		/// Stopwords are read from StopWordList.txt
		/// </summary>
		public ArrayList CreateListWithStopWords()
		{
		    string path= SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";
		    FileStream fileStopWord = new FileStream(path, 
                        FileMode.OpenOrCreate, FileAccess.Read);
		    StreamReader streamReader = new StreamReader(fileStopWord);
		    string line;
		    while ((line = streamReader.ReadLine())!=null)
		    {
				stopWords.Add(line.ToLower());
		    }

		    streamReader.Close();
		    fileStopWord.Close();
		
		return stopWords;
		
		}
				
		/// <summary>
		/// Entfernt die Stopworte, die in stopWords enthalten sind, aus parsedTextList.
		/// </summary>
		/// <param name="parsedTextList">Liste mit den Termen.</param>
		/// <param name="stopWords">ArrayList mit Stopworten</param>
		/// <param name="termType">Integer zur Unterscheidung zwischenneutraler und vorbelasteten Terme</param>
		public ArrayList DeleteStopWords(ArrayList parsedTextList, ArrayList stopWords, string termType)
		{
			ArrayList temp = new ArrayList();

			int check = -1; // -1 = term is no stop word || > -1 = term is stop word

			string str="";
			for(int i = 0; i < parsedTextList.Count; i++)
			{
				SingleTerm st = (SingleTerm)parsedTextList[i];
				str = st.TermValue;
				check = -1;
				if(str != string.Empty && str != "NoWN")
				{
					check = stopWords.BinarySearch(str.ToLower());
					if(check < 0)
					{
						temp.Add(st);
					}
				}
			}	
			return temp;
		}
		
	
		/// <summary>
		/// Eleminiert Stoppwörter 
		/// </summary>
		/// <param name="parsedTextList">Liste mit Strings, die in Termbasis und Glossar enthalten sind</param>
		/// <param name="termType">Integer zur Unterscheidung zwischenneutraler und vorbelasteten Terme</param>
		public ArrayList EliminateStopWords(ArrayList parsedTextList, string termType)
		{
			ArrayList newList = new ArrayList();
			ArrayList stopWords = new ArrayList();
			

			stopWords = CreateListWithStopWords();

			newList = DeleteStopWords(parsedTextList, stopWords, termType);
			
			return newList;
		}

		/// <summary>
		/// Testet, ob der ausgewählte term, extrahiert aus dem Lucene-Index, ein Stopwort ist
		/// </summary>
		/// <param name="parsedTerm">string, given Lucene-Term</param>
		/// <returns></returns>
		public bool DeleteStopWordsFromStringLight(string parsedTerm)
		{
			bool isStopWord = false;
			//path zur Stopwortliste
			string path= SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";
			FileStream fileStopWord = new FileStream(path, 
				FileMode.OpenOrCreate, FileAccess.Read);
			StreamReader streamReader = new StreamReader(fileStopWord);
			int count = 0;
			string line;
			while ((line = streamReader.ReadLine())!=null && !isStopWord)
			{
				if (parsedTerm.ToLower().Trim()==line.ToLower().Trim())
				{
					isStopWord = true;
				}
				count++;
			}
			streamReader.Close();
			fileStopWord.Close();
			return isStopWord;
		}

		/// <summary>
		/// Testet, ob der ausgewählte Term, extrahiert aus dem Lucene-Index, ein Stopwort ist
		/// </summary>
		/// <param name="parsedText">string, given Lucene-Term</param>
		/// <param name="pos">Wordnet-PoS-Type</param>
		/// <returns></returns>
		public bool DeleteStopWordsFromStringLightWithPos(string parsedText, string pos)
		{
			bool isStopWord = false;
			string path= SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";
			FileStream fileStopWord = new FileStream(path, 
				FileMode.OpenOrCreate, FileAccess.Read);
			StreamReader streamReader = new StreamReader(fileStopWord);
			int count = 0;
			string line;
			while ((line = streamReader.ReadLine())!=null && !isStopWord)
			{
				if (parsedText.ToLower().Trim()==line.ToLower().Trim())
				{
					isStopWord = true;
				}
				else
				{
					// A term that WordNet does not define for pos also counts as a stop word. This
					// check runs on each line that does not match.
					if (!wnProc.IsDefinedAsPoS(parsedText.ToLower().Trim(),pos))
					{
						isStopWord = true;
					}
				}
				count++;
			}
			streamReader.Close();
			fileStopWord.Close();
			return isStopWord;
		}
	
		/// <summary>
		/// Eleminiert Stoppwörter aus einem Text
		/// </summary>
		///<param name="parsedText">string mit dem nicht gestemmten Text</param>
		///<param name="pos">Part-of-Speechtag (Type)</param>
		public ArrayList DeleteStopWordsFromString(string parsedText, string pos)
		{
			ArrayList words = new ArrayList();
			ArrayList temp = new ArrayList();
			System.Collections.SortedList stopList = new System.Collections.SortedList();

			bool isStopWord = false;

			//Einlesen der Datei StopWordList
			string path= SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";
			FileStream fileStopWord = new FileStream(path, 
				FileMode.OpenOrCreate, FileAccess.Read);
			StreamReader streamReader = new StreamReader(fileStopWord);
			int count = 0;
			string line;
			while ((line = streamReader.ReadLine())!=null)
			{
				stopList.Add(count, line.ToLower());
				count++;
			}
			streamReader.Close();
			fileStopWord.Close();
			string parsedText2 = strProc.DeleteBracketsFromString(parsedText);
			string parsedText3 = strProc.DeleteSymbolsFromString(parsedText2);
			//Zerlegen des Strings in Terme
			char[] terminator;
			terminator = new char[]{' '};
			// Consecutive spaces yield empty strings, and the check below skips them.
			words.AddRange(parsedText3.Split(terminator));
			//Stoppwörter löschen
			for (int i = 0; i < words.Count; i++)
			{
				isStopWord = false;
				count = 0;
				// SortedList returns null for a missing key, so the loop ends one past the last
				// index added.
				while (stopList[count] !=null)
				{
						if (words[i].ToString().ToLower().CompareTo
							(stopList[count].ToString()) == 0)
						{
							isStopWord = true;
						}
					count++;
				}
				if ((isStopWord == false) 
					&& (words[i].ToString()!= string.Empty))
					{
						string word = wnProc.CheckAndGetStems
								(words[i].ToString().ToLower(), pos);
						// "false" means CheckAndGetStems gave no stem for this pos, so the word is
						// dropped.
						if(word != "false")
						{
							// Words that share a stem appear only once.
							if (!temp.Contains(word))
								temp.Add(word);			
						}
					}
			}
			return temp;
		}
	}
}

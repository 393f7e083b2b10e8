using System;
using Wnlib;
using System.Collections;
using System.Web;
using System.Xml.Xsl;

//class to handle all the filtering of output from wordnet as well as provide
//some convenience methods for wordnet searches
namespace TelveVex
{
	/// <summary>
	/// Results stay in the public fields between calls and are not cleared, so adding to a sorted
	/// list with the same key as before throws.
	/// </summary>
	public class WordNetFiltering
	{
		//filtering of the result from wordnet interaction are stored in the sorted lists
		public SortedList hypernymsList = new SortedList();
		public SortedList overviewList = new SortedList();

		//the raw output of the last wordnet search
		public string searchResult = "";
		public ArrayList list = new ArrayList();

		public WordNetFiltering()
		{ }

		//method to search for an entry, result is written into 'searchResult'
		public void AddSearchFor(string s, PartOfSpeech pos, string searchType)
		{
			// had to insert parameter searchType for specific type search to overcome fetch limitation of the method
			//"OVERVIEW"'  'HYPERPTR' 'HYPOPTR' 'UWNDMNPTR'
			Search search = new Search(s, true, pos, new SearchType(true, searchType), 0);
			// Holds only the latest search, which the Filter methods parse.
			this.searchResult = search.buf;
		}

		
		//filter methods for the result from AddSearchFor for certain types

		//in hypernym search
		public void FilterWordsForHypernym()
		{
			string outputText = searchResult;
			ArrayList words = new ArrayList();
			
			//output format is mostly = > '   [Level Count]  --  fulley qualyfied name of the hypernym terms'
			char[] charSeparators = new char[] {'=', '>'};
			// Splits on '=' and '>' alike, so the text between "=>" markers turns into an entry
			// next to an empty string, which the loop below removes.
			words.AddRange(outputText.Split(charSeparators));

			//eliminate indeces containing empty strings
			for(int i=0; i < words.Count; i++)
			{
				if (words[i].ToString().Equals(string.Empty))
				{
					words.RemoveAt(i);
					i--;
				}
			}
				
			//omit the first one with Starting tag
			int w =1;
			// Both characters are '-', so this splits on each single dash, not on the "--" pair.
			// Any dash inside a name also splits it.
			charSeparators = new char[] {'-', '-'};
			WordProcessing wps = new WordProcessing();
			string temp = "";
			string temp2 = "";
			while (w < words.Count && words[w] != null)
			{
				ArrayList result = new ArrayList();
				temp = words[w].ToString();
				result.AddRange(temp.Split(charSeparators));
				temp2 = result[0].ToString();
				string trimmed = wps.DeleteNumbersFromString(temp2);
				// Keys start at 0. Substring(1) drops the first character, which assumes a leading
				// space after the marker and throws on an empty entry.
				this.hypernymsList.Add(w-1, trimmed.Substring(1));
				w++;
			}
		}

		
		//in overview search
		public void FilterWordsForOverview()
		{
			string outputText = searchResult;
			ArrayList words = new ArrayList();

			//output format is mostly: '  <Overview of noun\n[THE WORD YOU Searched for]>
			//first step is to separate the text by the dashes
			char[] charSeparators = new char[] {'-', '-'};
			words.AddRange(outputText.Split(charSeparators));

			//eliminate indices containing empty strings
			for(int i=0; i < words.Count; i++)
			{
				if (words[i].ToString().Equals(string.Empty))
				{
					words.RemoveAt(i);
					i--;
				}
			}

			WordProcessing wps = new WordProcessing();
			int i2 = 0;
			char[] charSeparators2 = new char[] {'.'};
			while (i2 < words.Count && words[i2] != null)
			{
				ArrayList result = new ArrayList();
				string temp = words[i2].ToString();
				result.AddRange(temp.Split(charSeparators2));
				string temp2 = result[1].ToString();
				// Trim returns a new string, which is dropped here, so surrounding spaces stay and
				// are cut off by the Substring below.
				temp2.Trim();

				string trimmed = wps.DeleteNumbersFromString(temp2);
				string toAdd = trimmed;
				//remove the first and the last character of the definition
				this.overviewList.Add(i2, toAdd.Substring(1, toAdd.Length-2));
				i2++;
			}		
		}

		//filter methods for the result from AddSearchFor for certain type overview search
		public void OverviewFor(string t, string p)
		{
			PartOfSpeech pos = PartOfSpeech.of(p);
			SearchSet ss = WNDB.is_defined(t, pos);
			MorphStr ms = new MorphStr(t, pos);
			
			// Only call for special treating of overview since it is reserved in a NESTED schema (so upper construction ok!)
			AddSearchFor(t, pos,"OVERVIEW");

			//filter the result into the sorted list
			FilterWordsForOverview();

			string s;
			while ((s = ms.next()) != null) if (s != t) {
				ss += WNDB.is_defined(s, pos);
			} 

			//get the wn noun or noun and verb definition 
			string wordList = list[0].ToString();

			char[] charSeparators = new char[] {'=', '>'};

			charSeparators = new char[] {'\n'};
			StrTok st = new StrTok(wordList, charSeparators);
		}

		public bool IsDefinedAsPoS(string toCheck, string pos2)
		{
			//first hack try to convert a string into a wnlib.Part of speech we 
			//need ternary comparison
			PartOfSpeech pOs = PartOfSpeech.of(pos2);

				SearchSet ss = WNDB.is_defined(toCheck, pOs);
				// An exact match answers at once; otherwise morphological variants are tried, so
				// "boxes" counts as defined when "box" is.
				if (!ss.NonEmpty)
				{
					//look for all stemmed variations of the toCheckst word
					bool toReturn = this.CheckStems(toCheck, pOs);
					return toReturn;
				}
				else 
				{
					return  ss.NonEmpty;
				}
		}

		//check all stems for a certain word first step for the check methods called above
		private bool CheckStems(string toCheck, PartOfSpeech pos)
		{
			SearchSet ss = WNDB.is_defined(toCheck, pos);
			MorphStr ms = new MorphStr(toCheck, pos);
			string s;
			while ((s = ms.next()) != null) if (s != toCheck) {
				ss += WNDB.is_defined(s, pos);
			} 
			return ss.NonEmpty;
		}

		//works only for single words this method checks first whether 
		//the word is defined in wordnet, if not tries another possibility
		//the word may contain multiple words in which case the whole word
		//may not be defined but its stems first if still unsolved the any
		//single word contained within the word is processed as stem/definition
		//checking
		public string CheckWordAndStems (string toCheck, string pos2)
		{
			PartOfSpeech pOs = PartOfSpeech.of(pos2);
			SearchSet ss = WNDB.is_defined(toCheck, pOs);
			string returnToString = "false";
			if (!ss.NonEmpty)
			{
				char[] charSeparators = new char[] {' '};

				if(toCheck.LastIndexOfAny(charSeparators) > -1)
				{
					//HACK this assumes that all 2 word names have a sumax of N + N - in this
					//case take the last word for checking
					string temp = "";

					ArrayList words = new ArrayList();
					words.AddRange(toCheck.Split(charSeparators));
					// Reversing puts the last word at index 0 so its stem can replace it, and the
					// second Reverse restores the order: "service requests" becomes "service
					// request".
					words.Reverse();
					
					string last = words[0].ToString().Trim();
					string tempOut;
					tempOut = CheckStemsForMultipleWord(last, pOs);
					words.RemoveAt(0);
					words.Insert(0, tempOut);
					words.Reverse();

					for (int i = 0; i < words.Count; i++)
					{
						temp += words[i].ToString();
						temp += " ";
					}
					temp = temp.Trim();
				
					SearchSet ss2 = WNDB.is_defined(temp, pOs);
					if (ss2.NonEmpty)
						returnToString = temp;
				}


				MorphStr ms = new MorphStr(toCheck, pOs);
				string s;

				// This loop runs after the multi-word try and overrides any result of it with the
				// last variant, so the result of that try only survives when no variant exists.
				while ((s = ms.next()) != null) if (s != toCheck) {
					returnToString = s;
				} 
				
			}
			else 
				returnToString = toCheck;

			return returnToString;
		}

		/// <summary>
		/// The method is normally called iteratively a fixed number of times, the exact number depends
		/// of the number of entries of the input.
		/// </summary>
		/// <param name="toCheck">The input of the method muss not be a nominal single word, it can assume any composition</param>
		/// <param name="pos">Takes the current selected WordNet viable PoS actually nouns, verbs, adjectives, adverbs</param>
		/// <returns></returns>
		private string CheckStemsForMultipleWord(string toCheck, PartOfSpeech pos)
		{
			SearchSet ss = WNDB.is_defined(toCheck, pos);
			string returnToString = "false";
			MorphStr ms = new MorphStr(toCheck, pos);
			string s;
			// Only the last variant from MorphStr is kept, and "false" comes back when none
			// differs from the input. The lookup in ss is not used in the result.
			while ((s = ms.next()) != null) if (s != toCheck) {
				returnToString = s;
			}
			return returnToString;
		}
	}
}

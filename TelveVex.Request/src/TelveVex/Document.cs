/*
 * Turns one text into counts of word stems. The constructor keeps the key and raw text and fills
 * words through the one-argument AddWords. All three AddWords overloads add to the same words
 * table, so calling more than one keeps adding to the same counts. Counts are stored as boxed
 * doubles and read back with a cast to double, so any other code that writes into words must store
 * doubles too.
 */
using System;
using System.Collections;
using System.IO;
using System.Web;
using ClassComponents;

namespace TelveVex
{
	/// <summary>
	/// Holds a document's text and the counts of its word stems.
	/// </summary>
	public class Document
	{
		public string content;
		public string dockey;

		/// <summary>
		/// This is the number of distinct keys, not the total of the counts. A stem seen three
		/// times adds 3 to its count but only 1 here.
		/// </summary>
		public int DocWordCount
		{
			get
			{
				return words.Count;
			}
		}

		/// <summary>
		/// Captured once, when the object is built, from HttpContext.Current, which is null outside
		/// a web request.
		/// </summary>
		protected HttpContext context = HttpContext.Current;
		public Hashtable words = new Hashtable();
		public Hashtable relatives = new Hashtable();
		public Hashtable metadata = new Hashtable();

		/// <summary>
		/// The counts come from the one-argument overload, so the built-in common_words list
		/// decides which words are dropped.
		/// </summary>
		public Document(string dockey, string documentstring)
		{
			this.dockey = dockey;
			SortedList stopWords = RetrieveStopWords();
			AddWords(documentstring);
			content = documentstring;
		}

		/// <summary>
		/// The path is the XmlFilePath setting with the file name appended directly, so the setting
		/// must end with a path separator. Keys are the line positions 0, 1, 2 and so on, and
		/// values are the lowercased lines, so a repeated line is kept under two keys.
		/// </summary>
		private SortedList RetrieveStopWords()
		{
			SortedList stopWords = new SortedList();
			string stopWordFilePath = SettingsTool.GetSetting("XmlFilePath") + "StopWordList.txt";
			FileStream fs = new FileStream(stopWordFilePath, FileMode.OpenOrCreate, FileAccess.Read);
			StreamReader reader = new StreamReader((Stream)fs);
			int index = 0;
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				stopWords.Add(index, line.ToLower());
				index++;
			}
			reader.Close();
			fs.Close();
			return stopWords;
		}

		/// <summary>
		/// The lowercased text and pos go to NatLangParser. Each parsed word is then counted under
		/// its own text exactly as the parser returned it.
		/// </summary>
		public void AddWords(string documentstring, string pos)
		{
			WordProcessing wordProcessing = new WordProcessing();
			ArrayList parsedWords = wordProcessing.NatLangParser(documentstring.ToLower(), pos);
			for (int i = 0; i < parsedWords.Count; i++)
			{
				Stemmer stemmer = new Stemmer();
				string lowerWord = parsedWords[i].ToString().ToLower();
				for (int m = 0; m < lowerWord.Length; m++)
				{
					stemmer.add(lowerWord[m]);
				}
				stemmer.stem();
				string stemmed = stemmer.ToString();
				double count = 0;
				object existing = words[parsedWords[i].ToString()];
				if (existing == null)
				{
					count = 1;
				}
				else
				{
					count = (double)existing;
					count++;
				}
				words[parsedWords[i].ToString()] = count;
			}
		}

		/// <summary>
		/// Example: "The cat, hat!" splits into "The", "cat", "", "hat" and "". "The" is a common
		/// word and the empty strings are too short, so only the stems of "cat" and "hat" get a
		/// count of 1 each.
		/// </summary>
		public void AddWords(string documentstring)
		{
			Stemmer stemmer = new Stemmer();
			foreach (string word in documentstring.Split(separator))
			{
				// Two separators in a row, such as ", ", produce empty strings. This length check
				// drops them together with one- and two-letter words.
				if (word == null || word.Length < 3)
					continue;

				string lowerWord = word.ToLower();
				bool keepWord = true;
				foreach (string commonWord in common_words)
				{
					if (lowerWord.Equals(commonWord))
					{
						keepWord = false;
						break;
					}
				}
				if (!keepWord)
					continue;

				// A single character that is not a letter, such as the digit in "mp3", drops the
				// whole word rather than being stripped.
				foreach (char c in lowerWord)
				{
					if (!char.IsLetter(c))
						keepWord = false;
				}
				if (!keepWord)
					continue;

				for (int p = 0; p < lowerWord.Length; p++)
				{
					stemmer.add(lowerWord[p]);
				}
				stemmer.stem();
				string stemmed = stemmer.ToString();
				double count = 0;
				object existing = words[stemmed];
				if (existing == null)
				{
					count = 1;
				}
				else
				{
					count = (double)existing;
					count++;
				}
				words[stemmed] = count;
			}
		}

		/// <summary>
		/// Works like the one-argument overload, except each word is checked against every value of
		/// the given list instead of common_words.
		/// </summary>
		public void AddWords(string documentstring, SortedList stopWords)
		{
			Stemmer stemmer = new Stemmer();
			foreach (string word in documentstring.Split(separator))
			{
				if (word == null || word.Length < 3)
					continue;

				string lowerWord = word.ToLower();
				bool keepWord = true;
				foreach (object stopWord in stopWords.GetValueList())
				{
					if (lowerWord.Equals(stopWord.ToString()))
					{
						keepWord = false;
						break;
					}
				}
				if (!keepWord)
					continue;

				foreach (char c in lowerWord)
				{
					if (!char.IsLetter(c))
						keepWord = false;
				}
				if (!keepWord)
					continue;

				for (int p = 0; p < lowerWord.Length; p++)
				{
					stemmer.add(lowerWord[p]);
				}
				stemmer.stem();
				string stemmed = stemmer.ToString();
				double count = 0;
				object existing = words[stemmed];
				if (existing == null)
				{
					count = 1;
				}
				else
				{
					count = (double)existing;
					count++;
				}
				words[stemmed] = count;
			}
		}

		/// <summary>
		/// A word is matched only after lowercasing and only if it has at least three characters,
		/// so two-letter entries here never take effect because those words were already dropped.
		/// </summary>
		public static string[] common_words = new string[] { "the", "at", "of", "and", "a", "in", "to", "it", "is", "was", "i", "for", "you", "he", "be", "with", "on", "that", "by", "are", "not", "this", "but", "they", "his", "from", "had", "she", "which", "or", "we", "an", "were", "been", "have", "their", "has", "would", "what", "will", "there", "if", "can", "all", "as", "who", "have", "do" };

		/// <summary>
		/// Every character here splits words. A character that is not listed and is not a letter,
		/// such as a digit, stays inside its token and gets that token dropped.
		/// </summary>
		private static char[] separator = new char[] { ' ', '!', '@', '\t', '$', '%', '^', '&', '*', '(', ')', '\n', '\r', '-', '_', '+', '=', '{', '}', '[', ']', ':', ';', '"', '\'', '<', '>', ',', '.', '?', '/', '~', '`' };
	}
}

/*
 * Offers string-cleaning helpers that return a changed copy, plus a splitter that returns trimmed,
 * non-empty pieces. Each cleaner loops while a target character remains, then removes it, turns it
 * into a space or swaps it; the two apostrophe methods map ' to ` and ` back to '. A null argument
 * throws NullReferenceException at the first LastIndexOfAny call.
 */
using System;
using System.Collections;

namespace PreRequest
{
	public class WordProcessing
	{
		public WordProcessing()
		{
		}

		public String DeleteNumbersFromString(String toCheck)
		{
			char[] numbers = new char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};

			string tempStr = toCheck;
			// Removes only the first remaining digit per pass, so "a1b22" becomes "ab" after three
			// passes.
			while (tempStr.LastIndexOfAny(numbers) >-1)
			{
				int temp = tempStr.IndexOfAny(numbers);
				if (temp > -1)
					tempStr = tempStr.Remove(temp,1);
			}

			return tempStr;
		}


		public String ReplaceUnderlineFromString(String toCheck)
		{
			char[] underline = new char[] {'_'};

			string tempStr = toCheck;

			while (tempStr.LastIndexOfAny(underline) >-1)
			{
				int temp = tempStr.IndexOfAny(underline);
				if (temp > -1)
					tempStr = tempStr.Replace("_", " ");
			}

			return tempStr;
		}

		public String DeleteBracketsFromString(String toCheck)
		{
			char[] brackets = new char[] {'(', ')', '{', '}', '[', ']'};

			string tempStr = toCheck;
			while (tempStr.LastIndexOfAny(brackets) >-1)
			{
				int temp = tempStr.IndexOfAny(brackets);
				if (temp > -1)
					tempStr = tempStr.Remove(temp,1);
			}

			return tempStr;
		}

		public String DeleteSymbolsFromString(String toCheck)
		{			
			char[] miscSym = new char[] {'.', ',', ';', '?', '!', '-', '\\', '/', '"', '=', '#'};

			string tempStr = toCheck;
			while (tempStr.LastIndexOfAny(miscSym) >-1)
			{
				int temp = tempStr.IndexOfAny(miscSym);
				if (temp > -1)
				{
					// Removing and inserting at the same index keeps the length, so "a.b,c"
					// becomes "a b c", not "abc".
					tempStr = tempStr.Remove(temp,1);
					tempStr = tempStr.Insert(temp, " ");
				}
			}

			return tempStr;
		}

		public String ReplaceApostropheFromString(String toCheck)
		{			
			char[] apostrophe = new char[] {'\''};

			string tempStr = toCheck;

			while (tempStr.LastIndexOfAny(apostrophe) >-1)
			{
				int temp = tempStr.IndexOfAny(apostrophe);
				if (temp > -1)
					tempStr = tempStr.Replace("'", "`");
			}

			return tempStr;
		}


		public String ReplaceApostropheFromStringBack(String toCheck)
		{			
			char[] apostrophe = new char[] {'`'};

			string tempStr = toCheck;

			while (tempStr.LastIndexOfAny(apostrophe) >-1)
			{
				int temp = tempStr.IndexOfAny(apostrophe);
				if (temp > -1)
					tempStr = tempStr.Replace("`", "'");
			}

			return tempStr;
		}


		public SortedList SeperateStringByChar(string toSeperate, char[] delim)
		{
			char[] delim2 = delim;

			ArrayList delimStrs = new ArrayList();
			delimStrs.AddRange(toSeperate.Split(delim2));

			string tempStr;
			SortedList ret = new SortedList();
			for (int i=0; i<delimStrs.Count; i++)
			{
				tempStr = delimStrs[i].ToString().Trim();
				// Keys are the piece positions from Split, so gaps stay after empties are removed:
				// "a,,b" with ',' gives {0:"a", 2:"b"}.
				ret.Add(i,tempStr);
			}

			// Walks backwards so RemoveAt does not shift the positions still to be checked.
			for (int i=ret.Count-1; i>=0; i--)
			{
				if (ret.GetByIndex(i).ToString().Equals(String.Empty))
					ret.RemoveAt(i);  //*** remove empy list elements
			}

			return ret;
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ClassComponents;
using Wnlib;

namespace WordNet
{
	/// <summary>
	/// Looks words and phrases up in WordNet: stems, parts of speech, number of senses and tag counts.
	/// Nothing is read when an instance is made; the files are read at the first lookup.
	/// </summary>
	public class WNProc
	{
		static Dictionary<string, int> tagCounts;

		public WNProc()
		{
		}

		/// <summary>
		/// The word or phrase when WordNet has it for pos ("noun", "verb", "adj", "adv"), else its base
		/// form, else "false".
		/// </summary>
		public string CheckAndGetStems(string wordOrPhrase, string pos)
		{
			PartOfSpeech p = PartOfSpeech.of(pos);
			if (p == null || wordOrPhrase == null || wordOrPhrase.Trim() == "")
				return "false";
			if (WNDB.is_defined(wordOrPhrase, p).NonEmpty)
				return wordOrPhrase;
			return new MorphStr(wordOrPhrase, p).next() ?? "false";
		}

		public bool IsDefinedAsPoS(string word, string pos)
		{
			return CheckAndGetStems(word, pos) != "false";
		}

		/// <summary>Copies of the terms, in the same order, each TermValue replaced by CheckAndGetStems of it.</summary>
		public ArrayList CheckAndGetStemsForAll(ArrayList terms, string pos)
		{
			MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);
			ArrayList result = new ArrayList();
			foreach (SingleTerm st in terms)
			{
				SingleTerm copy = (SingleTerm)clone.Invoke(st, null);
				copy.TermValue = CheckAndGetStems(st.TermValue, pos);
				result.Add(copy);
			}
			return result;
		}

		public bool CheckTermForMonosemous(string term, string pos)
		{
			Index idx = Lookup(term, pos);
			return idx != null && idx.sense_cnt == 1;
		}

		/// <summary>One entry a sense: key term + sense number (e.g. "bank1"), value that sense's tag count.</summary>
		public SortedList RetrieveSemCorTag(string term, string pos)
		{
			SortedList result = new SortedList();
			Index idx = Lookup(term, pos);
			if (idx == null)
				return result;
			lock (typeof(WNProc))
			{
				if (tagCounts == null)
				{
					// index.sense: lemma%ss_type:lex_filenum:lex_id:head_word:head_id offset sense_number tag_cnt
					Dictionary<string, int> d = new Dictionary<string, int>();
					foreach (string l in File.ReadLines(WNDB.path + "index.sense"))
					{
						string[] f = l.Split(' ');
						string type = f[0].Substring(f[0].IndexOf('%') + 1, 1);
						d[f[0].Substring(0, f[0].IndexOf('%')) + "%" + (type == "5" ? "3" : type) + " " + f[1]] = int.Parse(f[3]);
					}
					tagCounts = d;
				}
			}
			string type2 = (Array.IndexOf(new string[] { "noun", "verb", "adj", "adv" }, idx.pos.name) + 1).ToString();
			for (int i = 0; i < idx.offs.Length; i++)
			{
				int count;
				tagCounts.TryGetValue(idx.wd + "%" + type2 + " " + idx.offs[i].ToString("D8"), out count);
				result.Add(term + (i + 1), count);
			}
			return result;
		}

		/// <summary>The index entry of the term or of its base form, or null.</summary>
		internal static Index Lookup(string term, string pos)
		{
			PartOfSpeech p = PartOfSpeech.of(pos);
			Index idx = Index.lookup(term, p);
			if (idx == null && p != null)
				idx = Index.lookup(new MorphStr(term, p).next(), p);
			return idx;
		}

		/// <summary>The synset of sense senseNo (from 1) of the term, or null.</summary>
		internal static SynSet Sense(string term, string pos, int senseNo)
		{
			Index idx = Lookup(term, pos);
			if (idx == null || senseNo < 1 || senseNo > idx.offs.Length)
				return null;
			return new SynSet(idx.offs[senseNo - 1], idx.pos);
		}

		/// <summary>Every word of the synsets as term (lower case, spaces) → the sense number of that synset for the word.</summary>
		internal static Hashtable WithSense(ArrayList synsets)
		{
			Hashtable result = new Hashtable();
			foreach (SynSet ss in synsets)
				foreach (string w in ss.words)
				{
					Index idx = Index.lookup(w, ss.pos);
					if (idx != null)
						result[w.ToLower().Replace('_', ' ')] = Array.IndexOf(idx.offs, ss.hereiam) + 1;
				}
			return result;
		}
	}
}

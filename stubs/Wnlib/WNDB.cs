// A small working stand-in for the WordNet library Wnlib (WNDB, PartOfSpeech, PointerType, Index, SynSet,
// SearchSet, MorphStr): the members that the project's files call, reading the WordNet 3.0 database files
// (index.*, data.*, *.exc) from the folder in the setting WordNetPath.
namespace Wnlib
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Configuration;
	using System.IO;
	using System.Text;

	public class PartOfSpeech
	{
		public string name, symbol;
		static Hashtable all = new Hashtable();
		static PartOfSpeech()
		{
			foreach (string s in new string[] { "noun n", "verb v", "adj a", "adv r" })
			{
				string[] f = s.Split(' ');
				PartOfSpeech p = new PartOfSpeech(); p.name = f[0]; p.symbol = f[1];
				all[f[0]] = p; all[f[1]] = p;
			}
			all["s"] = all["a"];
		}
		/// <summary>"noun", "verb", "adj", "adv" or their symbols n, v, a (s), r; null for any other string.</summary>
		public static PartOfSpeech of(string s) { return s == null ? null : (PartOfSpeech)all[s]; }
		public override string ToString() { return name; }
	}

	public class PointerType
	{
		public string symbol;
		static Hashtable all = new Hashtable();
		public static PointerType of(string s)
		{
			lock (all)
			{
				PointerType t = (PointerType)all[s];
				if (t == null) { t = new PointerType(); t.symbol = s; all[s] = t; }
				return t;
			}
		}
		public override string ToString() { return symbol; }
	}

	public class WNDB
	{
		/// <summary>The WordNet folder, ending with a separator.</summary>
		public static string path = ConfigurationManager.AppSettings["WordNetPath"];
		public static string IndexFile(PartOfSpeech p) { return path + "index." + p.name; }
		public static string DataFile(PartOfSpeech p) { return path + "data." + p.name; }
		public static string ExcFile(PartOfSpeech p) { return path + p.name + ".exc"; }

		static Hashtable indexes = new Hashtable(), excs = new Hashtable(), datas = new Hashtable();

		/// <summary>index.POS as lemma → rest of its line, read once.</summary>
		internal static Dictionary<string, string> IndexLines(PartOfSpeech p)
		{
			lock (indexes)
			{
				Dictionary<string, string> d = (Dictionary<string, string>)indexes[p];
				if (d != null) return d;
				d = new Dictionary<string, string>();
				foreach (string l in File.ReadLines(IndexFile(p)))
				{
					if (l.StartsWith(" ")) continue;
					int i = l.IndexOf(' ');
					d[l.Substring(0, i)] = l;
				}
				return (Dictionary<string, string>)(indexes[p] = d);
			}
		}

		/// <summary>POS.exc as inflected form → base forms, read once.</summary>
		internal static Dictionary<string, string[]> Exceptions(PartOfSpeech p)
		{
			lock (excs)
			{
				Dictionary<string, string[]> d = (Dictionary<string, string[]>)excs[p];
				if (d != null) return d;
				d = new Dictionary<string, string[]>();
				foreach (string l in File.ReadLines(ExcFile(p)))
				{
					string[] f = l.Trim().Split(' ');
					if (f.Length > 1) { string[] b = new string[f.Length - 1]; Array.Copy(f, 1, b, 0, b.Length); d[f[0]] = b; }
				}
				return (Dictionary<string, string[]>)(excs[p] = d);
			}
		}

		/// <summary>The line of data.POS that starts at byte offset off.</summary>
		internal static string DataLine(PartOfSpeech p, int off)
		{
			lock (datas)
			{
				FileStream fs = (FileStream)datas[p];
				if (fs == null) datas[p] = fs = new FileStream(DataFile(p), FileMode.Open, FileAccess.Read, FileShare.Read);
				fs.Seek(off, SeekOrigin.Begin);
				StringBuilder sb = new StringBuilder();
				int c;
				while ((c = fs.ReadByte()) != -1 && c != '\n') sb.Append((char)c);
				return sb.ToString();
			}
		}

		/// <summary>The searches that the word (as written) allows for pos; empty when WordNet lacks it.</summary>
		public static SearchSet is_defined(string word, PartOfSpeech pos)
		{
			SearchSet s = new SearchSet();
			Index idx = Index.lookup(word, pos);
			if (idx != null) { s.types.Add("SYNS"); s.types.Add("OVERVIEW"); s.types.AddRange(idx.ptruse); }
			return s;
		}
	}

	public class SearchSet
	{
		public ArrayList types = new ArrayList();
		public bool NonEmpty { get { return types.Count > 0; } }
		public static SearchSet operator +(SearchSet a, SearchSet b)
		{
			SearchSet s = new SearchSet();
			s.types.AddRange(a.types);
			foreach (object t in b.types) if (!s.types.Contains(t)) s.types.Add(t);
			return s;
		}
	}

	public class Index
	{
		public string wd;
		public PartOfSpeech pos;
		public int sense_cnt, tagsense_cnt;
		public string[] ptruse;
		/// <summary>Synset offsets in sense order.</summary>
		public int[] offs;

		/// <summary>The index entry of word (case and spaces as in the index: lower case, '_'), or null.</summary>
		public static Index lookup(string word, PartOfSpeech pos)
		{
			if (pos == null || word == null) return null;
			string l;
			if (!WNDB.IndexLines(pos).TryGetValue(word.Trim().ToLower().Replace(' ', '_'), out l)) return null;
			string[] f = l.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Index x = new Index();
			x.wd = f[0]; x.pos = pos;
			int p = int.Parse(f[3]);
			x.ptruse = new string[p];
			Array.Copy(f, 4, x.ptruse, 0, p);
			x.sense_cnt = int.Parse(f[4 + p]);
			x.tagsense_cnt = int.Parse(f[5 + p]);
			x.offs = new int[x.sense_cnt];
			for (int i = 0; i < x.sense_cnt; i++) x.offs[i] = int.Parse(f[6 + p + i]);
			return x;
		}
	}

	public class SynSet
	{
		public int hereiam;
		public PartOfSpeech pos;
		/// <summary>The words as in the data file ('_' between words, adjective markers like "(a)" cut).</summary>
		public string[] words;
		public Pointer[] ptrs;
		/// <summary>The gloss as in the data file, after "| ".</summary>
		public string defn;

		public SynSet(int off, PartOfSpeech p)
		{
			string l = WNDB.DataLine(p, off);
			int g = l.IndexOf(" | ");
			defn = g < 0 ? "" : l.Substring(g + 3);
			string[] f = (g < 0 ? l : l.Substring(0, g)).Split(' ');
			hereiam = off; pos = p;
			int n = Convert.ToInt32(f[3], 16), k = 4;
			words = new string[n];
			for (int i = 0; i < n; i++, k += 2)
			{
				int b = f[k].IndexOf('(');
				words[i] = b > 0 ? f[k].Substring(0, b) : f[k];
			}
			int np = int.Parse(f[k++]);
			ptrs = new Pointer[np];
			for (int i = 0; i < np; i++, k += 4)
			{
				Pointer q = new Pointer(f[k]);
				q.off = int.Parse(f[k + 1]);
				q.pos = PartOfSpeech.of(f[k + 2]);
				q.sce = Convert.ToInt32(f[k + 3].Substring(0, 2), 16);
				q.dst = Convert.ToInt32(f[k + 3].Substring(2), 16);
				ptrs[i] = q;
			}
		}

		/// <summary>The synsets that the pointers of the given types lead to.</summary>
		public ArrayList Related(params string[] types)
		{
			ArrayList r = new ArrayList();
			foreach (Pointer q in ptrs)
				if (Array.IndexOf(types, q.ptp.symbol) >= 0) r.Add(q.target ?? (q.target = new SynSet(q.off, q.pos)));
			return r;
		}

		public override string ToString() { return string.Join(", ", words).Replace('_', ' ') + " -- (" + defn.Trim() + ")"; }
	}

	/// <summary>Base forms of a word or phrase that WordNet holds for pos (exception lists, then detachment
	/// rules; in a phrase, each word in turn); next() gives them one by one, then null.</summary>
	public class MorphStr
	{
		static Hashtable rules = new Hashtable
		{
			{ "noun", new string[] { "s", "", "ses", "s", "xes", "x", "zes", "z", "ches", "ch", "shes", "sh", "men", "man", "ies", "y" } },
			{ "verb", new string[] { "s", "", "ies", "y", "es", "e", "es", "", "ed", "e", "ed", "", "ing", "e", "ing", "" } },
			{ "adj", new string[] { "er", "", "est", "", "er", "e", "est", "e" } },
			{ "adv", new string[0] },
		};
		ArrayList forms = new ArrayList();
		int at = 0;

		public MorphStr(string str, PartOfSpeech pos)
		{
			if (pos == null || str == null) return;
			string sep = str.IndexOf(' ') >= 0 ? " " : "_";
			string[] w = str.Trim().ToLower().Split(' ', '_');
			for (int i = 0; i < w.Length; i++)
				foreach (string b in Bases(w[i], pos))
				{
					string[] c = (string[])w.Clone(); c[i] = b;
					string s = string.Join(sep, c);
					if (s != str && !forms.Contains(s) && Index.lookup(s, pos) != null) forms.Add(s);
				}
		}

		static ArrayList Bases(string w, PartOfSpeech pos)
		{
			ArrayList r = new ArrayList();
			string[] e;
			if (WNDB.Exceptions(pos).TryGetValue(w, out e)) r.AddRange(e);
			string[] rl = (string[])rules[pos.name];
			for (int i = 0; i < rl.Length; i += 2)
				if (w.EndsWith(rl[i]) && w.Length > rl[i].Length) r.Add(w.Substring(0, w.Length - rl[i].Length) + rl[i + 1]);
			return r;
		}

		public string next() { return at < forms.Count ? (string)forms[at++] : null; }
	}
}

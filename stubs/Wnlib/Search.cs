// A small working stand-in for the Wnlib search classes (Search, SearchType, StrTok): a search for a word and
// its base forms prints the senses in buf, in the manner of WordNet's wn command, and keeps their synsets in senses.
namespace Wnlib
{
	using System;
	using System.Collections;
	using System.Text;

	public class SearchType
	{
		public bool rec;
		/// <summary>"OVERVIEW", "SYNS", "HYPERPTR" or "HYPOPTR".</summary>
		public string name;
		public SearchType(bool rec, string name) { this.rec = rec; this.name = name; }
	}

	public class Search
	{
		public string word, buf = "";
		public PartOfSpeech pos;
		public SearchType sch;
		public int whichsense;
		/// <summary>The SynSet of every sense found.</summary>
		public ArrayList senses = new ArrayList();

		/// <summary>Searches word (and its base forms when morphs) for pos; whichsense 0 takes every sense.</summary>
		public Search(string word, bool morphs, PartOfSpeech pos, SearchType sch, int whichsense)
		{
			this.word = word; this.pos = pos; this.sch = sch; this.whichsense = whichsense;
			ArrayList forms = new ArrayList { word };
			if (morphs) { MorphStr m = new MorphStr(word, pos); string s; while ((s = m.next()) != null) forms.Add(s); }
			StringBuilder b = new StringBuilder();
			foreach (string f in forms)
			{
				Index idx = Index.lookup(f, pos);
				if (idx == null) continue;
				if (sch.name == "OVERVIEW")
					b.Append("\nThe " + pos.name + " " + idx.wd.Replace('_', ' ') + " has " + idx.sense_cnt + " sense" + (idx.sense_cnt > 1 ? "s" : "") + "\n\n");
				for (int i = 0; i < idx.offs.Length; i++)
				{
					if (whichsense != 0 && whichsense != i + 1) continue;
					SynSet ss = new SynSet(idx.offs[i], pos);
					senses.Add(ss);
					if (sch.name == "OVERVIEW") { b.Append((i + 1) + ". " + ss + "\n"); continue; }
					b.Append("\nSense " + (i + 1) + "\n" + ss + "\n");
					if (sch.name == "HYPERPTR") Trace(b, ss, sch.rec, 1, "@", "@i");
					else if (sch.name == "HYPOPTR") Trace(b, ss, false, 1, "~", "~i");
				}
			}
			buf = b.ToString();
		}

		static void Trace(StringBuilder b, SynSet ss, bool rec, int depth, params string[] types)
		{
			foreach (SynSet t in ss.Related(types))
			{
				b.Append(new string(' ', depth * 4) + "=> " + t + "\n");
				if (rec && depth < 20) Trace(b, t, rec, depth + 1, types);
			}
		}
	}

	/// <summary>Splits a string at the given characters; next() gives the non-empty pieces, then null.</summary>
	public class StrTok
	{
		string[] toks;
		int at = 0;
		public StrTok(string s, char[] delims) { toks = s.Split(delims, StringSplitOptions.RemoveEmptyEntries); }
		public string next() { return at < toks.Length ? toks[at++] : null; }
	}
}

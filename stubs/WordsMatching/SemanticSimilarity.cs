// A small working stand-in for WordsMatching.SemanticSimilarity: a 0..1 similarity of two texts from WordNet.
// Each word of one text is matched with its closest word of the other; two words score 1 / (1 + the shortest
// path between any of their noun or verb senses through a common hypernym), 1 when they share a synset.
// The score is the mean of these best matches over the words of both texts.
namespace WordsMatching
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using Wnlib;

	public class SemanticSimilarity
	{
		static Dictionary<string, Dictionary<string, int>> ancestors = new Dictionary<string, Dictionary<string, int>>();

		public float GetScore(string text1, string text2)
		{
			List<List<Dictionary<string, int>>> a = Senses(text1), b = Senses(text2);
			if (a.Count == 0 || b.Count == 0)
				return 0;
			float sum = 0;
			foreach (List<Dictionary<string, int>> w in a) sum += Best(w, b);
			foreach (List<Dictionary<string, int>> w in b) sum += Best(w, a);
			return sum / (a.Count + b.Count);
		}

		static float Best(List<Dictionary<string, int>> w, List<List<Dictionary<string, int>>> others)
		{
			float best = 0;
			foreach (List<Dictionary<string, int>> o in others)
				foreach (Dictionary<string, int> s1 in w)
					foreach (Dictionary<string, int> s2 in o)
					{
						int d = int.MaxValue;
						foreach (KeyValuePair<string, int> kv in s1)
						{
							int d2;
							if (s2.TryGetValue(kv.Key, out d2) && kv.Value + d2 < d) d = kv.Value + d2;
						}
						if (d != int.MaxValue) best = Math.Max(best, 1f / (1 + d));
					}
			return best;
		}

		/// <summary>For each word of the text that WordNet has as noun or verb: its senses, each as its hypernym
		/// closure (synset → distance).</summary>
		static List<List<Dictionary<string, int>>> Senses(string text)
		{
			List<List<Dictionary<string, int>>> r = new List<List<Dictionary<string, int>>>();
			foreach (Match m in Regex.Matches(text ?? "", "[A-Za-z]{3,}"))
			{
				List<Dictionary<string, int>> senses = new List<Dictionary<string, int>>();
				foreach (string p in new string[] { "noun", "verb" })
				{
					PartOfSpeech pos = PartOfSpeech.of(p);
					Index idx = Index.lookup(m.Value, pos) ?? Index.lookup(new MorphStr(m.Value, pos).next(), pos);
					if (idx != null)
						foreach (int off in idx.offs) senses.Add(Closure(new SynSet(off, pos)));
				}
				if (senses.Count > 0) r.Add(senses);
			}
			return r;
		}

		static Dictionary<string, int> Closure(SynSet s)
		{
			string key = s.pos.symbol + s.hereiam;
			lock (ancestors)
			{
				Dictionary<string, int> d;
				if (ancestors.TryGetValue(key, out d)) return d;
				d = new Dictionary<string, int>();
				Queue<KeyValuePair<SynSet, int>> q = new Queue<KeyValuePair<SynSet, int>>();
				q.Enqueue(new KeyValuePair<SynSet, int>(s, 0));
				while (q.Count > 0)
				{
					KeyValuePair<SynSet, int> e = q.Dequeue();
					string k = e.Key.pos.symbol + e.Key.hereiam;
					if (d.ContainsKey(k)) continue;
					d[k] = e.Value;
					foreach (SynSet h in e.Key.Related("@", "@i")) q.Enqueue(new KeyValuePair<SynSet, int>(h, e.Value + 1));
				}
				return ancestors[key] = d;
			}
		}
	}
}

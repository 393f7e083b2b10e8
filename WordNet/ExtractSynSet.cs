using System;
using System.Collections;
using Wnlib;

namespace WordNet
{
	/// <summary>The words of one synset: sense senseNo (from 1) of term for pos.</summary>
	public class ExtractSynonym
	{
		/// <summary>The synset's words as in WordNet ('_' between words); empty when the sense is unknown.</summary>
		public ArrayList RetrieveSynonymsForSynSet(string term, string pos, int senseNo)
		{
			SynSet ss = WNProc.Sense(term, pos, senseNo);
			return ss == null ? new ArrayList() : new ArrayList(ss.words);
		}

		/// <summary>Each word of the synset → its sense number in that synset.</summary>
		public Hashtable RetrieveSynonymsWithSenseForSynSet(string term, string pos, int senseNo)
		{
			SynSet ss = WNProc.Sense(term, pos, senseNo);
			return ss == null ? new Hashtable() : WNProc.WithSense(new ArrayList { ss });
		}
	}

	/// <summary>The direct hypernyms of one synset; null when the sense is unknown.</summary>
	public class ExtractHypernym
	{
		public ArrayList RetrieveHypernymsForSynSet(string term, string pos, int senseNo)
		{
			SynSet ss = WNProc.Sense(term, pos, senseNo);
			if (ss == null)
				return null;
			ArrayList result = new ArrayList();
			foreach (SynSet h in ss.Related("@", "@i"))
				result.AddRange(h.words);
			return result;
		}

		/// <summary>Each word of the hypernym synsets → its sense number in that synset.</summary>
		public Hashtable RetrieveHypernymsWithSenseForSynSet(string term, string pos, int senseNo)
		{
			SynSet ss = WNProc.Sense(term, pos, senseNo);
			return ss == null ? null : WNProc.WithSense(ss.Related("@", "@i"));
		}
	}

	/// <summary>The direct hyponyms of one synset; null when the sense is unknown.</summary>
	public class ExtractHyponym
	{
		public Hashtable RetrieveHyponymsWithSenseForSynSet(string term, string pos, int senseNo)
		{
			SynSet ss = WNProc.Sense(term, pos, senseNo);
			return ss == null ? null : WNProc.WithSense(ss.Related("~", "~i"));
		}
	}

	/// <summary>Glosses as the data files hold them: definition, then "; " and the quoted examples, then two spaces.</summary>
	public class ExtractGloss
	{
		/// <summary>The gloss of one synset; "" when the sense is unknown.</summary>
		public string RetrieveGlossForOneSynSet(string term, string pos, int senseNo)
		{
			SynSet ss = WNProc.Sense(term, pos, senseNo);
			return ss == null ? "" : ss.defn;
		}

		/// <summary>One gloss a sense of the term, in sense order.</summary>
		public ArrayList RetrieveGlossForOneTermsAllSynSet(string term, string pos)
		{
			ArrayList result = new ArrayList();
			Index idx = WNProc.Lookup(term, pos);
			if (idx != null)
				foreach (int off in idx.offs)
					result.Add(new SynSet(off, idx.pos).defn);
			return result;
		}
	}
}

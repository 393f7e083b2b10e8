/*
 * Calls the language libraries directly, without the web site: phrase splitting, stop-word
 * removal, part-of-speech tagging and WordNet stemming, then expansion, sense assignment and text
 * similarity. Values reads TermValue through reflection, so one helper serves every term type
 * placed in an ArrayList.
 */
using System.Collections;
using System.Linq;
using ClassComponents;
using NLP;
using QueryExpansion;
using WordNet;
using WordsMatching;
using WSD;
using Xunit;

namespace TelveVex.Tests
{
	// Needs the settings WordNetPath, XmlFilePath (StopWordList.txt) and ClassLibrariesPath (NLP\lex.dat).
	public class NlpTests
	{
		// ExpandTerms gives SingleTerm and AdditionalTerm objects
		static string[] Values(ArrayList terms) { return terms.Cast<object>().Select(t => (string)t.GetType().GetProperty("TermValue").GetValue(t)).ToArray(); }

		/// <summary>
		/// Builds a term with its tag and WordNet sense number, as the expansion and disambiguation
		/// calls expect to receive them.
		/// </summary>
		static SingleTerm Term(string value, string pos, int wnsn) { return new SingleTerm { TermValue = value, Pos = pos, Wnsn = wnsn }; }

		[Fact]
		public void QueryTermsAreExtractedTaggedAndStemmed()
		{
			ArrayList terms = new StringProc().CheckMultipleSuccessiveWordsFromString("the travellers bought cheap tickets");
			terms.RemoveAt(terms.Count - 1);
			terms.RemoveAt(terms.Count - 1);
			// "single" mode is used because the list holds single-word terms.
			terms = new StopListProc().EliminateStopWords(terms, "single");
			PosExtraction pe = new PosExtraction();
			// GetAllPoS fills the nounList, verbList and adjList fields that are stemmed below.
			pe.GetAllPoS(new PosTagger().RetrieveTaggedText(terms));
			WNProc wn = new WNProc();
			// Plural nouns come back in their base form, and the irregular "bought" is stemmed to
			// "buy".
			Assert.Equal(new[] { "traveller", "ticket" }, Values(wn.CheckAndGetStemsForAll(pe.nounList, "noun")));
			Assert.Equal(new[] { "buy" }, Values(wn.CheckAndGetStemsForAll(pe.verbList, "verb")));
			Assert.Equal(new[] { "cheap" }, Values(wn.CheckAndGetStemsForAll(pe.adjList, "adj")));
			// "black market" is a noun and a verb: the word after it is still looked up
			Assert.Contains("cheap", Values(new StringProc().CheckMultipleSuccessiveWordsFromString("they black market cheap tickets")));
		}

		[Fact]
		public void TermsAreExpandedWithSynonymsHypernymsAndGloss()
		{
			ExpandTerms exp = new ExpandTerms();
			// Term IDs for expanded terms are numbered from this counter.
			exp.AssignTermIDCounter(10);
			ArrayList list = new ArrayList { Term("car", "NN", 1), Term("cheap", "JJ", 1) };
			Assert.Contains("automobile", Values(exp.ExpandTermListWithSynonyms(list)));
			Assert.Contains("motor vehicle", Values(exp.ExpandTermListWithHypernyms(list)));
			Assert.Contains("price", Values(exp.ExpandTermListWithGloss(list)));
		}

		[Fact]
		public void MonosemousAndKnownTermsGetTheirSense()
		{
			// "bank" already has sense 4 and has to keep it; the other two start at 0 and are
			// filled in.
			ArrayList list = new ArrayList { Term("acroscopic", "JJ", 0), Term("secretary", "NN", 0), Term("bank", "NN", 4) };
			new CompleteDisambiguation().ExtractMonosemousTerms(list);
			Assert.Equal(new[] { 1, 2, 4 }, list.Cast<SingleTerm>().Select(t => t.Wnsn).ToArray());
			// "cheap" has more than one adjective sense, so it is not monosemous.
			Assert.False(new WNProc().CheckTermForMonosemous("cheap", "adj"));
		}

		[Fact]
		public void RelatedTextsScoreAboveUnrelated()
		{
			SemanticSimilarity s = new SemanticSimilarity();
			// Only the order of the two scores is checked, not their values.
			Assert.True(s.GetScore("the car drives on the road", "an automobile travels along the street")
				> s.GetScore("the car drives on the road", "she sings a lovely song"));
		}
	}
}

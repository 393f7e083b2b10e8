using System;
using System.Collections;
using ClassComponents;

namespace QueryMatching
{
    /// <summary>
    /// A document of the vector space: the weights of its word stems (words), the documents that
    /// share words with it (relatives) and, for the query, the QueryTerm behind each stem.
    /// </summary>
    public class Document
    {
        public string dockey;
        public Hashtable words = new Hashtable();
        public Hashtable relatives = new Hashtable();
        public Hashtable stemmedQueryTerms = new Hashtable();

        /// <summary>
        /// With queryTerms null the text is split into words and their stems counted; otherwise
        /// the query terms (term text to QueryTerm) give the stems and their weights, and the text
        /// is not read.
        /// </summary>
        public Document(string dockey, string documentstring, Hashtable queryTerms)
        {
            this.dockey = dockey;
            if (queryTerms == null) AddWords(documentstring);
            else AddQueryTerms(queryTerms);
        }

        private void AddWords(string documentstring)
        {
            Stemmer stemmer = new Stemmer();
            foreach (string word in documentstring.Split(separator))
            {
                string lowerWord = word.ToLower();
                if (lowerWord.Length < 3 || Array.IndexOf(common_words, lowerWord) >= 0) continue;
                bool letters = true;
                foreach (char c in lowerWord) if (!char.IsLetter(c)) letters = false;
                if (!letters) continue;
                foreach (char c in lowerWord) stemmer.add(c);
                stemmer.stem();
                string stemmed = stemmer.ToString();
                object existing = words[stemmed];
                words[stemmed] = (existing == null ? 0.0 : (double)existing) + 1;
            }
        }

        /// <summary>
        /// An original term weighs its occurrence count (at least 1), an expanded term its
        /// expansion weight. Each word of a phrase is stemmed, so a phrase keeps its spaces.
        /// </summary>
        private void AddQueryTerms(Hashtable queryTerms)
        {
            Stemmer stemmer = new Stemmer();
            foreach (DictionaryEntry entry in queryTerms)
            {
                QueryTerm qt = (QueryTerm)entry.Value;
                string stemmed = "";
                foreach (string word in entry.Key.ToString().ToLower().Split(' '))
                {
                    foreach (char c in word) stemmer.add(c);
                    stemmer.stem();
                    stemmed += (stemmed.Length > 0 ? " " : "") + stemmer.ToString();
                }
                bool expanded = qt.ExpType != null && qt.ExpType != "empty";
                double weight = expanded ? qt.ExpWeight : Math.Max(1, qt.Occurrence);
                object existing = words[stemmed];
                words[stemmed] = (existing == null ? 0.0 : (double)existing) + weight;
                qt.StemValue = stemmed;
                // An original term takes precedence over an expansion that has the same stem.
                if (stemmedQueryTerms[stemmed] == null || !expanded) stemmedQueryTerms[stemmed] = qt;
            }
        }

        private static string[] common_words = new string[] { "the", "at", "of", "and", "a", "in", "to", "it", "is", "was", "i", "for", "you", "he", "be", "with", "on", "that", "by", "are", "not", "this", "but", "they", "his", "from", "had", "she", "which", "or", "we", "an", "were", "been", "have", "their", "has", "would", "what", "will", "there", "if", "can", "all", "as", "who", "do" };

        private static char[] separator = new char[] { ' ', '!', '@', '\t', '$', '%', '^', '&', '*', '(', ')', '\n', '\r', '-', '_', '+', '=', '{', '}', '[', ']', ':', ';', '"', '\'', '<', '>', ',', '.', '?', '/', '~', '`' };
    }
}

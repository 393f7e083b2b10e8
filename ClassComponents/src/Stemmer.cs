/*
 * Reduces a word to its stem by Porter's rules, working in place in one char buffer. add appends
 * letters, and stem sets k to the last letter and runs the six steps on words of three or more
 * letters. It then records the stem length and resets the letter count for the next word. Ends
 * matches a suffix and sets j to the end of the stem before it; M, VowelInStem and Cvc read
 * b[0..j], and SetTo rewrites everything after j, so each test depends on the Ends call before it.
 */
using System;

namespace ClassComponents
{
    /// <summary>
    /// Porter's suffix-stripping stemmer. Add a lower-case word a letter at a time, call stem(),
    /// then ToString() gives the stem; stem() leaves the stemmer ready for the next word.
    /// </summary>
    public class Stemmer
    {
        private char[] b = new char[50];
        /// <summary>
        /// i counts letters added, k is the index of the word's last letter as suffixes are cut, j
        /// is the last index of the stem before a matched suffix, and iEnd is the stem length
        /// ToString reads.
        /// </summary>
        private int i, iEnd, j, k;

        public void add(char ch)
        {
            if (i == b.Length) Array.Resize(ref b, i + 50);
            b[i++] = ch;
        }

        public override string ToString()
        {
            return new string(b, 0, iEnd);
        }

        public void stem()
        {
            k = i - 1;
            // Words of one or two letters come out unchanged.
            if (k > 1) { Step1(); Step2(); Step3(); Step4(); Step5(); Step6(); }
            iEnd = k + 1;
            i = 0;
        }

        private bool Cons(int n)
        {
            switch (b[n])
            {
                case 'a': case 'e': case 'i': case 'o': case 'u': return false;
                // In "toy" the y follows a vowel and is a consonant; in "syzygy" the y after s is
                // a vowel.
                case 'y': return n == 0 || !Cons(n - 1);
                default: return true;
            }
        }

        // Number of vowel-consonant sequences in b[0..j].
        private int M()
        {
            int n = 0, p = 0;
            // With j at the last letter, "tree" gives 0, "trouble" 1 and "oaten" 2.
            while (true) { if (p > j) return n; if (!Cons(p)) break; p++; }
            p++;
            while (true)
            {
                while (true) { if (p > j) return n; if (Cons(p)) break; p++; }
                p++; n++;
                while (true) { if (p > j) return n; if (!Cons(p)) break; p++; }
                p++;
            }
        }

        private bool VowelInStem()
        {
            for (int p = 0; p <= j; p++) if (!Cons(p)) return true;
            return false;
        }

        private bool DoubleC(int n)
        {
            return n >= 1 && b[n] == b[n - 1] && Cons(n);
        }

        // Consonant-vowel-consonant ending at n, the last consonant not w, x or y.
        private bool Cvc(int n)
        {
            if (n < 2 || !Cons(n) || Cons(n - 1) || !Cons(n - 2)) return false;
            return b[n] != 'w' && b[n] != 'x' && b[n] != 'y';
        }

        private bool Ends(string s)
        {
            // For "ies" on "ponies" (k = 5), o = 3 and j becomes 2; a failed match leaves j as it
            // was.
            int o = k - s.Length + 1;
            if (o < 0) return false;
            for (int p = 0; p < s.Length; p++) if (b[o + p] != s[p]) return false;
            j = k - s.Length;
            return true;
        }

        private void SetTo(string s)
        {
            // A replacement can be longer than the suffix it replaces, as "at" becoming "ate".
            if (j + 1 + s.Length > b.Length) Array.Resize(ref b, j + 1 + s.Length + 50);
            for (int p = 0; p < s.Length; p++) b[j + 1 + p] = s[p];
            k = j + s.Length;
        }

        // Replaces the first suffix of the list (pairs of suffix, replacement) that ends the word,
        // when the stem before it has M() > 0.
        private void Replace(string[] pairs)
        {
            // Pairs are tried in array order, so "ational" must stay before "tional", which it
            // ends with.
            for (int p = 0; p < pairs.Length; p += 2)
                if (Ends(pairs[p])) { if (M() > 0) SetTo(pairs[p + 1]); return; }
        }

        private void Step1()
        {
            if (b[k] == 's')
            {
                // "caresses" becomes "caress", "ponies" becomes "poni", "cats" becomes "cat", and
                // "caress" keeps its ss.
                if (Ends("sses")) k -= 2;
                else if (Ends("ies")) SetTo("i");
                else if (b[k - 1] != 's') k--;
            }
            // "agreed" becomes "agree", but "feed" stays because the measure of "f" is 0.
            if (Ends("eed")) { if (M() > 0) k--; }
            else if ((Ends("ed") || Ends("ing")) && VowelInStem())
            {
                // Cuts ed or ing: "conflated" becomes "conflate", "hopping" becomes "hop",
                // "falling" keeps "fall", and "filing" becomes "file".
                k = j;
                if (Ends("at")) SetTo("ate");
                else if (Ends("bl")) SetTo("ble");
                else if (Ends("iz")) SetTo("ize");
                else if (DoubleC(k)) { k--; if (b[k] == 'l' || b[k] == 's' || b[k] == 'z') k++; }
                else if (M() == 1 && Cvc(k)) SetTo("e");
            }
        }

        private void Step2()
        {
            // "happy" becomes "happi"; "sky" keeps its y because "sk" has no vowel.
            if (Ends("y") && VowelInStem()) b[k] = 'i';
        }

        private static readonly string[] step3 = { "ational", "ate", "tional", "tion", "enci", "ence", "anci", "ance",
            "izer", "ize", "bli", "ble", "alli", "al", "entli", "ent", "eli", "e", "ousli", "ous", "ization", "ize",
            "ation", "ate", "ator", "ate", "alism", "al", "iveness", "ive", "fulness", "ful", "ousness", "ous",
            "aliti", "al", "iviti", "ive", "biliti", "ble", "logi", "log" };

        /// <summary>
        /// "relational" becomes "relate" and "conditional" becomes "condition".
        /// </summary>
        private void Step3() { if (k > 0) Replace(step3); }

        private static readonly string[] step4 = { "icate", "ic", "ative", "", "alize", "al", "iciti", "ic",
            "ical", "ic", "ful", "", "ness", "" };

        /// <summary>
        /// "triplicate" becomes "triplic" and "hopeful" becomes "hope".
        /// </summary>
        private void Step4() { Replace(step4); }

        private static readonly string[] step5 = { "al", "ance", "ence", "er", "ic", "able", "ible", "ant", "ement",
            "ment", "ent", "ion", "ou", "ism", "ate", "iti", "ous", "ive", "ize" };

        private void Step5()
        {
            if (k == 0) return;
            foreach (string s in step5)
            {
                if (!Ends(s)) continue;
                // "adoption" becomes "adopt"; after another letter the search goes on to the later
                // suffixes.
                if (s == "ion" && !(j >= 0 && (b[j] == 's' || b[j] == 't'))) continue;
                // The first suffix found ends the step even when it stays, so "cement" keeps its
                // "ment" after "ement" fails the measure.
                if (M() > 1) k = j;
                return;
            }
        }

        private void Step6()
        {
            // j = k lets M and Cvc read the whole word: "probate" becomes "probat", "rate" keeps
            // its e, and "controll" becomes "control".
            j = k;
            if (b[k] == 'e')
            {
                int a = M();
                if (a > 1 || a == 1 && !Cvc(k - 1)) k--;
            }
            if (b[k] == 'l' && DoubleC(k) && M() > 1) k--;
        }
    }
}

using ClassComponents;
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;

namespace NLP
{
    /// <summary>
    /// Die Klasse PosTagger enthät Methoden zur Textanalyse
    /// </summary>
	public class PosTagger
	{
		/// <summary>
		/// Loaded once per process and shared by all instances; every PosTagger after the first
		/// reuses this table and never reads lex.dat again.
		/// </summary>
		static private volatile Hashtable glossHash = null;
		static private readonly object glossLock = new object();

	   	public HttpContext context = HttpContext.Current;
		public StringProc strProc = new StringProc();
		public ArrayList glossaryList = new ArrayList();
		
		/// <summary>
		/// Loads the word-to-tags lexicon written by MakeLex. Keys are words as they appear in the
		/// LEXICON file. Values are the rest of that line, a space-separated list of tags.
		/// </summary>
		public PosTagger()
        {
			// Skips loading once the table exists.
			if (glossHash!=null) return;
			lock (glossLock)
			{
			if (glossHash!=null) return;
			//filepath to lex.dat
			string path = SettingsTool.GetSetting("ClassLibrariesPath") + "NLP\\lex.dat";
			// FileShare.None blocks any other open of lex.dat while it is being read.
			Stream s= File.Open(path,FileMode.Open, FileAccess.Read, FileShare.None);
			try
			{
            IFormatter formatter = new BinaryFormatter();
            // The binder only admits mscorlib collection types and String, so any other type in
            // the file throws a SerializationException.
            formatter.Binder = new LexiconBinder();
            // If the stream holds something other than a Hashtable, "as" leaves glossHash null,
            // and the next constructor loads the file again.
            glossHash = formatter.Deserialize(s) as Hashtable;
			}
			finally
			{
			s.Close();
			}
			}
		}
		
		/// <summary>
		///  Grenzen von Termen (Termseperatoren) werden festgestellt und Terme extrahiert
		/// </summary>
		/// <param name="sourceList"> ArrayList mit geparsten, aber eventuell mit Terminatoren versehenen Termin </param>
		/// <returns> ArrayList mit Termen, ohne Termininatoren </returns>
		public ArrayList tokenize(ArrayList sourceList)
		{
			string sourceTerm = strProc.ConcatListWithTermsInOneString(sourceList);
			ArrayList destLst = new ArrayList();
			Regex r = new Regex(@"(\S+)\s");
			MatchCollection mc = r.Matches(sourceTerm);
			foreach ( Match m in mc )
			{
				if (m.Length!=0) 
				{
					string s = m.ToString().Trim();
					// Only one trailing mark is removed, and leading marks stay: "word)." becomes
					// "word)", and "(word" is kept as is.
					if (s.EndsWith(";") || s.EndsWith(",") || s.EndsWith("?") ||
						s.EndsWith(")") || s.EndsWith(":") || s.EndsWith(".")) 
					{
						s = s.Substring(0,s.Length-1);
					}
					SingleTerm st = new SingleTerm();
					st.TermValue=s;
					destLst.Add(st);
				}
			}
			return destLst;
		}
		
		/// <summary>
		///  Parts-Of-Speech-Tagger
		/// </summary>
		/// <param name="words"> ArrayList mit geparsten Termen </param>
		/// <returns> ArrayList mit Part-Of-Speech-Tags der entsprechenden Terme </returns>
		public ArrayList tag(ArrayList words)
		{
			ArrayList tags = new ArrayList();
			
            //assign most frequent tag to each word
            for (int i = 0, n = words.Count; i < n; i++)
            {
				SingleTerm st = (SingleTerm)words[i];
				string wrd = st.TermValue;
				// Words not found in the lexicon keep NN.
				st.Pos="NN";
                tags.Add("NN");
				//lookup word on word-tag-dictionary (lex.dat)
                string s = (string)glossHash[wrd];
                if (s == null) s = (string)glossHash[wrd.ToLower()];
                if (s != null)
                {
                    // The first tag of the value is taken: "NN VB" gives "NN".
                    int k = s.IndexOf(" ");
                    if (k > -1) 
					{
						tags[i] = s.Substring(0, k).Trim();
						st.Pos = s.Substring(0, k).Trim();
					} 
					else 
					{
						tags[i] = s;
						st.Pos = s;
					}
                }
            }

            //check exsiting tag with transformation rules
			

            for (int i = 0; i < words.Count; i++)
            {
				SingleTerm st = (SingleTerm)words[i];
				string wrd = st.TermValue;

                //determiner and a verb --> replace the verb with noun
                if (i > 0 && ((string)tags[i - 1]).Equals("DT"))
                {
                    if (((string)tags[i]).Equals("VBD") 
                        || ((string)tags[i]).Equals("VBP") 
                        || ((string)tags[i]).Equals("VB"))
                    {
                        tags[i] = "NN";
						st.Pos="NN";
                    }
                }
                // replace noun which has dot with cardinal number
                if (((string)tags[i]).StartsWith("N"))
                {
                    // A noun containing a dot, such as "3.5", becomes CD. Because CD does not
                    // start with N, the later noun rules then leave it alone.
                    if (wrd.IndexOf(".") > -1)
					{
						tags[i] = "CD";
						st.Pos="CD";
					}
                }

                // replace noun end in "ed" with VBN
                if (((string)tags[i]).StartsWith("N")
                    && wrd.EndsWith("ed"))
                {
                    tags[i] = "VBN";
					st.Pos="VBN";
                }


                // replace anything end in "ly" with adverb
                if (wrd.EndsWith("ly")) 
				{
					tags[i] = "RB";
					st.Pos="RB";
				}

                // replace noun end in "al" with adjecitve
                if (((string)tags[i]).StartsWith("NN")
                    && wrd.EndsWith("al"))
				{
                    tags[i] = "JJ";
					st.Pos="JJ";
				}
                if (i > 0) 
				{
					ClassComponents.SingleTerm st1 = (ClassComponents.SingleTerm)words[i-1];
					string wrd1 = st1.TermValue;

					// replace anything coming after "would" with a verb
					if (((string)tags[i]).StartsWith("NN")
						&& wrd1.ToLower().Equals("would"))
					{
						tags[i] = "VB";
						st.Pos="VB";
					}
				}

                // replace anything end in "s" with NNS
                if (((string)tags[i]).Equals("NN")
                    && wrd.EndsWith("s"))
				{
                    tags[i] = "NNS";
					st.Pos="NNS";
				}

                // replace anything NN which ends in "ing" with VBG
                if (((string)tags[i]).StartsWith("NN")
                    && wrd.EndsWith("ing"))
				{
                    tags[i] = "VBG";
					st.Pos="VBG";
				}
            }
            // Returns the input list; tags and st.Pos are kept in step throughout.
            return words;
		}

		
		///	<summary>
		///	Terme werden nach ihrer Herkunft (Glossar oder normaler Text) verteilt und die noch nicht
		///	getaggten normalen Terme werden PoS-getaggt
		/// </summary>
		/// <param name="parsedList"> ArrayList mit geparsten Termen </param>
		/// <returns> ArrayList mit den normalen, PoS-getaggten Termen; Glossarterme werden in glossaryList eingeordnet
		/// </returns>
		public ArrayList RetrieveTaggedText(ArrayList parsedList)
		{
			//ArrayList mit allen nicht in der ersten Stringliste gefundenen Treffer (normaleTerme)
			ArrayList normalList = new ArrayList();
			//ArrayList mit den normalen Termen nach dem NLP
			ArrayList mergeList1 = new ArrayList();
			//ArrayList mit den normalen Termen, die nicht im Lexicon verwurden
			ArrayList mergeList2 = new ArrayList();

			//Elemente aus parsedList werden nach ihrer Herkunft in entsprechende Listen verteilt
			for (int i=0; i<parsedList.Count; i++)
			{
				SingleTerm strOut = (SingleTerm)parsedList[i];

				if (strOut.InGlossary)
					glossaryList.Add(strOut);
				else
					normalList.Add(strOut);
			}

			//Von normalen Terme aus normalList, die nicht im Lexicon(lex.dat) vorhanden waren
			for (int i=0; i<normalList.Count; i++)
			{
				SingleTerm normalOut = (SingleTerm)normalList[i];
				if (normalOut.Pos == "todo")
					mergeList1.Add(normalOut);
				else
					mergeList2.Add(normalOut);
			}

			//geparste, mit PoS getagdete normale Terms werden mit den uebrigen normalen Termen gemerged
			ArrayList taggedWords = tag(mergeList1);
			taggedWords.AddRange(mergeList2);

			return taggedWords;
		}
		
		// Grenzen von Termen (Termseperatoren) werden festgestellt und Terme extrahiert
		//<param name="sourceTerm"> String mit eventuell mit Terminatoren versehenen Termen </param>
		//<returns> ArrayList mit Termen, ohne Termininatoren </returns>
		public ArrayList tokenizeOneTerm(string sourceTerm)
		{
			ArrayList destLst = new ArrayList();
			Regex r = new Regex(@"(\S+)\s");
			MatchCollection mc = r.Matches(sourceTerm);
			foreach ( Match m in mc )
			{
				if (m.Length!=0) 
				{
					string s = m.ToString().Trim();
					if (s.EndsWith(";") || s.EndsWith(",") || s.EndsWith("?") ||
						s.EndsWith(")") || s.EndsWith(":") || s.EndsWith(".")) 
					{
						s = s.Substring(0,s.Length-1);
					}
					destLst.Add(s);
				}
			}
			return destLst;
		}
		
		///  Parts-Of-Speech-Tagger
		///  <param name="words"> ArrayList mit geparsten Terminen </param>
		///  <returns> ArrayList mit Part-Of-Speech-Tags der entsprechenden Terme </returns>
		public ArrayList tagOneTerm(ArrayList words)
		{
			ArrayList tags = new ArrayList();
			
            //assign most frequent tag to each word
            for (int i = 0, n = words.Count; i < n; i++)
            {
				tags.Add("NN");
				//lookup word in dictionary (lex.dat)
                string s = (string)glossHash[words[i]];
                if (s == null) s = (string)glossHash[((string)words[i]).ToLower()];
                if (s != null)
                {
                    int k = s.IndexOf(" ");
                    if (k > -1) tags[i] = s.Substring(0, k).Trim(); else tags[i] = s;
                }
            }

            //check exsiting tag with transformation rules
            for (int i = 0; i < words.Count; i++)
            {
                //determiner and a verb --> replace the verb with noun
                if (i > 0 && ((string)tags[i - 1]).Equals("DT"))
                {
                    if (((string)tags[i]).Equals("VBD") 
                        || ((string)tags[i]).Equals("VBP") 
                        || ((string)tags[i]).Equals("VB"))
                    {
                        tags[i] = "NN";
                    }
                }
                // replace noun which has dot with cardinal number
                if (((string)tags[i]).StartsWith("N"))
                {
                    if (((string)words[i]).IndexOf(".") > -1) tags[i] = "CD";
                }
                // replace noun end in "ed" with VBN
                if (((string)tags[i]).StartsWith("N")
                    && ((string)words[i]).EndsWith("ed")) tags[i] = "VBN";


                // replace anything end in "ly" with adverb
                if (((string)words[i]).EndsWith("ly")) tags[i] = "RB";

                // replace noun end in "al" with adjecitve
                if (((string)tags[i]).StartsWith("NN")
                    && ((string)words[i]).EndsWith("al")) tags[i] = "JJ";

                // replace anything coming after "would" with a verb
                if (i > 0
                    && ((string)tags[i]).StartsWith("NN")
                    && ((string)words[i - 1]).ToLower().Equals("would")) tags[i] = "VB";

                // replace anything end in "s" with NNS
                if (((string)tags[i]).Equals("NN")
                    && ((string)words[i]).EndsWith("s")) tags[i] = "NNS";

                // replace anything NN which ends in "ing" with VBG
                if (((string)tags[i]).StartsWith("NN")
                    && ((string)words[i]).EndsWith("ing")) tags[i] = "VBG";
            }
            return tags;
		}

		// erlaubt beim Einlesen von lex.dat nur die Typen einer Hashtable mit Strings
		private sealed class LexiconBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = null;
				// "mscorlib," with the comma matches only the full assembly name, not other
				// assemblies whose names merely begin with mscorlib.
				if (assemblyName.StartsWith("mscorlib,")
					&& (typeName.StartsWith("System.Collections.") || typeName == "System.String"))
					type = typeof(object).Assembly.GetType(typeName);
				if (type == null)
					throw new SerializationException("Unerwarteter Typ in lex.dat: " + typeName);
				return type;
			}
		}
	}
}

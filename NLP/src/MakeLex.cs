/*
 * Builds the binary lexicon that the tagger loads, and constructing the object does the work at
 * once. Each line of LEXICON is split at its first space into a word key and its remaining tag
 * text. The result is serialized as a Hashtable into lex.dat.
 */
using System;
using System.Collections;
using ClassComponents;
using System.Web;
using System.IO;
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters.Binary;

namespace NLP
{
	/// <summary>
	/// Summary description for MakeLex.
	/// </summary>
	public class MakeLex
	{
		public HttpContext context = HttpContext.Current;
		public MakeLex()
		{
			Main();
		}
		public void Main()
        {
            Hashtable pos = new Hashtable();
			//filepath to LEXICON
			string path = SettingsTool.GetSetting("ClassLibrariesPath") + "NLP\\LEXICON";
			FileInfo f = new FileInfo(path);
            string s;
            StreamReader r = f.OpenText();
            do
            {
                s = r.ReadLine();
                if (s == null) break;
                // For the line "run VB NN", the key is "run" and the value is "VB NN". A line with
                // no space gives i = -1, and Substring then throws.
                int i = s.IndexOf(" ");
                string k = s.Substring(0, i).Trim();
                string t = s.Substring(i).Trim();
                // When a key repeats, its first line wins and later lines are ignored.
                if (pos[k] == null) pos.Add(k, t);
            } while (s != null);
            r.Close();
			//filepath LEXICON in Form of a Hashtable
			string path2 = SettingsTool.GetSetting("ClassLibrariesPath") + "NLP\\lex.dat";
			Stream FileStream = File.Create(path2);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(FileStream, pos);
			FileStream.Close();
        }
	}
}

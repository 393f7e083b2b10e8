using System.Data.SqlClient;

namespace WSD
{
	/// <summary>
	/// Summary description for LocalLexiconProc.
	/// </summary>
	public class LocalLexiconProc
	{
		/// <summary>
		/// An empty class with only a constructor.
		/// </summary>
		public LocalLexiconProc()
		{
		}
	}
}

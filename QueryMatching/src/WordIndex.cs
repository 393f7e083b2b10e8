/*
 * Holds documents in a Hashtable whose keys and values are not typed.
 */
using System.Collections;
namespace QueryMatching
{
	public class WordIndex
	{
		public Hashtable documents = new Hashtable();
	}
}

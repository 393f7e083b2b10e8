/*
 * Wraps one public Hashtable named documents; adds no behaviour.
 */
using System.Collections;

namespace TelveVex
{
	public class WordIndex
	{
		public Hashtable documents = new Hashtable();

		public WordIndex()
		{
			
		}
	}
}

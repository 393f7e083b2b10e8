/*
 * Declares an empty class in this namespace that has only a parameterless constructor.
 */
using System.Web;

namespace TelveVex
{
	public class InsertUseCase
	{
		public InsertUseCase()
		{
		}
	}
}

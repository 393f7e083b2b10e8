namespace WSD
{
	/// <summary>
	/// Summary description for SenseseUserSelection.
	/// </summary>
	public class SenseUserSelection
	{
		/// <summary>
		/// An empty class with only a constructor.
		/// </summary>
		public SenseUserSelection()
		{
		}
	}
}

/*
 * Requirement component that adds a numeric id and a type string to the description, rationale,
 * time and order fields it inherits from GenericReqComp.
 */
namespace ClassComponents
{
	/// <summary>
	/// Summary description for NonFunctReqComp.
	/// </summary>
	public class NonFunctReqComp : GenericReqComp
	{
		private int nonFunctReqID;
		private string reqType;

		public NonFunctReqComp()
		{
		}

		public int NonFunctReqID
		{
			get
			{
				return nonFunctReqID;
			}
			set
			{
				nonFunctReqID = value;
			}
		}

		public string ReqType
		{
			get
			{
				return reqType;
			}
			set
			{
				reqType = value;
			}
		}
	
	}
}

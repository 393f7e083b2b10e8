using System;

namespace ClassComponents
{
	/// <summary>
	/// This class maps the request level of a given service to the different service granularities available.
	/// </summary>
	public class GranularityMapSet
	{
		private System.Collections.SortedList map; 
		
		public GranularityMapSet()
		{
			this.map = new System.Collections.SortedList();
			String[] values1 = new String[]{"Single-Operations Services","Multiple-Operations Services"};
			String[] values2 = new String[]{"Multiple-Operations Services",
										 "Compound Software Services",
										 "Augmented Services",
										 "COTS or ASP Services",
										 "Business Services"};
			String[] values3 = new String[]{"COTS or ASP Services", "Business Services"};

			// Keys are exact and case-sensitive request level names; a lookup with any other
			// string finds nothing.
			this.map.Add("UseCase_Action", values1);
			this.map.Add("UseCase", values2);
			this.map.Add("System", values3);

			return;
		}

		/// <summary>
		/// Returns a formatted granularity string for the given request level
		/// </summary>
		public String getServiceGranularity(String ServiceRequestLevel)
		{
			String returnValue = "";
			
			if (this.map.ContainsKey((object)ServiceRequestLevel))
			{
				int indexValue = this.map.IndexOfKey(ServiceRequestLevel);
				String [] s = (String[])this.map.GetByIndex(indexValue);

				// Entries are joined with ", ", so "System" gives "COTS or ASP Services, Business
				// Services".
				for (int i = 0;i<s.Length;i++)
					if (i < s.Length - 1)
						returnValue = returnValue + s[i] + ", ";
					else
						returnValue += s[i];

			}

			// An unknown level gives an empty string, not null.
			return returnValue;
		}

		/// <summary>
		/// Returns the list of granularities available for the given request level
		/// </summary>
		public String[] getServiceGranularityArray(String ServiceRequestLevel)
		{
			String[] returnValue = null;

			if (this.map.ContainsKey((object)ServiceRequestLevel))
			{
				int indexValue = this.map.IndexOfKey(ServiceRequestLevel);
				// The array stored in the map is returned itself, so changes made by a caller
				// alter every later lookup; an unknown level gives null.
				returnValue = (String[])this.map.GetByIndex(indexValue);
			}

			return returnValue;
		}
	}
}

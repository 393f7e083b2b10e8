/*
 * Holds one registry property as an id with a name and a value, the item type kept in
 * RegistryComp's Properties list. All three start at their defaults, zero and null, and the
 * setters store values unchecked.
 */
namespace ClassComponents
{
	/// <summary>
	/// Summary description for RegistryPropertyComp.
	/// </summary>
	public class RegistryPropertyComp
	{
         private int propertyID;
         private string propertyName;
		 /// <summary>
		 /// Stored as text whatever kind of value the property holds, so callers do their own
		 /// conversion.
		 /// </summary>
		 private string propertyValue;

		public RegistryPropertyComp()
		{
		}

        public int PropertyID
        {
            get
            {
                return propertyID;
            }

            set
            {
                propertyID = value;
            }
        }

        public string PropertyName
        {
            get
            {
                return propertyName;
            }

            set
            {
                propertyName = value;
            }
        }

        
        public string PropertyValue
        {
            get
            {
                return propertyValue;
            }

            set
            {
                propertyValue = value;
            }
        }
	}
}

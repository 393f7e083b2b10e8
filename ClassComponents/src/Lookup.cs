using System;
using System.Collections;
using System.Collections.Generic;  

namespace ClassComponents
{
	/// <summary> 
    /// Lookup is a helper class for retrieving the key/value
    /// that encompases a Generic.Dictionary list of items
    /// a user wishes to get a list of items from the list
    /// such as for a DropDownControl
    /// </summary>
    [Serializable()]
    public class Lookup : IComparable
    {
        private object mKey;
        private object mValue;

        /// <summary>
        /// Both stay null, so set Value before sorting.
        /// </summary>
        public Lookup() : this(null,null) {}

        public Lookup(Object key, Object value)
        {
            Key = key;
            Value = value;
        }

        public object Key 
        {
            get { return mKey; }
            set { if (mKey != value) mKey = value; }
        }

        public object Value
        {
            get { return mValue; }
            set { if (mValue != value) mValue = value; }
        }

        #region Implement Interface IComparable

        /// <summary> 
        /// CompareTo(obj)
        /// </summary>
        public int CompareTo(object obj)
        {
            int i = 0;

            // Anything that is not a Lookup, null included, compares as equal, so such items get
            // no defined order.
            if (obj is Lookup)
            {
                // Sorting uses Value only, never Key; both Values must be non-null and mutually
                // comparable, or the cast or call throws.
                i = ((IComparable)(Value)).CompareTo((IComparable)(((Lookup)obj).Value));
            }
            return i;
        }

        #endregion

        public System.Collections.DictionaryEntry ToDictionaryEntry() 
        {
            System.Collections.DictionaryEntry d = 
                    new System.Collections.DictionaryEntry(Key,Value);
            return d;
        }

    }
}

using System;
using System.Collections;

namespace ClassComponents
{
    /// <summary>
    /// Key/value pairs kept as Lookup items in the order they were added. Keys returns a copy, so
    /// callers may remove entries while they walk the keys; a missing key reads as null.
    /// </summary>
    [Serializable()]
    public class LookupCollection
    {
        private ArrayList items = new ArrayList();

        /// <summary>
        /// Adding a key that is already there throws, as a Hashtable does.
        /// </summary>
        public void Add(object key, object value)
        {
            if (Contains(key))
                throw new ArgumentException("An item with the same key has already been added.");
            items.Add(new Lookup(key, value));
        }

        public void Remove(object key)
        {
            int i = IndexOf(key);
            if (i >= 0) items.RemoveAt(i);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool Contains(object key)
        {
            return IndexOf(key) >= 0;
        }

        public ICollection Keys
        {
            get
            {
                ArrayList keys = new ArrayList();
                foreach (Lookup item in items) keys.Add(item.Key);
                return keys;
            }
        }

        /// <summary>
        /// Setting a missing key adds it.
        /// </summary>
        public object this[object key]
        {
            get
            {
                int i = IndexOf(key);
                return i < 0 ? null : ((Lookup)items[i]).Value;
            }
            set
            {
                int i = IndexOf(key);
                if (i < 0) items.Add(new Lookup(key, value));
                else ((Lookup)items[i]).Value = value;
            }
        }

        private int IndexOf(object key)
        {
            for (int i = 0; i < items.Count; i++)
                if (Object.Equals(((Lookup)items[i]).Key, key)) return i;
            return -1;
        }
    }
}

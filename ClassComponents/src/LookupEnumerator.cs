/*
 * Walks an ArrayList by index for dictionary-style enumeration, exposing each element as a plain
 * object and, through a cast to Lookup, as a key/value entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ClassComponents
{
    public class LookupEnumerator : IDictionaryEnumerator, IEnumerator
    {
        private ArrayList items;
        // Enumerators are positioned before the first element
        // until the first MoveNext() call.
        private int index = -1;

        public LookupEnumerator(ArrayList list)
        {
            // Keeps the caller's list reference, so changes made to that list show up during
            // enumeration.
            items = list;
        }

        public bool MoveNext()
        {
            // Increments even after passing the end, so once false is returned Current keeps
            // throwing until Reset is called.
            index++;

            if (index >= items.Count)
                return false;
            else
                return true;
        }

        public void Reset()
        {
            index = -1;
        }

        public object Current
        {
            get
            {
                // Following the IEnumerator.Current definition here.
                if (index < 0 || index >= items.Count)
                    throw new InvalidOperationException();
                return items[index];
            }
        }

        public DictionaryEntry Entry
        {
            get
            {
                // Throws InvalidCastException if the element is not a Lookup; Key and Value each
                // repeat this cast and conversion.
                return ((Lookup)Current).ToDictionaryEntry();
            }
        }

        public object Key
        {
            get { return Entry.Key; }
        }

        public object Value
        {
            get { return Entry.Value; }
        }
    }
}

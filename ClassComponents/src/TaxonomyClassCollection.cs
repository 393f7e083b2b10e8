/*
 * Typed list of TaxonomyClass objects kept in a private List instead of the CollectionBase
 * storage, so add, remove, index, count and enumeration all go through that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace ClassComponents
{
	public class TaxonomyClassCollection:CollectionBase
	{
		private List<TaxonomyClass> _TaxonomyClasses;

		public TaxonomyClassCollection()
		{
            _TaxonomyClasses = new List<TaxonomyClass>();
		}

		public void Add(TaxonomyClass r)
		{
			_TaxonomyClasses.Add(r);
		}

		public void Remove(TaxonomyClass r)
		{
			_TaxonomyClasses.Remove(r);
		}

		public void RemoveAt(int index)
		{
			_TaxonomyClasses.RemoveAt(index);
		}

		public new IEnumerator GetEnumerator()
		{
			return _TaxonomyClasses.GetEnumerator();
		}

		public TaxonomyClass this[int index]
		{
			get
			{
                // A high index yields null instead of throwing; with 3 items this[3] returns null,
                // while a negative index still throws from List.
                if (index < _TaxonomyClasses.Count)
				    return _TaxonomyClasses[index];
                else
                    return null;
			}
			set
			{
                // The setter has no such guard and throws for any index outside 0..Count-1.
                _TaxonomyClasses[index] = value;
			}
		}

		public int Count
		{
            get { return _TaxonomyClasses.Count; }
		}
	}
}

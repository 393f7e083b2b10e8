using System;
using System.Collections;

namespace ClassComponents
{
	/// <summary>
	/// This is a wrapper list that encompasses all of the objects that extend the wrapper class. It
	/// helps to provide the framework for a set of information processed by the service identification.
	/// (Actor, UseCase, Action)
	/// </summary>
	public abstract class WrapperList
	{
		/// <summary>
		/// The list of wrappers
		/// </summary>
		private ArrayList wrappers = new ArrayList();

		/// <summary>
		/// Add a wrapper to the list
		/// </summary>
		protected void AddWrapper (Wrapper wrapper)
		{
			wrappers.Add(wrapper);
		}

		/// <summary>
		/// We need a general add for clients that don't know about iterator
		/// </summary>
		/// <param name="wrapper"></param>
		protected void Add (Wrapper wrapper) 
		{
			wrappers.Add(wrapper);
		}
		
		/// <summary>
		/// Remove a wrapper from list
		/// </summary>
		/// <param name="index"></param>
		protected void Remove (int index)
		{
			// An index outside the list is silently ignored.
			if (index >= 0 && index < wrappers.Count)
			{
				wrappers.RemoveAt(index);
			}
		}
	
		/// <summary>
		/// Gets the wrapper at location
		/// </summary>
		/// <param name="index"></param>
		protected Wrapper Get (int index)
		{
			Wrapper tempWrapper = null;
			// Only the upper bound is checked; a negative index reaches the ArrayList and throws.
			if (index < wrappers.Count)
			{
				tempWrapper = (Wrapper) wrappers[index];
			}
			return tempWrapper;
		}

		/// <summary>
		/// Add a wrapper at a particular index location
		/// </summary>
		/// <param name="index"></param>
		/// <param name="wrapper"></param>
		protected void Add (int index, Wrapper wrapper)
		{
			// Insert accepts 0 to Count inclusive and throws outside that range.
			wrappers.Insert(index, wrapper);
		}

		/// <summary>
		/// Change a wrapper at a particular index location
		/// </summary>
		/// <param name="index"></param>
		protected void Set (int index, Wrapper wrapper)
		{
			// No bounds check; an index outside the list throws.
			wrappers[index] = wrapper;
		}

		/// <summary>
		/// Looks for a partcular wrapper and return if found (the index) or -1
		/// </summary>
		public int IndexOf (int id)
		{
			// Linear scan that stops at the first wrapper with a matching ID, so with duplicate
			// IDs only the lowest index is found.
			int result = -1;
			int tempInt = 0;
			bool foundIt = false;
			while (!foundIt && tempInt < wrappers.Count)
			{
				// A null entry in the list throws here when its ID is read.
				Wrapper tempWrapper = (Wrapper) wrappers[tempInt];
				if (tempWrapper.ID == id)
				{
					foundIt = true;
					result = tempInt;
				}
				tempInt++;
			}
			return result;
		}

		/// <summary>
		/// Looks for a partcular wrapper and return if found (the index) or -1
		/// </summary>
		protected int IndexOf (Wrapper wrapper)
		{
			return wrappers.IndexOf(wrapper);
		}

		/// <summary>
		/// Returns the number of wrappers in the list
		/// </summary>
		public int Length ()
		{
			return wrappers.Count;
		}
	}
}

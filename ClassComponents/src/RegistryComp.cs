/*
 * Describes one registry by id, type and name, together with a list of its properties.
 */
using System;
using System.Collections.Generic;

namespace ClassComponents
{
	/// <summary>
	/// Summary description for RegistryComp.
	/// </summary>
	public class RegistryComp
	{
		private int registryID;
		private String registryType;
		private String registryName;
		/// <summary>
		/// Not created by the constructor, so Properties is null until a list is assigned; callers
		/// must set it before adding items.
		/// </summary>
		private List<RegistryPropertyComp> properties;
        
		public RegistryComp()
		{
		}

		public int RegistryID
		{
			get
			{
				return registryID;
			}
			set
			{
				registryID = value;
			}
		}
		
		public String RegistryType
		{
			get
			{
				return registryType;
			}
			set
			{
				registryType = value;
			}
		}
		
		public String RegistryName
		{
			get
			{
				return registryName;
			}
			set
			{
				registryName = value;
			}
		}

		public List<RegistryPropertyComp> Properties
		{
			get
			{
				return properties;
			}
			set
			{
				properties = value;
			}
		}

	}
}

/*
 * Data holder for one requirement record: ids for itself, its context, use case, scenario, type
 * and system, plus descriptive strings such as source, owner, stability and satisfaction notes.
 * Properties map straight to fields without checks, so a new instance has zeros, null strings and
 * DateTime.MinValue.
 */
using System;

namespace ClassComponents
{
    /// <summary>
    /// Summary description for Requirement.
    /// </summary>
    public class Requirement
    {
        private int reqID;
        private int context;
        private string domainName;
		/// <summary>
		/// Backs UseCaseID; the field and property names differ, so search for both when tracing
		/// it.
		/// </summary>
		private int useCase;
		/// <summary>
		/// Backs ScenarioID.
		/// </summary>
		private int scenario;
		/// <summary>
		/// Backs RType, a text type kept beside the numeric TypeID; the two are set independently
		/// and nothing keeps them consistent.
		/// </summary>
		private string type;
		private int typeID;
		private string description;
		private string source;
		private string rational;
		private DateTime dateCreated;
		private string owner;
		private string stability;
		private string satisfaction;
		private string dissatisfaction;
		private string supportMaterial;
		private int systemID;
		/// <summary>
		/// Backs NFRStatements, a single string rather than a list of statements.
		/// </summary>
		private string nfrstatements;
        
		public Requirement()
		{
		}

		public int ReqID
		{
			get
			{
                return reqID;
			}
			set
			{
				reqID = value;
			}
		}

		public int Context
		{
			get
			{
				return context;
			}
			set
			{
				context = value;
			}
		}

		public string DomainName
		{
			get
			{
				return domainName;
			}
			set
			{
				domainName = value;
			}
		}

		public int UseCaseID
		{
			get
			{
				return useCase;
			}
			set
			{
				useCase = value;
			}
		}

		public int ScenarioID
		{
			get
			{
				return scenario;
			}
			set
			{
				scenario = value;
			} 
		}

		public string RType
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		public int TypeID
		{
			get
			{
				return typeID;
			}
			set
			{
				typeID = value;
			}
		}

		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		public string Source
		{
			get
			{
				return source;
			}
			set
			{
				source = value;
			}
		}

		public string Rational
		{
			get
			{
				return rational;
			}
			set
			{
				rational = value;
			}
		}

		public DateTime DateCreated
		{
			get
			{
				return dateCreated;
			}
			set
			{
				dateCreated = value;
			}
		}

		public string Owner
		{
			get
			{
				return owner;
			}
			set
			{
				owner = value;
			}
		}

		public string Stability
		{
			get
			{
				return stability;
			}
			set
			{
				stability = value;
			}
		}

		public string Satisfaction
		{
			get
			{
				return satisfaction;
			}
			set
			{
				satisfaction = value;
			}
		}

		public string Dissatisfaction
		{
			get
			{
				return dissatisfaction;
			}
			set
			{
				dissatisfaction = value;
			}
		}

		public string SupportMaterial
		{
			get
			{
				return supportMaterial;
			}
			set
			{
				supportMaterial = value;
			}
		}

		public int SystemID
		{
			get
			{
				return systemID;
			}
			set
			{
				systemID = value;
			}
		}

		public string NFRStatements
		{
			get
			{
				return nfrstatements;
			}
			set
			{
				nfrstatements = value;
			}
		}
    }
}

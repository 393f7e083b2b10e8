/*
 * Holds one use case: a numeric id, its domain, and text fields for its name, actors, problem
 * statement and the other parts of a use case description. It has the same members as UseCaseComp,
 * but the two types are unrelated, so values must be copied field by field to move between them.
 */
using System;

namespace ClassComponents
{
    /// <summary>
    /// Summary description for RevisedUseCaseComp.
    /// </summary>
    public class RevisedUseCaseComp
    {
        /// <summary>
        /// Zero until set.
        /// </summary>
        private int useCaseID;
        private string domainName;
		private String useCaseName;
		/// <summary>
		/// Actors is a single string, not a collection; splitting it into separate actors is left
		/// to callers.
		/// </summary>
		private String actors;
		private String problemStmt;
		private String precis;
		private String preconditions;
		private String assumptions;
		private String successEnd;
		private String failedEnd;
		private String trigger;
		private String other;

        public RevisedUseCaseComp()
        {
        }

        public int UseCaseID
        {
            get
            {
                return useCaseID;
            }
            set
            {
                useCaseID = value;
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
    
        public String UseCaseName
		{
			get
			{
				return useCaseName;
			}
			set
			{
				useCaseName = value;
			}
		}

		public String Actors
		{
			get
			{
				return actors;
			}
			set
			{
				actors = value;
			}
		}

		public String ProblemStmt
		{
			get
			{
				return problemStmt;
			}
			set
			{
				problemStmt = value;
			}
		}

		public String Precis
		{
			get
			{
				return precis;
			}
			set
			{
				precis = value;
			}
		}

		public String Preconditions
		{
			get
			{
				return preconditions;
			}
			set
			{
				preconditions = value;
			}
		}

		public String Assumptions
		{
			get
			{
				return assumptions;
			}
			set
			{
				assumptions = value;
			}
		}

		public String SuccessEnd
		{
			get
			{
				return successEnd;
			}
			set
			{
				successEnd = value;
			}
		}

		public String FailedEnd
		{
			get
			{
				return failedEnd;
			}
			set
			{
				failedEnd = value;
			}
		}

		public String Trigger
		{
			get
			{
				return trigger;
			}
			set
			{
				trigger = value;
			}
		}

		public String Other
		{
			get
			{
				return other;
			}
			set
			{
				other = value;
			}
		}
    }
}

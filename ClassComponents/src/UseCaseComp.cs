/*
 * Data holder for one use case: a numeric id, the domain it belongs to, and text fields for its
 * name, actors, problem statement, precis, preconditions, assumptions, success and failure ends,
 * trigger and other notes. SystemComp keeps a list of these for each system. Every property stores
 * and returns its field unchanged, so null and empty strings pass straight through.
 */
using System;

namespace ClassComponents
{
    /// <summary>
    /// Summary description for UseCaseComp.
    /// </summary>
    public class UseCaseComp
    {
        /// <summary>
        /// Zero until set; nothing here assigns ids or checks that they are unique.
        /// </summary>
        private int useCaseID;
        /// <summary>
        /// Plain text name of the domain; it is not linked to any other object.
        /// </summary>
        private string domainName;
        private String useCaseName;
        /// <summary>
        /// A single string holding all actors, not a list of Actor objects.
        /// </summary>
        private String actors;
        private String problemStmt;
        private String precis;
        private String preconditions;
        private String assumptions;
        /// <summary>
        /// SuccessEnd and FailedEnd are separate free-text outcomes; neither is derived from the
        /// other.
        /// </summary>
        private String successEnd;
        private String failedEnd;
        /// <summary>
        /// Free text describing what starts the use case, stored as given.
        /// </summary>
        private String trigger;
        /// <summary>
        /// Catch-all text for anything the other fields do not cover.
        /// </summary>
        private String other;

        public UseCaseComp()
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

/*
 * Holds the names describing one actor: the domain and use case it belongs to, its own name and
 * its type, all as plain strings stored without checks. Its numeric identifier comes from the
 * Wrapper base, which starts it at UNDEFINED_ID (-1) until set.
 */
using System;

namespace ClassComponents
{
    /// <summary>
    /// Summary description for Actor.
    /// </summary>
    public class Actor : Wrapper
    {
        private string domainName;
        private string useCaseName;
        private string actorName;
        /// <summary>
        /// Declared with the System.String spelling, which is the same type as the string fields
        /// above.
        /// </summary>
        private String actorType;

        public Actor()
        {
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
        public string UseCaseName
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
        public string ActorName
        {
            get
            {
                return actorName;
            }
            set
            {
                actorName = value;
            }

        }
        public string ActorType
        {
            get
            {
                return actorType;
            }
            set
            {
                actorType = value;
            }

        }
        
    }
}

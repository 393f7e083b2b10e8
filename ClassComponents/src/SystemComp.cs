/*
 * Describes one system by id, domain, name and free-text notes, together with the list of use
 * cases that belong to it.
 */
using System.Collections.Generic;

namespace ClassComponents
{
    /// <summary>
    /// Summary description for SymstemComp.
    /// </summary>
    public class SystemComp
    {
        private int systemID;
        private string domainName;
        private string systemName;
        private string other;
        /// <summary>
        /// Left null by the constructor, so Usecases must be given a list before items are added;
        /// the setter keeps the caller's list itself, so later changes to that list show through
        /// here.
        /// </summary>
        private List<UseCaseComp> usecases;
        public SystemComp()
        {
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

        public string SystemName
        {
            get
            {
                return systemName;
            }
            set
            {
                systemName = value;
            }
        }

        public string Other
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

        public List<UseCaseComp> Usecases
        {
            get
            {
                return usecases;
            }
            set
            {
                usecases = value;
            }
        }
    }
}

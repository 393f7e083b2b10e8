/*
 * Data holder pairing an integer ID and a name with a list of SystemComp objects; nothing is
 * validated, and Systems stays null until a list is assigned.
 */
using System.Collections.Generic;

namespace ClassComponents
{
    public class DomainComp
    {
        private int domainID;

        public int DomainID
        {
            get { return domainID; }
            set { domainID = value; }
        }

        private string domainName;

        public string DomainName
        {
            get { return domainName; }
            set { domainName = value; }
        }

        private List<SystemComp> systems;

        public List<SystemComp> Systems
        {
            get { return systems; }
            set { systems = value; }
        }
    }
}

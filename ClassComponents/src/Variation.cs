/*
 * Holds one variation record: a domain name, ids for its use case, scenario, action and
 * requirement, a scenario name and a description. Its own identifier comes from the Wrapper base
 * and starts at UNDEFINED_ID (-1) until set.
 */
namespace ClassComponents
{
    /// <summary>
    /// class for variations data
    /// </summary>
    public class Variation : Wrapper
    {
        private string domainName;
        /// <summary>
        /// Backs UseCaseID; as in Requirement, the field name drops the ID suffix.
        /// </summary>
        private int useCase;
        private int scenario;
        /// <summary>
        /// Kept beside ScenarioID; nothing ties the name to the id.
        /// </summary>
        private string scenarioName;
        /// <summary>
        /// Action and requirement ids default to 0, which the class does not tell apart from a real
        /// id of 0.
        /// </summary>
        private int actionID;
        private int requirementID;
        private string description;

        public Variation()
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

        public string ScenarioName
        {
            get
            {
                return scenarioName;
            }
            set
            {
                scenarioName = value;
            }

        }

        public int ActionID
        {
            get
            {
                return actionID;
            }
            set
            {
                actionID = value;
            }

        }

        public int RequirementID
        {
            get
            {
                return requirementID;
            }
            set
            {
                requirementID = value;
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
    }
}

using System.Collections;

namespace LookupGranularity_
{
    /// <summary>
    /// Tells which attributes of a service description (children of Description in the matched
    /// services file) a part of a request is compared with.
    /// </summary>
    public class LookupGranularity
    {
        /// <summary>
        /// level is the request level ("System", "UseCase"), registryGranularity the service class
        /// that dominates the registry (GranularityManager.getRegistryGranularity) and property
        /// the part of the request. Requirements are compared with the short description and,
        /// where the registry holds services coarser than the level expects, with the long one
        /// too. An unknown property gives an empty list.
        /// </summary>
        public ArrayList GetServiceProperty(string level, string registryGranularity, string property)
        {
            ArrayList attributes = new ArrayList();
            if (property == "Precis") attributes.Add("ShortServiceDescription");
            else if (property == "ProblemStatement") attributes.Add("ServiceRationale");
            else if (property == "Assumptions") attributes.Add("Assumptions");
            else if (property == "RequirementDescription")
            {
                attributes.Add("ShortServiceDescription");
                string[] expected = new ClassComponents.GranularityMapSet().getServiceGranularityArray(level);
                if (expected != null && registryGranularity != null && registryGranularity != "Nothing"
                    && System.Array.IndexOf(expected, registryGranularity) < 0)
                    attributes.Add("LongServiceDescription");
            }
            return attributes;
        }
    }
}

using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using XMLProc;
using ClassComponents;
using DBInsert_;
using DBSelect_;

namespace PreRequest
{
    /// <summary>
    /// Class allowing the user to decide whether a PreRequest needs to be de-composed into one that
    /// will have granularity matching the notes in the Registry, or not
    /// </summary>
    public class GranularityManager
    {
        /// <summary>
        /// The level of granularity the user decided for the Service Request XML file/doc. Set when instance of
        /// this class created by the ServiceRequestForm class within the pre_request page.
        /// </summary>
        private string ServiceRequestLevel;
        /// <summary>
        /// From the Registry, determine the likely Falsh Service 'activity' the user's ServiceRequestLevel will map to.
        /// </summary>
        private string guidelineServiceGranularityFromMap;

        /// <summary>
        /// Class ID of the Registry class with the strictly highest percentage; stays 0 if no
        /// percentage is above 0.
        /// </summary>
        private int greatestPercentageClassIDInRegistry;
        private string highestServiceGranularityClassInRegistry;

        /// <summary>
        /// Obtains a handle on the PreCrawler into the Registry, provides access to GetPercentages and GetServiceClasses functions.
        /// </summary>
        private CrawlerAPI registryStatus;
        /// <summary>
        /// Built fresh in DecomposeRequired and used afterwards by
        /// ClassInRegistryDoesNotCorrespond, so that method must only run after it.
        /// </summary>
        private GranularityMapSet requestToServiceMapping;
        #region Constructor and class methods
        /// <summary>
        /// Constructor, accepting the ServiceRequestLevel user submitted via the Pre_Request web form.
        /// </summary>
        /// <param name="ServiceRequest"></param>
        public GranularityManager(string ServiceRequest)
        {
            this.ServiceRequestLevel = ServiceRequest;
            // "Nothing" is what the getters return if DecomposeRequired is never called or no
            // class scores above 0.
            this.guidelineServiceGranularityFromMap = "Nothing";
            this.greatestPercentageClassIDInRegistry = 0;
            this.highestServiceGranularityClassInRegistry = "Nothing";
        }
        /// <summary>
        /// Boolean for calling class to decide if there is some correspondance between user submitted Service Request 'activity'
        /// and the majority class 'activity' in Flashline Registry, if not we call on functions here to 'Decompose' the users request
        /// to match the general service 'activity' of the class in Flashline Registry.
        /// </summary>
        /// <returns>boolean indicating if there is a problem in granularity mapping between user submitted service request and
        /// majority class in Falsh Service Registry.</returns>
        public bool DecomposeRequired()
        {
            // Get Percentages from (PrecrawlerAPI tool)...
            registryStatus = new CrawlerAPI();
            // Each row holds a class ID in column 0 and its percentage in column 1; the ID is cast
            // to int further down.
            double[,] Percentages = registryStatus.GetPercentages();

            requestToServiceMapping = new GranularityMapSet();

            this.guidelineServiceGranularityFromMap = requestToServiceMapping.getServiceGranularity(ServiceRequestLevel);

            // Get the one with the greater percentage, then get the Service/class that it represents!!
            // More robust solution would check for two percentage 'heights of
            // equal values, and handle appropriately, but that is overall class
            // such as a DitatacollectManual or whatever.
            // This would really only occur for data that does not enter
            // registry accurately.  Data that enters perfectly, definitely has one very
            // close to 100% class 'heights' (maybe could have a 50/50 split between 2
            // majority classes - but not likely!).
            double greatestPerc = 0;
            // Only a strictly greater value replaces the current best, so on a tie the earliest
            // row wins. For example, rows {3, 40} and {6, 40} keep class 3.
            for (int i = 0; i < Percentages.GetLength(0); i++)
            {
                double curPerc = Percentages[i, 1];
                if (curPerc > greatestPerc)
                {
                    greatestPerc = curPerc;
                    this.greatestPercentageClassIDInRegistry = (int)Percentages[i, 0];
                    // This is looked up again on every new maximum, which means GetServiceClasses
                    // may be called several times per request.
                    this.highestServiceGranularityClassInRegistry = translateServiceClassID(this.greatestPercentageClassIDInRegistry);
                }
            }
            // This must run after the loop, because the comparison relies on the greatest class ID
            // the loop found.
            return ClassInRegistryDoesNotCorrespond();
        }
        /// <summary>
        /// Helper method for DecomposeRequired(), function to take majority classID and pass back 'name' of class
        /// </summary>
        /// <param name="ID">ID of the service class in the Registry with some percentage in the tree</param>
        /// <returns>The name of the class relating to 'ID'</returns>
        private string translateServiceClassID(int ID)
        {
            SortedList Services = registryStatus.GetServiceClasses();
            // IndexOfKey returns -1 for an unknown ID, and GetByIndex(-1) then throws, so every ID
            // in Percentages must be a key in the class list.
            return (string)Services.GetByIndex(Services.IndexOfKey(ID));
        }
        /// <summary>
        /// Helper method for DecomposeRequired(), compare the top level tree node (and percentage on it) to the forseen task in the first mapping phase
        /// </summary>
        /// <returns>bool indicating whether the top tree node and user submitted request does not equate</returns>
        private bool ClassInRegistryDoesNotCorrespond()
        {
            SortedList Services = registryStatus.GetServiceClasses();
            // These are the guideline class names for the requested level; each one must appear as
            // a value in the Registry class list.
            string[] GuidelineClasses = this.requestToServiceMapping.getServiceGranularityArray(ServiceRequestLevel);

            // This assumes class IDs grow with granularity, so the largest ID stands for the
            // finest guideline class; it stays 0 if the array is empty.
            int HighestServiceLevelFromArray = 0;
            for (int i = 0; i < GuidelineClasses.Length; i++)
            {
                // IndexOfValue returns -1 for an unknown name, and GetKey(-1) throws.
                int curServClassID = Convert.ToInt32(Services.GetKey(Services.IndexOfValue(GuidelineClasses[i])));
                if (curServClassID > HighestServiceLevelFromArray)
                {
                    HighestServiceLevelFromArray = curServClassID;
                }
            }
            if (!ServiceRequestLevel.Equals("UseCase_Action")) // UseCase_Action only holds Actions - so we should always return false for that, also in decompose()!
            {
                // For example, if the guideline IDs are {1, 2} and the Registry majority is 3,
                // this returns true and the request needs decomposing.
                if (this.greatestPercentageClassIDInRegistry > HighestServiceLevelFromArray)
                {
                    // Means that the user has asked for a 1(UseCase case) while the tree shows a higher level of granularity in
                    // Registry class (i.e. 2 or 3) - the calling method will need to perform some decompositoin of the request
                    // from their view of the UseCase to a lower level web service 'activity'
                    return true;
                }    
            }
            else {
                //Actions only map to 'Activity' in Service classes tree
                if (this.greatestPercentageClassIDInRegistry == 6) // 6 = 'Activity'
                {
                    // UseCase_Action ignores the guideline array and is flagged only when the
                    // majority class ID equals 6.
                    return true;
                }
            }
            return false; // Registry's top class in tree matches users requested request granularity level.
        }
        #endregion
        #region Getters
        /// <summary>
        /// Valid only after DecomposeRequired; until then it returns "Nothing".
        /// </summary>
        public string getRegistryGranularity()
        {
            return highestServiceGranularityClassInRegistry;
        }
        public string getGuidelineServiceCorrespondanceForThisRequest()
        {
            return guidelineServiceGranularityFromMap;
        }
        #endregion
    }
}

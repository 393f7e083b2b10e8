using System;
using System.Collections;

namespace ClassComponents
{
    /// <summary>
    /// Summary description for GranularityManager.
    /// </summary>

public class GranularityManager
{
    /// <summary>
    /// Compared verbatim with "UseCase_Action" in ClassInRegistryDoesNotCorrespond, so spelling and
    /// case must match exactly.
    /// </summary>
    private String ServiceRequestLevel;
    private String guidelineServiceGranularityFromMap;
    private int greatestPercentageClassIDInRegistry;
    private String highestServiceGranularityClassInRegistry;
    private CrawlerAPI registryStatus;
    private GranularityMapSet requestToServiceMapping;

    //param: String ServiceRequest is the granularity level of the service request
    //Constructor initializes local variables

    public GranularityManager(String ServiceRequest)
    {
        ServiceRequestLevel = ServiceRequest;
        // "Nothing" stays in both text fields until DecomposeRequired runs, so the two getters
        // return it if called first.
        guidelineServiceGranularityFromMap = "Nothing";
        greatestPercentageClassIDInRegistry = 0;
        highestServiceGranularityClassInRegistry = "Nothing";
    }

    //returns true if this request should be handled by running the registry crawl
    //and method calls
    //returns false if this is the smallest granularity class and we do NOT need to
    //decompose
    public bool DecomposeRequired()
    {
        //load up the current registry percentages
        registryStatus = new CrawlerAPI();
       // Each row is read as [class ID, percentage]; column 0 is cast to int and column 1 is
       // compared.
       double[,] registryServiceOUNumbers = registryStatus.GetPercentages();
       //load up the map from the text file
       requestToServiceMapping = new GranularityMapSet();

       //now call getServiceGranularity on the map to ket the level of service granularity
       //we are expecting from this request level
       //this call should return the equivalent (recommended) service level
       guidelineServiceGranularityFromMap= requestToServiceMapping.getServiceGranularity(ServiceRequestLevel);

        //now figure out the highest level class in the registry. This is so we can
        //make sure that this expected service level is present in the registry
        double greatestPercentage= 0.0;

        // Keeps the first row with the strictly greatest percentage, so ties go to the earlier
        // row. For rows {3, 40.0} and {5, 60.0} the result is ID 5. If no percentage is above 0.0,
        // the ID stays 0 and the name stays "Nothing".
        for(int i=0; i < registryServiceOUNumbers.GetLength(0); i++)//iterates over each row
        {
           double currentPercentage = registryServiceOUNumbers [i,1];
            if(currentPercentage > greatestPercentage)
            {
                greatestPercentage = currentPercentage;
                greatestPercentageClassIDInRegistry = (int)registryServiceOUNumbers[i,0];
                highestServiceGranularityClassInRegistry = translateServiceClassID( greatestPercentageClassIDInRegistry); 
            }
        }
        return(ClassInRegistryDoesNotCorrespond());
    }
     /// <summary>
     /// Looks the ID up as a key; an ID missing from the list gives index -1, which GetByIndex
     /// rejects with an exception.
     /// </summary>
     private String translateServiceClassID( int ID)
    {
        SortedList registryServiceOUList = registryStatus.GetServiceClasses();
        return((String) registryServiceOUList.GetByIndex(registryServiceOUList.IndexOfKey(ID)) );
    }
    

    //make sure that the maximum class in the registry is large enough to accomodate the
    //expected service request class

 private Boolean ClassInRegistryDoesNotCorrespond()
    {

        // Relies on registryStatus and requestToServiceMapping, which only DecomposeRequired
        // assigns, so it must run after them.
        SortedList registryServiceOUList = registryStatus.GetServiceClasses();
        String [] equivalentGranularityArray = requestToServiceMapping.getServiceGranularityArray(ServiceRequestLevel);

        //now we need to find the largest of the ids in the array

        int MaximumGranularityIDInEquivalentArray = 0;
        for(int i=0; i < equivalentGranularityArray.Length; i++)
        {
            // Reverse lookup from class name to its ID key; the largest ID among the equivalent
            // names becomes the bound.
            int temporaryID = Convert.ToInt32(registryServiceOUList.GetKey(registryServiceOUList.IndexOfValue(equivalentGranularityArray[i])) );
            if(temporaryID > MaximumGranularityIDInEquivalentArray)
            {
                MaximumGranularityIDInEquivalentArray = temporaryID;
            }
        }
        //handle the case of the use case start point- ie 2 levels above the goal level
        if(ServiceRequestLevel.Equals("UseCase_Action") == false)
        { 
            // Decompose when the registry's dominant class ID exceeds every ID the map allows,
            // e.g. bound 4 and dominant 5 gives true.
            if(greatestPercentageClassIDInRegistry > MaximumGranularityIDInEquivalentArray) 
                {
            return(true);
                }
        }
        else //must be the start level
        {
            // At the start level the equivalent array bound is not used; only this one registry
            // class ID triggers decomposition.
            if(greatestPercentageClassIDInRegistry ==  6)
            {
                return(true);
            }
        }
        return(false);
    }

//returns the highest class that is in the registry
public String getRegistryGranularity()
    {
        return(highestServiceGranularityClassInRegistry);
    }
   public String getGuidelineServiceCorrespondanceForThisRequest()
    {
        return(guidelineServiceGranularityFromMap);
    } 
}
}

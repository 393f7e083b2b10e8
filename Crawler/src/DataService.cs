namespace Crawler.DataService_
{
    /// <summary>
    /// The Crawler's data service is WSD's DataService_.CDataService over the connection "TelveVex".
    /// </summary>
    public class CDataService : global::DataService_.CDataService
    {
        public CDataService() : base("TelveVex") { }
    }
}

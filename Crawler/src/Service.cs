namespace Crawler
{
    /// <summary>
    /// A registry service as the crawl stores it (a row of crawler_services and its file in Path\Services\).
    /// </summary>
    public class Service
    {
        public int ServiceID { get; set; }
        public string Name { get; set; }
        public string ID { get; set; }
        public string FileName { get; set; }
        public string Dateupdated { get; set; }
    }

    public class ServiceCollection
    {
        private System.Collections.Generic.List<Service> _Services = new System.Collections.Generic.List<Service>();

        public void Add(Service s) { _Services.Add(s); }

        public int Count { get { return _Services.Count; } }

        public Service this[int index] { get { return _Services[index]; } }
    }
}

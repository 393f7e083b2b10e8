namespace XMLProc
{
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Reads an object of type T back from the XML file at path.
    /// </summary>
    public static class ObjectXMLSerializer<T> where T : class
    {
        public static T Load(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}

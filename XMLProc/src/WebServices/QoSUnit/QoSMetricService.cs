namespace XMLProc.WebServices.QoSUnit {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    public delegate void convertCompletedEventHandler(object sender, convertCompletedEventArgs e);
}

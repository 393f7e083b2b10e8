[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void CoarseGrainedMatchingCompletedEventHandler(object sender, CoarseGrainedMatchingCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void FineGrainedMatchingCompletedEventHandler(object sender, FineGrainedMatchingCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void RetrieveESDQueryXmlSchemaCompletedEventHandler(object sender, RetrieveESDQueryXmlSchemaCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void RetrieveMatchedServicesXmlSchemaCompletedEventHandler(object sender, RetrieveMatchedServicesXmlSchemaCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void ValidateXmlCompletedEventHandler(object sender, ValidateXmlCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void ValidateXmlESDQueryCompletedEventHandler(object sender, ValidateXmlESDQueryCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void ValidateXmlMatchedServicesCompletedEventHandler(object sender, ValidateXmlMatchedServicesCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void ValidateXmlUriCompletedEventHandler(object sender, ValidateXmlUriCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void ValidateXmlUriESDQueryCompletedEventHandler(object sender, ValidateXmlUriESDQueryCompletedEventArgs e);

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void ValidateXmlUriMatchedServicesCompletedEventHandler(object sender, ValidateXmlUriMatchedServicesCompletedEventArgs e);

namespace Request.ESDUSQLBridge
{
	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void executeQueryCompletedEventHandler(object sender, executeQueryCompletedEventArgs e);
}

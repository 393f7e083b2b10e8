// A small working stand-in for the QoS unit converter server (SOAP rpc/encoded, namespace urn:uk.ac.fenvotec.comp.qosont,
// operation convert(sourceUnit, magnitude, targetUnit) -> convertReturn), as XMLProc.WebServices.QoSUnit.UnitConverterService calls it.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace QoSConverter
{
    [WebService(Namespace = "urn:uk.ac.fenvotec.comp.qosont")]
    [WebServiceBinding(Name = "converterSoapBinding", Namespace = "urn:uk.ac.fenvotec.comp.qosont")]
    [SoapRpcService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]
    public class UnitConverterService : WebService
    {
        [WebMethod]
        [SoapRpcMethod("", RequestNamespace = "urn:uk.ac.fenvotec.comp.qosont", ResponseNamespace = "urn:uk.ac.fenvotec.comp.qosont")]
        [return: SoapElement("convertReturn")]
        public float convert(string sourceUnit, float magnitude, string targetUnit)
        {
            return (float)Units.Convert(sourceUnit, magnitude, targetUnit);
        }
    }
}

// Classes of the exchange format's XML scheme (протокол согласования цены, файл ON_PROTCEN), as the XML serializer reads them;
// only the elements and attributes the EDM mappings read.
using System.Xml.Serialization;

namespace ralraRex.EDM.Data.Models.Schemes.NegotiationProtocol
{
    [XmlRoot("Файл", Namespace = "", IsNullable = false)]
    public class Файл
    {
    }
}

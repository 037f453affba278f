// Classes of the exchange format's XML scheme (реестр сертификатов, файл SE_RSERT), as the XML serializer reads them;
// only the elements and attributes the EDM mappings read.
using System.Xml.Serialization;

namespace ralraRex.EDM.Data.Models.Schemes.CertificateRegistry
{
    [XmlRoot("Файл", Namespace = "", IsNullable = false)]
    public class Файл
    {
    }
}

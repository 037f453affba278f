// Classes of the exchange format's XML scheme (прочие документы в формате УПД), as the XML serializer reads them;
// only the elements and attributes the EDM mappings read.
using System.Xml.Serialization;

namespace ralraRex.EDM.Data.Models.Schemes.UPD
{
    [XmlRoot("Файл", Namespace = "", IsNullable = false)]
    public class Файл
    {
    }
}

// Classes of the exchange format's XML scheme (корректировочный счёт-фактура, файл ON_KORSCHFDOPPR), as the XML serializer reads them;
// only the elements and attributes the EDM mappings read.
using System.Xml.Serialization;

namespace ralraRex.EDM.Data.Models.Schemes.CorrectionInvoice
{
    [XmlRoot("Файл", Namespace = "", IsNullable = false)]
    public class Файл
    {
    }
}

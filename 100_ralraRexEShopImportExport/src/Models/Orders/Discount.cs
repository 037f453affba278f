/*
 * Maps an order discount: its name, its amount and whether the amount is already counted in the
 * total.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Orders
{
    public class Discount
    {
        [XmlElement("Наименование")]
        public string Name { get; set; }
        /// <summary>
        /// XmlSerializer parses this culture-invariantly, so the XML must use a dot as the decimal
        /// separator.
        /// </summary>
        [XmlElement("Сумма")]
        public decimal Sum { get; set; }
        [XmlElement("УчтеноВСумме")]
        public bool IsConsidered { get; set; }
    }
}

/*
 * Root of an exported orders document, carrying format and schema attributes and a list of orders.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.Orders
{
    [XmlRoot("КоммерческаяИнформация")]
    public class OrdersRoot
    {
        [XmlAttribute("ВерсияСхемы")]
        public string SchemaVersion { get; set; }

        [XmlAttribute("ДатаФормирования")]
        public string FormationDate { get; set; }

        [XmlAttribute("ФорматДаты")]
        public string DateFormat { get; set; }

        [XmlAttribute("ФорматВремени")]
        public string TimeFormat { get; set; }

        [XmlAttribute("РазделительДатаВремя")]
        public string DateTimeSeparator { get; set; }

        [XmlAttribute("ФорматСуммы")]
        public string SumFormat { get; set; }

        [XmlAttribute("ФорматКоличества")]
        public string QuantityFormat { get; set; }

        /// <summary>
        /// Each "Документ" element is deserialized directly into one Order with no wrapping array
        /// element.
        /// </summary>
        [XmlElement("Документ")]
        public List<Order> OrderList { get; set; }
    }
}

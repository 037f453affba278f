/*
 * Maps a warehouse entry: its id and the quantity held there.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    public class Store
    {
        public Store(string id, int quantity)
        {
            Id = id;
            Quantity = quantity;
        }

        /// <summary>
        /// XmlSerializer requires this parameterless constructor, since the class also declares one
        /// with parameters.
        /// </summary>
        public Store()
        {
        }

        [XmlElement("Ид")]
        public string Id { get; set; }
        [XmlElement("Количество")]
        public int Quantity { get; set; }
    }
}

/*
 * Maps a tax entry: its name and whether it is already counted in the sum.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models
{
    public class Tax
    {
        [XmlElement("Наименование")]
        public string Name { get; set; }
        [XmlElement("УчтеноВСумме")]
        public bool IsConsidered { get; set; }
    }
}

/*
 * Maps an active flag and a day count to XML attributes named active and days.
 */
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.Client.Core.Constants
{
    public class ActReturnKsfCheck
    {
        [XmlAttribute("active")]
        public bool IsActive { get; set; }

        [XmlAttribute("days")]
        public int PeriodDays { get; set; }
    }
}

/*
 * Five command priority levels, valued 1 for Highest through 5 for Lowest; the XmlEnum attributes
 * make XML serialization write each level as that numeral rather than its member name.
 */
namespace ralraRex.StockRobot.Common.Enum
{
    using System.Xml.Serialization;

    /// <seealso>
    ///    <cref>ACommandPriority</cref>
    /// </seealso>
    [System.Serializable]
    public enum ACommandPriority
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Highest = 1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Hight = 2,
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Medium = 3,
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Low = 4,
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Lowest = 5,
    }
}

/*
 * Two barcode kinds whose values equal their digit counts, 8 and 13, and serialize to XML as those
 * numerals.
 */
namespace ralraRex.StockRobot.Common.Enum
{
    using System.Xml.Serialization;

    /// <seealso>
    ///    <cref>EANType</cref>
    /// </seealso>
    [System.Serializable]
    public enum EANType
    {
        [System.Xml.Serialization.XmlEnumAttribute("8")]
        EAN8 = 8,
        [System.Xml.Serialization.XmlEnumAttribute("13")]
        EAN13 = 13,
    }
}

/*
 * Function codes 0, 1, 2 and 7, each serialized to XML as its numeral; the numbers 3 to 6 have no
 * member.
 */
namespace ralraRex.StockRobot.Consis.Enums
{
    using System.Xml.Serialization;

    /// <seealso>
    ///    <cref>FunctionCode</cref>
    /// </seealso>
    [System.Serializable]
    public enum FunctionCode
    {
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Open = 0,
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Close = 1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Debug = 2,
        [System.Xml.Serialization.XmlEnumAttribute("7")]
        DeleteResponse = 7,
    }
}

/*
 * State codes 0, 1, 2 and 6, serialized to XML as their numerals; the names and values are the
 * same as the first four members of DiagnosticResultType.
 */
namespace ralraRex.StockRobot.Common.Enum
{
    using System.Xml.Serialization;

    /// <seealso>
    ///    <cref>SMessageState</cref>
    /// </seealso>
    [System.Serializable]
    public enum SMessageState
    {
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Ready = 0,
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        NotReady = 1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        PartialFailure = 2,
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        QueueFull = 6,
    }
}

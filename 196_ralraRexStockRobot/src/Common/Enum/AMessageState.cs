/*
 * Message states numbered 0 to 5; the XmlEnum attributes make XmlSerializer write and read each
 * state as its number string, so renaming a member leaves the XML form unchanged.
 */
namespace ralraRex.StockRobot.Common.Enum
{
    /// <seealso>
    ///    <cref>AMessageState</cref>
    /// </seealso>
    [System.Serializable]
    public enum AMessageState
    {
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Progress = 0,
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        OrderInQueue = 1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        QueueFull = 2,
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Canceled = 3,
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        OrderCompleted = 4,
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        ChangeOfQuantity = 5,
    }
}

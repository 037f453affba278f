namespace ralraRex.StockRobot.Common.Enum
{
    using System.Xml.Serialization;

    /// <seealso >
    ///   <cref>IMessageState</cref>
    /// </seealso>
    [System.Serializable]
    public enum IMessageState
    {
        /// <summary>
        /// Values 0 and 1 request stock input, 2 and 3 bracket a new delivery, and 4 and 5 assign a
        /// stock location.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        StockInputRequestNewDelivery = 0,
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        StockInputRequestStockReturn = 1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        StartNewDelivery = 2,
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        EndNewDelivery = 3,
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        SetStockLocationNumberForPackAsNewDelivery = 4,
        /// <summary>
        /// Pairs with 4: new delivery versus stock return, matching the pairing in codes 0 and 1.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        SetStockLocationNumberForPackAsStockReturn = 5,
        /// <summary>
        /// Codes 6 and 7 report the outcome for a single pack.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        PackWasInput = 6,
        [System.Xml.Serialization.XmlEnumAttribute("7")]
        PackWasNotInput = 7,

        /// <summary>
        /// Синонимы кода 0 (запрос на ввод товара новой поставки): так запрос называют Rowa
        /// (StockInputArticle) и дозатор (PreliminaryMessage). В XML пишется код основного имени.
        /// </summary>
        StockInputArticle = StockInputRequestNewDelivery,
        PreliminaryMessage = StockInputRequestNewDelivery,
    }
}

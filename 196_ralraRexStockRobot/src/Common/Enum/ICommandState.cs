namespace ralraRex.StockRobot.Common.Enum
{
    using System.Xml.Serialization;

    /// <seealso>
    ///    <cref>ICommandState</cref>
    /// </seealso>
    [System.Serializable]
    public enum ICommandState
    {
        /// <summary>
        /// Code 3 is not defined. XML deserialization of "3" fails rather than mapping to a member.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        ArticleMayBeInput = 0,
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        ArticleMayNotToBeInput = 1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        ArticleMustBeInputWithExpirationDate = 2,
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        NoStockLocationNumberSet = 4,
        /// <summary>
        /// Serialized as "5", since code 3 is skipped.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        ArticleHasToGoToRefrigeratedUnit = 5,

        /// <summary>
        /// Синонимы кода 5 (товар идет в холодильник), как его называют Consis и Rowa; в XML
        /// пишется код основного имени.
        /// </summary>
        ArticleMayBeInputInRefrigerator = ArticleHasToGoToRefrigeratedUnit,
        ArticleMayBeInputWithRefrigerators = ArticleHasToGoToRefrigeratedUnit,
        /// <summary>
        /// Дозатор: товар холодильного хранения не принимается (передать в шкаф) - отказ, код 1.
        /// </summary>
        ArticleMayNotToBeInputPassCabinet = ArticleMayNotToBeInput,
    }
}

using System;

namespace ralraRex.ChainStock
{
    /// <summary>
    /// Настройки модуля "Остатки по сети" (системная опция CHAIN_STOCK_SETTINGS, XML).
    /// </summary>
    [Serializable]
    public class ChainStockSettings
    {
        /// <summary>
        /// Адрес сервиса поиска товара в сети аптек (например, http://server:8090/): на нём сервис
        /// слушает запросы, по нему кассы их отправляют.
        /// </summary>
        public string ServiceHost { get; set; }
    }
}

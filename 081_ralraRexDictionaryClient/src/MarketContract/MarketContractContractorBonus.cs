using ralraRex.MetaData.Server;
using System;

namespace ralraRex.Dictionary.Client.MarketContract
{
    /// <summary>
    /// Премия по договору поставки
    /// </summary>
    public class MarketContractContractorBonus
    {
        /// <summary>
        /// Идентификатор записи.
        /// </summary>
        [DataProperty("ID")]
        public Guid ID { get; set; }

        /// <summary>
        /// Идентификатор рыночного договора.
        /// </summary>
        [DataProperty("ID_MARKET_CONTRACT")]
        public Guid ID_MARKET_CONTRACT { get; set; }

        /// <summary>
        /// Сумма закупки, начиная с которой начисляется премия
        /// </summary>
        [DataProperty("SUM_FROM")]
        public decimal SUM_FROM { get; set; }

        /// <summary>
        /// Сумма премии
        /// </summary>
        [DataProperty("BONUS")]
        public decimal BONUS { get; set; }

        /// <summary>
        /// Дата модификации.
        /// </summary> 
        [DataProperty("DATE_MODIFIED")]
        public DateTime? DATE_MODIFIED { get; set; }

        /// <summary>
        /// Дата удаления.
        /// </summary> 
        [DataProperty("DATE_DELETED")]
        public DateTime? DATE_DELETED { get; set; }
    }
}

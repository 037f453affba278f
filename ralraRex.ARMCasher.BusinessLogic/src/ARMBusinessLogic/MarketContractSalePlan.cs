using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// План продаж товара по маркетинговому договору для аптеки: план, факт и бонус за выполнение.
    /// </summary>
    public class MarketContractSalePlan
    {
        public long ID_MARKET_CONTRACT { get; set; }

        public string CONTRACT_NAME { get; set; }

        public long ID_GOODS { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public string GOODS_NAME { get; set; }

        public DateTime DATE_FROM { get; set; }

        public DateTime DATE_TO { get; set; }

        public decimal QUANTITY_PLAN { get; set; }

        public decimal QUANTITY_FACT { get; set; }

        public decimal BONUS { get; set; }

        /// <summary>Выполнение плана, %.</summary>
        public decimal PERCENT_DONE
        {
            get { return QUANTITY_PLAN == 0 ? 0m : System.Math.Round(QUANTITY_FACT * 100m / QUANTITY_PLAN, 1); }
        }
    }
}

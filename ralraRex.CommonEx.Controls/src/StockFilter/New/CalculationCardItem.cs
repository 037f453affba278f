using System;

namespace ralraRex.CommonEx.StockFilter.New
{
    /// <summary>
    /// Строка калькуляционной карты, для которой подбираются партии сырья: товар, его единица
    /// измерения и можно ли брать аналоги (1 - да).
    /// </summary>
    [Serializable]
    public class CalculationCardItem
    {
        public long IdGoods { get; set; }

        public long IdScalingRatio { get; set; }

        public int CanConcurAnalog { get; set; }
    }
}

using System;

namespace ralraRex.ActRevaluation2.Server
{
    /// <summary>
    /// Партия с резервом: строка выборки GetLotsWithReserveVat18 (колонки названы как свойства).
    /// </summary>
    public class LotInfo
    {
        public long IdLot { get; set; }

        public Guid IdLotGlobal { get; set; }

        public string Name { get; set; }

        public string StoreName { get; set; }

        public string GoodsName { get; set; }

        public decimal QuantityReserve { get; set; }
    }
}

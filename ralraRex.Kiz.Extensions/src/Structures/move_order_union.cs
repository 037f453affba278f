using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Позиция отгрузки: SGTIN или короб
    /// </summary>
    [Serializable]
    public class move_order_union
    {
        public string sgtin { get; set; }

        public move_order_sscc_detail sscc_detail { get; set; }

        public decimal n_cost { get; set; }

        public decimal n_vat_value { get; set; }
    }
}

using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Позиция продажи
    /// </summary>
    [Serializable]
    public class retail_sale_detail
    {
        public string sgtin { get; set; }

        public string sold_part { get; set; }

        public decimal n_cost { get; set; }

        public decimal n_vat_value { get; set; }

        public decimal n_discount { get; set; }
    }
}

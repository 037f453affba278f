using System.Collections.Generic;

namespace ralraRex.Evotor.Api.Models.Transactions
{
    /// <summary>
    /// Итог отчёта и его разбивка по видам оплаты.
    /// </summary>
    public class SumsBySections
    {
        public decimal? Summ { get; set; }
        public List<Section> Sections { get; set; } = new List<Section>();
    }
}

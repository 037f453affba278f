namespace ralraRex.Evotor.Api.Models.Transactions
{
    /// <summary>
    /// Z-отчёт фискального регистратора (FPRINT_Z_REPORT): итоги продаж, возвратов, внесений и выплат.
    /// </summary>
    public class FPrintZReport : Transaction
    {
        public int? DocumentNumber { get; set; }
        public SumsBySections Sales { get; set; } = new SumsBySections();
        public SumsBySections SalesBack { get; set; } = new SumsBySections();
        public SalesQuantity QuantitySales { get; set; } = new SalesQuantity();
        public decimal? CashIn { get; set; }
        public decimal? CashOut { get; set; }
    }
}

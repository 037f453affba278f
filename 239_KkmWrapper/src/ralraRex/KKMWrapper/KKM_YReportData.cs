namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Строка Y-отчёта (суточного отчёта по налоговым группам): ставка НДС, сумма и сумма налога.
    /// </summary>
    public class KKM_YReportData
    {
        public KKM_YReportData(int taxRate, decimal sum)
        {
            TAX_RATE = taxRate;
            SUM = sum;
        }

        /// <summary>Ставка НДС, %.</summary>
        public int TAX_RATE { get; private set; }

        public string TAX_RATE_NAME
        {
            get { return string.Format("НДС {0}%", TAX_RATE); }
        }

        /// <summary>Сумма продаж с этой ставкой.</summary>
        public decimal SUM { get; private set; }

        /// <summary>Сумма налога, входящего в сумму продаж: SUM * ставка / (100 + ставка).</summary>
        public decimal SUM_TAX
        {
            get { return decimal.Round(SUM * TAX_RATE / (100 + TAX_RATE), 2, System.MidpointRounding.AwayFromZero); }
        }
    }
}

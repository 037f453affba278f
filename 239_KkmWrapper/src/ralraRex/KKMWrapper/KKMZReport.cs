/*
 * Holds Z-report totals read from a KKM as plain settable properties. An object is filled either
 * through setters after the parameterless constructor or through one of the long constructors.
 * Those constructors copy every argument as is, with no checks. The shorter one serves devices
 * where the report number equals the shift number.
 */
namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Данные Z-отчёта, прочитанные из ККМ.
    /// </summary>
    public class KKMZReport
    {
        /// <summary>
        /// Leaves every number at zero, EKLZNum at null and OFDStatus at its default value.
        /// </summary>
        public KKMZReport()
        {
        }

        /// <summary>
        /// Отчёт ККМ, в котором номер отчёта и номер смены совпадают.
        /// </summary>
        public KKMZReport(int zReportNumber, decimal notResetSum, int salesCount, int returnsCount,
            decimal cashInSum, decimal cashOutSum, decimal salesSumCash, decimal salesSumCard, decimal returnsSumCash,
            decimal returnsSumCard, decimal cashSum, decimal salesSumVAT10, decimal salesSumVAT18, decimal returnsSumVAT10,
            decimal returnsSumVAT18, string eklzNum, KKMOFDStatus ofdStatus)
            : this(zReportNumber, zReportNumber, notResetSum, salesCount, returnsCount, cashInSum, cashOutSum, salesSumCash,
                salesSumCard, returnsSumCash, returnsSumCard, cashSum, salesSumVAT10, salesSumVAT18, returnsSumVAT10,
                returnsSumVAT18, eklzNum, ofdStatus)
        {
        }

        /// <summary>
        /// Argument order matters: reportNumber comes before zReportNumber, and the sums are all
        /// decimal, so swapped arguments of the same type compile without error. Each value goes
        /// into the property of the same name.
        /// </summary>
        public KKMZReport(int reportNumber, int zReportNumber, decimal notResetSum, int salesCount, int returnsCount,
            decimal cashInSum, decimal cashOutSum, decimal salesSumCash, decimal salesSumCard, decimal returnsSumCash,
            decimal returnsSumCard, decimal cashSum, decimal salesSumVAT10, decimal salesSumVAT18, decimal returnsSumVAT10,
            decimal returnsSumVAT18, string eklzNum, KKMOFDStatus ofdStatus)
        {
            ReportNumber = reportNumber;
            ZReportNumber = zReportNumber;
            NotResetSum = notResetSum;
            SalesCount = salesCount;
            ReturnsCount = returnsCount;
            CashInSum = cashInSum;
            CashOutSum = cashOutSum;
            SalesSumCash = salesSumCash;
            SalesSumCard = salesSumCard;
            ReturnsSumCash = returnsSumCash;
            ReturnsSumCard = returnsSumCard;
            CashSum = cashSum;
            SalesSumVAT10 = salesSumVAT10;
            SalesSumVAT18 = salesSumVAT18;
            ReturnsSumVAT10 = returnsSumVAT10;
            ReturnsSumVAT18 = returnsSumVAT18;
            // Stored as given; a null or empty value is not rejected.
            EKLZNum = eklzNum;
            OFDStatus = ofdStatus;
        }

        /// <summary>Номер отчёта в ККМ.</summary>
        public int ReportNumber { get; set; }

        /// <summary>Номер смены.</summary>
        public int ZReportNumber { get; set; }

        /// <summary>Необнуляемая сумма.</summary>
        public decimal NotResetSum { get; set; }

        /// <summary>
        /// Counts are int and sums decimal, and nothing ties them together, so a report with
        /// SalesCount 0 and a nonzero SalesSumCash is accepted.
        /// </summary>
        public int SalesCount { get; set; }

        public int ReturnsCount { get; set; }

        public decimal CashInSum { get; set; }

        public decimal CashOutSum { get; set; }

        public decimal SalesSumCash { get; set; }

        public decimal SalesSumCard { get; set; }

        public decimal ReturnsSumCash { get; set; }

        public decimal ReturnsSumCard { get; set; }

        /// <summary>Наличные в денежном ящике.</summary>
        public decimal CashSum { get; set; }

        /// <summary>
        /// Sums for VAT10 and VAT18 are kept separately for sales and returns; no other rate has a
        /// property here.
        /// </summary>
        public decimal SalesSumVAT10 { get; set; }

        public decimal SalesSumVAT18 { get; set; }

        public decimal ReturnsSumVAT10 { get; set; }

        public decimal ReturnsSumVAT18 { get; set; }

        /// <summary>Заводской номер ЭКЛЗ (ФН).</summary>
        public string EKLZNum { get; set; }

        public KKMOFDStatus OFDStatus { get; set; }
    }
}

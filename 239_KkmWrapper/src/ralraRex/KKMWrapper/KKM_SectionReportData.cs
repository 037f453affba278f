namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Строка отчёта по секциям: сумма продаж секции, скидка и итог.
    /// </summary>
    public class KKM_SectionReportData
    {
        public int SECTION_NUMBER { get; set; }

        public decimal SUMM { get; set; }

        public decimal SUMM_DISCOUNT { get; set; }

        public decimal SUMM_RESULT { get; set; }
    }
}

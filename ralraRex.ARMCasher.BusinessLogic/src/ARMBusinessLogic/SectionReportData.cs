using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Строка отчёта по секциям (отделам) кассы за смену: сумма, скидка и итог секции.
    /// </summary>
    public class SectionReportData
    {
        public int SECTION_NUMBER { get; set; }

        public decimal SUMM { get; set; }

        public decimal SUMM_DISCOUNT { get; set; }

        public decimal SUMM_RESULT { get; set; }
    }
}

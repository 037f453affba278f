using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Строка отчёта по ставкам НДС кассы за смену: ставка и сумма продаж.
    /// </summary>
    public class YReportData
    {
        public int TAX_RATE { get; set; }

        public decimal SUM { get; set; }
    }
}

using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Строка отчёта по ставкам НДС кассы за смену: ставка и сумма продаж.
    /// </summary>
    public class YReportData
    {
        public decimal TAX_RATE { get; set; }

        public decimal SUM { get; set; }
    }
}

/*
 * Flags an invoice whose date lies outside the range given at construction.
 */
using System;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Не попадает в период загрузки" 
    /// </summary>
    public class DigitalInvoiceCheckPeriod : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckPeriod(bool skip, DateTime dateFrom, DateTime dateTo)
        {
            _skip = skip;
            // A start at or before the cut-off in this line becomes DateTime.MinValue, which
            // removes the lower bound. The end is kept as passed.
            _dateFrom = (dateFrom <= new DateTime(1753, 1, 1)) ? DateTime.MinValue : dateFrom;
            _dateTo = dateTo;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            // Both ends are inclusive, so a date equal to _dateFrom or _dateTo passes. A missing
            // parsed invoice gives null. Failure sets the error and returns false only with skip
            // on.
            if (_dateFrom > file.DigitalInvoice.Date || file.DigitalInvoice.Date > _dateTo)
            {
                error = "[Ошибка]. Дата накладной не попадает в переданный диапазон дат";
                if (_skip)
                    return false;
            }
            return true;
        }
        private readonly DateTime _dateFrom;
        private readonly DateTime _dateTo;
        private readonly bool _skip;
    }
}

/*
 * Flags a parsed invoice whose file has no supplier, with IdSupplier zero or negative. Failure
 * always sets the error but returns false only with skip on. A missing parsed invoice returns
 * null.
 */
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Не задан поставщик"
    /// </summary>
    public class DigitalInvoiceCheckSupplier : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckSupplier(bool skip)
        {
            _skip = skip;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            if (file.IdSupplier <= 0)
            {
                error = "[Ошибка]. Не задан поставщик";
                if (_skip)
                    return false;
            }
            return true;
        }
        private readonly bool _skip;
    }
}

/*
 * Flags an invoice that names a store code (MCode) for which no store was resolved, meaning
 * IdStoreByMCod is zero or negative.
 */
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Не найден склад, указанный в накладной" (используется в зависимости от типа шаблона накладной)
    /// </summary>
    public class DigitalInvoiceCheckStoreByMCod : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckStoreByMCod(bool skip)
        {
            _skip = skip;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            // An empty MCode passes. Failure sets the error and returns false only with skip on,
            // otherwise true. A missing parsed invoice gives null.
            if (!string.IsNullOrEmpty(file.DigitalInvoice.MCode) && file.IdStoreByMCod <= 0)
            {
                error = "[Ошибка]. Не найден склад, указанный в накладной";
                if (_skip)
                    return false;
            }
            return true;
        }
        private readonly bool _skip;
    }
}

/*
 * Rejects a file whose import status is already Imported, but only when skip is on. No error text
 * is set in any case. A missing parsed invoice yields null, and every other case yields true.
 */
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Накладная уже загружена"
    /// </summary>
    public class DigitalInvoiceCheckImported : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckImported(bool skip)
        {
            _skip = skip;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            if (file.Status == InvoiceImportStatus.EStatus.Imported && _skip)
                return false;
            return true;
        }
        private readonly bool _skip;
    }
}

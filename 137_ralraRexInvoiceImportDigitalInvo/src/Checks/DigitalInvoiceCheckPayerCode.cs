/*
 * Flags an invoice whose payer code is set but unknown for the file's supplier, using the injected
 * lookup of contractor codes by supplier id and code.
 */
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice;
using ralraRex.DigitalInvoice;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Неизвестный плательщик"
    /// </summary>
    public class DigitalInvoiceCheckPayerCode : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckPayerCode(bool skip, System.Func<long, string, List<CONTRACTOR_CODE>> getContractorCodes)
        {
            // The lookup is required up front because IsValid calls it for every parsed invoice,
            // even one with an empty payer code. Null is rejected with ArgumentNullException.
            if (getContractorCodes == null)
            {
                throw new System.ArgumentNullException("getContractorCodes");
            }
            _skip = skip;
            _getContractorCodes = getContractorCodes;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            // When the reader carries the AllowNoRecipientCode option, an unknown payer code is
            // accepted.
            var hasOption = DigitalInvoiceReaderProvider.CheckOptionAttribute(file.Reader, EDigitalInvoiceReaderOptions.AllowNoRecipientCode);
            var codes = _getContractorCodes(file.IdSupplier, file.DigitalInvoice.PayerCode);
            // Example: PayerCode "A1", the lookup returns an empty list and the option is absent,
            // so the error is set; the result is false with skip on and true otherwise. An empty
            // payer code always passes.
            if (!string.IsNullOrEmpty(file.DigitalInvoice.PayerCode) && codes.Count == 0 && !hasOption)
            {
                error = string.Format("[Ошибка]. В накладной указан неизвестный плательщик. Код плательщик '{0}'.", file.DigitalInvoice.PayerCode);
                if (_skip)
                    return false;
            }
            return true;
        }
        private readonly bool _skip;
        private readonly System.Func<long, string, List<CONTRACTOR_CODE>> _getContractorCodes;
    }
}

/*
 * Flags an invoice whose recipient code has no contractor codes for the file's supplier, unless
 * the reader allows a missing recipient code.
 */
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice;
using ralraRex.DigitalInvoice;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Неизвестный получатель"
    /// </summary>
    public class DigitalInvoiceCheckRecipientCodeUnknown : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckRecipientCodeUnknown(bool skip, System.Func<long, string, List<CONTRACTOR_CODE>> getContractorCodes)
        {
            _skip = skip;
            _getContractorCodes = getContractorCodes;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            var hasOption = DigitalInvoiceReaderProvider.CheckOptionAttribute(file.Reader, EDigitalInvoiceReaderOptions.AllowNoRecipientCode);
            // Codes that RecipientCodeUtils treats as empty pass without a lookup, so the lookup
            // runs only for a real code.
            if (!RecipientCodeUtils.IsRecipientCodeEmpty(file.DigitalInvoice.RecipientCode))
            {
                var codes = _getContractorCodes(file.IdSupplier, file.DigitalInvoice.RecipientCode);
                // Example: code "R7" with no contractor codes and the option absent sets the
                // error, returning false with skip on and true with skip off. Any returned code
                // passes here, even one for another contractor.
                if (codes.Count == 0 && !hasOption)
                {
                    error = string.Format("[Ошибка]. В накладной указан неизвестный получатель. Код получателя '{0}'.", file.DigitalInvoice.RecipientCode);
                    if (_skip)
                        return false;
                }
            }
            return true;
        }
        private readonly bool _skip;
        private readonly System.Func<long, string, List<CONTRACTOR_CODE>> _getContractorCodes;
    }
}

/*
 * Flags an invoice whose recipient code maps, for the file's supplier, to contractors that do not
 * include the recipient chosen at construction.
 */
using System.Collections.Generic;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Код получателя в накладной не совпадает с выбранным"
    /// </summary>
    public class DigitalInvoiceCheckRecipientCodeForSelectedRecipient : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckRecipientCodeForSelectedRecipient(bool skip, long idRecipient, System.Func<long, string, List<CONTRACTOR_CODE>> getContractorCodes)
        {
            // The lookup delegate is mandatory; null throws ArgumentNullException.
            if (getContractorCodes == null)
            {
                throw new System.ArgumentNullException("getContractorCodes");
            }
            _skip = skip;
            _idRecipient = idRecipient;
            _getContractorCodes = getContractorCodes;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            // Codes that RecipientCodeUtils treats as empty skip the lookup and pass.
            if (!RecipientCodeUtils.IsRecipientCodeEmpty(file.DigitalInvoice.RecipientCode))
            {
                var codes = _getContractorCodes(file.IdSupplier, file.DigitalInvoice.RecipientCode);
                // The check fails only when the lookup is non-empty, the chosen recipient is above
                // 0, and none of the codes matches it. Recipient 5 against contractors 3 and 7
                // fails, and against 3 and 5 it passes. An empty lookup passes here;
                // DigitalInvoiceCheckRecipientCodeUnknown reports that case.
                if (codes.Count > 0 && _idRecipient > 0 && !codes.Exists(c => c.ID_CONTRACTOR == _idRecipient))
                {
                    error = string.Format("[Ошибка]. Код получателя в накладной Не совпадает с выбранным. Код получателя '{0}'.", file.DigitalInvoice.RecipientCode);
                    if (_skip)
                        return false;
                }
            }
            return true;
        }
        private readonly long _idRecipient;
        private readonly System.Func<long, string, List<CONTRACTOR_CODE>> _getContractorCodes;
        private readonly bool _skip;
    }
}

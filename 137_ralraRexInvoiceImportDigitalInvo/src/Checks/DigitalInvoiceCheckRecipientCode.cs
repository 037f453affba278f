/*
 * Compares the invoice's recipient code with the code passed at construction, ignoring case under
 * the invariant culture.
 */
using System;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    /// <summary>
    /// Проверка "Код поставщика в накладной не совпадает с переданным"
    /// </summary>
    public class DigitalInvoiceCheckRecipientCode : IDigitalInvoiceCheck
    {
        public DigitalInvoiceCheckRecipientCode(bool skip, string recipientCode)
        {
            _skip = skip;
            _recipientCode = recipientCode;
        }
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;
            // An empty or null expected code turns the check off. A null invoice code against a
            // non-empty expected one fails, while "ab" against "AB" passes. Failure returns false
            // only with skip on.
            if (!string.IsNullOrEmpty(_recipientCode) && !_recipientCode.Equals(file.DigitalInvoice.RecipientCode, StringComparison.InvariantCultureIgnoreCase))
            {
                error = "[Ошибка]. Код поставщика в накладной не совпадает с переданным";
                if (_skip)
                    return false;
            }
            return true;
        }
        private readonly string _recipientCode;
        private readonly bool _skip;
    }
}

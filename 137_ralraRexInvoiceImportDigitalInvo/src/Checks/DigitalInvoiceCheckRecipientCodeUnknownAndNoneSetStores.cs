/*
 * Import check that validates an invoice's recipient code against the supplier's known contractor
 * codes and requires active stores to be set in the settings. Every problem found is collected
 * into one error string, joined with newlines. The result is null when there is no parsed invoice,
 * and false when there are errors and the check was built with skip. In every other case it
 * returns true, possibly with error text set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Common.DigitalInvoice;
using ralraRex.DigitalInvoice;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    public class DigitalInvoiceCheckRecipientCodeUnknownAndNoneSetStores : IDigitalInvoiceCheck
    {
        private readonly bool _skip;
        private readonly Func<long, string, List<CONTRACTOR_CODE>> _getContractorCodes;
        private readonly bool _setStores;
        private readonly bool checkRecipientCode;

        public DigitalInvoiceCheckRecipientCodeUnknownAndNoneSetStores(bool skip,
            Func<long, string, List<CONTRACTOR_CODE>> getContractorCodes, bool setStores, bool checkRecipientCode)
        {
            _skip = skip;
            _getContractorCodes = getContractorCodes;
            _setStores = setStores;
            this.checkRecipientCode = checkRecipientCode;
        }

        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            if (file.DigitalInvoice == null)
            {
                error = null;
                return null;
            }

            // The reader's AllowRecipientCodeEmpty option only suppresses the unknown-recipient
            // error below. An empty recipient code is governed by checkRecipientCode instead.
            bool blankRecipientCodeIgnore =
                DigitalInvoiceReaderProvider.CheckOptionAttribute(file.Reader, EDigitalInvoiceReaderOptions.AllowRecipientCodeEmpty);

            bool valueRecipientCodeWithErrors = RecipientCodeUtils.IsRecipientCodeEmpty(file.DigitalInvoice.RecipientCode);

            List<string> errors = new List<string>();
            if (valueRecipientCodeWithErrors)
            {
                if (checkRecipientCode)
                    errors.Add(string.Format("[Ошибка]. В накладной не задан код получателя."));
            }
            else
            {
                // Looks up codes through the injected delegate, using the file's supplier id and
                // the recipient code. An empty result means the recipient is unknown.
                var findedContractorCode = _getContractorCodes(file.IdSupplier, file.DigitalInvoice.RecipientCode);
                if (!findedContractorCode.Any())
                {
                    if (!blankRecipientCodeIgnore)
                        errors.Add(string.Format("[Ошибка]. В накладной указан неизвестный получатель. Код получателя '{0}'.", file.DigitalInvoice.RecipientCode));
                }


            }
            // This is checked separately from the recipient code, so it can add a second line to
            // the error.
            if (!_setStores)
            {
                errors.Add(string.Format("[Ошибка]. В настройках не заданы активные склады."));
            }
            if (errors.Any())
            {
                error = string.Join(Environment.NewLine, errors);
                // Without skip, the errors still reach the caller through error, but the method
                // returns true.
                if (_skip)
                {
                    return false;
                }
            }
            else
            {
                error = null;
            }

            return true;

        }
    }
}

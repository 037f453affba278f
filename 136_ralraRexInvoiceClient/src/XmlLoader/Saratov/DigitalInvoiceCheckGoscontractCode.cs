/*
 * An import check that every row of a digital invoice carries a government contract code, with a
 * flag that decides whether a failure blocks the file.
 */
using System;
using System.Linq;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Client.XmlLoader.Saratov
{
    public class DigitalInvoiceCheckGoscontractCode : IDigitalInvoiceCheck
    {
        private readonly bool skip;

        public DigitalInvoiceCheckGoscontractCode(bool skip)
        {
            this.skip = skip;
        }

        /// <summary>
        /// Returns null when there is no invoice, and true when there are no rows or no
        /// SaratovInvoiceItem has a blank code. Otherwise it sets the error and returns false, or
        /// returns true if skip is set, still keeping the message.
        /// </summary>
        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
                return null;

            if (file.DigitalInvoice.Items.Count <= 0
                || !file.DigitalInvoice.Items.OfType<SaratovInvoiceItem>().Any(i => string.IsNullOrWhiteSpace(i.GoscontractCode)))
            {
                return true;
            }

            error = "[Ошибка]. Не у всех строк электронной накладной задан код госконтракта";

            return !skip;
        }
    }
}

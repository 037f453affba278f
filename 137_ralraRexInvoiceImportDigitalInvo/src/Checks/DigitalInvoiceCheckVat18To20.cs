/*
 * Import check that flags invoices dated on or after StartNewRule whose items carry a supplier VAT
 * rate of exactly 18. It returns null when there is no parsed invoice, and false when the rate is
 * found and skip is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Checks
{
    public class DigitalInvoiceCheckVat18To20 : IDigitalInvoiceCheck
    {
        private readonly bool _skip;
        private static readonly DateTime StartNewRule = new DateTime(2019, 1, 1);

        public DigitalInvoiceCheckVat18To20(bool skip)
        {
            _skip = skip;
        }

        private bool ValidateItem(IEnumerable<IDigitalInvoiceItem> items)
        {
            // True only if no item's rate equals 18.
            return items.All(x => x.SupplierVat != 18m);
        }

        public bool? IsValid(DigitalInvoiceFile file, out string error)
        {
            error = null;
            if (file.DigitalInvoice == null)
            {
                return null;
            }

            // Uses the file's date, not the invoice's. Invoices with no items, or dated earlier,
            // pass without an error.
            if (file.Date >= StartNewRule && file.DigitalInvoice.Items.Count > 0)
            {
                if (!ValidateItem(file.DigitalInvoice.Items))
                {
                    error = "[Ошибка]. Накладная содержит товары с недопустимым НДС поставщика 18%";
                    if (_skip)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}

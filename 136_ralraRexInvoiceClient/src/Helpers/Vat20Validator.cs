/*
 * Checks that an invoice's item VAT rates match the rule in force on its incoming bill date, with
 * 1 January 2019 as the cutoff.
 */
using System;
using System.Linq;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Helpers
{
    class Vat20Validator
    {
        private static readonly DateTime StartNewRule = new DateTime(2019, 1, 1);

        internal bool ValidateSupplierVat(INVOICE invoice)
        {
            // Before the cutoff, the invoice passes only if no item has 20%. From the cutoff on,
            // it passes only if no item has 18%. An invoice with no items always passes.
            if (invoice.INCOMING_BILL_DATE < StartNewRule && invoice.Items.All(x => x.SUPPLIER_VAT != 20))
                return true;

            return invoice.INCOMING_BILL_DATE >= StartNewRule && invoice.Items.All(x => x.SUPPLIER_VAT != 18);
        }
    }
}

/*
 * Carries the number of invoices an import is starting with, for event subscribers.
 */
using System;
namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Args
{
    public class ImportStartedEventArgs : EventArgs
    {
        public int InvoiceCount;

        public ImportStartedEventArgs(int invoiceCount)
        {
            this.InvoiceCount = invoiceCount;
        }
    }
}

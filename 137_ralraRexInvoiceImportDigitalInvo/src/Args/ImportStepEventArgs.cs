/*
 * Event data carrying the number of the import step that has just started.
 */
using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Args
{
    public class ImportStepEventArgs : EventArgs
    {
        public int InvoiceStepCount;

        public ImportStepEventArgs(int invoiceStepCount)
        {
            InvoiceStepCount = invoiceStepCount;
        }
    }
}

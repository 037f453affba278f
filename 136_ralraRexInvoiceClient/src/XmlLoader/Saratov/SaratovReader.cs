/*
 * Registers the Saratov SST/TXT reader, which reuses the generic SST parsing and only wraps each
 * parsed row in a SaratovInvoiceItem. The rows thus get the contract-goods lookup, and the
 * contract-code check can see them.
 */
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.DigitalInvoice;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader;

namespace ralraRex.Invoice.Client.XmlLoader.Saratov
{
    [DigitalInvoiceReaderNameAttribute("SaratovSst", "Электронные накладные формата: 'SST, TXT' (Саратов Льгота)")]
    public class SaratovReader : Sst2XmlReader
    {
        public SaratovReader(ImportArgs supplier) : base(supplier)
        {
        }

        protected override void AddItems(GenericDigitalInvoice invoice, GenericDigitalInvoiceItem item)
        {
            invoice.Items.Add(new SaratovInvoiceItem(item));
        }

        /// <summary>
        /// The context data is not used; this overload adds rows the same way as the other one.
        /// </summary>
        protected override void AddItems(GenericDigitalInvoice invoice, GenericDigitalInvoiceItem item,
            ParentContextData data)
        {
            var invoiceItem = new SaratovInvoiceItem(item);
            invoice.Items.Add(invoiceItem);
        }
    }
}

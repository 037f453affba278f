/*
 * Registers an SST/TXT reader variant named "PrimorjeSst" that keeps the base parsing. It changes
 * only how each parsed item is stored: the item becomes a PrimorjeInvoiceItem tagged with the
 * supplier id from the import context.
 */
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.DigitalInvoice;

namespace ralraRex.Invoice.Client.XmlLoader.Primorje
{
    [DigitalInvoiceReaderName("PrimorjeSst", "Электронные накладные формата: 'SST, TXT' (Приморье Льгота)")]
    public class PrimorjeReader : Sst2XmlReader
    {
        public PrimorjeReader(ImportArgs supplier) : base(supplier)
        {
        }

        protected override void AddItems(ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader.GenericDigitalInvoice invoice, ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader.GenericDigitalInvoiceItem item, ParentContextData data)
        {
            var primorjeItem = new PrimorjeInvoiceItem(item);
            // The supplier id is assigned before any fill, because the item's lazy contract-goods
            // lookup reads it.
            primorjeItem.IdSupplier = data.IdSupplier;
			invoice.Items.Add(primorjeItem);
        }
    }
}

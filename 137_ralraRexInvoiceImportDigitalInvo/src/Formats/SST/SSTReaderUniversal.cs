/*
 * SST reader registered as "SST_UNIVERSAL" with the base-only option. It demands at least nine
 * fields in each header line.
 */
using ralraRex.Common.DigitalInvoice;
using ralraRex.DigitalInvoice;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.SST
{
    [DigitalInvoiceReaderName("SST_UNIVERSAL", "Электронные накладные формата: SST ПРОТЕК", Options = DigitalInvoiceReaderOptions.BaseOnly)]
    class SSTReaderUniversal : SSTReaderBase
    {
        public SSTReaderUniversal(ImportArgs pSupplier)
            : base(pSupplier)
        {
            MaxHeaderLength = 9;
        }
    }
}

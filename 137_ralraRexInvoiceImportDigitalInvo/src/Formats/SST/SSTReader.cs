/*
 * SST reader that demands at least nine semicolon-separated fields on each header line.
 */
using ralraRex.Common.DigitalInvoice;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.SST
{
    class SSTReader : SSTReaderBase
    {
        public SSTReader(ImportArgs pSupplier)
            : base(pSupplier)
        {
            MaxHeaderLength = 9;
        }
    }
}

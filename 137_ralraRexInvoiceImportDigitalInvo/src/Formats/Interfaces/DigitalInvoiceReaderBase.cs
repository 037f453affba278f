using System.Collections.Generic;

using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces
{
    /// <summary>
    /// Base of the digital-invoice readers. DigitalInvoiceReadersFactory creates a reader through its
    /// one-argument constructor with the ImportArgs of the configured loader (name and settings file);
    /// each format reads its files in Read and selects them by FileMask.
    /// </summary>
    public abstract class DigitalInvoiceReaderBase : IDigitalInvoiceReader
    {
        private readonly ImportArgs importArgs;

        protected DigitalInvoiceReaderBase(ImportArgs pSupplier)
        {
            importArgs = pSupplier;
        }

        /// <summary>
        /// Loader name and settings file path the reader was created with.
        /// </summary>
        protected ImportArgs ImportArgs
        {
            get { return importArgs; }
        }

        public abstract string FileMask { get; }

        public abstract IList<IDigitalInvoice> Read(string filePath, ParentContextData data);
    }
}

/*
 * A reader that accepts no files: its file mask is empty and both Read overloads throw
 * NotSupportedException.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces
{
    using System;
    using System.Collections.Generic;

    using ralraRex.Common.DigitalInvoice;
    using ralraRex.Common.DigitalInvoice.Interfaces;

    internal class NullDigitalInvoiceReader : DigitalInvoiceReaderBase
    {
        #region Static Fields
        /// <summary>
        /// A single shared instance, exposed through Instance and built once with
        /// default(ImportArgs).
        /// </summary>
        private static readonly NullDigitalInvoiceReader Reader = new NullDigitalInvoiceReader(default(ImportArgs));
        #endregion

        #region Constructors and Destructors
        public NullDigitalInvoiceReader(ImportArgs pSupplier)
            : base(pSupplier)
        {
        }
        #endregion

        #region Public Properties
        public override string FileMask
        {
            get
            {
                return string.Empty;
            }
        }

        public static NullDigitalInvoiceReader Instance
        {
            get { return Reader; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// This is not an override of the base Read, but it throws the same way as the override
        /// below.
        /// </summary>
        public IList<IDigitalInvoice> Read(string filePath)
        {
            throw new NotSupportedException("Загрузка электронных накладных не поддерживается.");
        }

        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
            throw new NotSupportedException("Загрузка электронных накладных не поддерживается.");
        }
        #endregion
    }
}

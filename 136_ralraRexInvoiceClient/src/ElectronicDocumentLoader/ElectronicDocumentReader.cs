/*
 * Reads an XML invoice file through the electronic document importer. It maps the result with the
 * ElectronicDocumentInvoiceMap profile into one ElectronicDocumentInvoice and returns it as a
 * single-item list.
 */
using System.Collections.Generic;
using AutoMapper;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.DigitalInvoice;
using ralraRex.EDM.Core;
using ralraRex.EDM.Core.Interfaces;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;

namespace ralraRex.Invoice.Client.ElectronicDocumentLoader
{
    /// <summary>
    /// Представляет читатель накладной для электронных документов.
    /// </summary>
    [DigitalInvoiceReaderName("ElectronicDocument", "Электронные накладные из системы электронного документооборота")]
    public class ElectronicDocumentReader : DigitalInvoiceReaderBase
    {
        #region Fields

        /// <summary>
        /// Static, so the importer and the mapper below are built once, when the type is first
        /// used, and are shared by every reader instance.
        /// </summary>
        private static readonly IEdmImporter edmImporter = new EdmFactory().CreateEdmImporter();

        private static readonly IMapper mapper = new MapperConfiguration(cfg =>
            cfg.AddProfile<ElectronicDocumentInvoiceMap>()).CreateMapper();

        #endregion

        #region Properties

        public override string FileMask
        {
            get { return "*.xml"; }
        }

        public ElectronicDocumentReader(ImportArgs pSupplier)
            : base(pSupplier)
        {

        }

        #endregion

        /// <summary>
        /// Each file yields exactly one invoice, and its items are mapped along with it.
        /// </summary>
        public override IList<IDigitalInvoice> Read(string filePath, ParentContextData data)
        {
            var incomingInvoice = edmImporter.GetIncomingInvoice(filePath);

            var invoice = mapper.Map<ElectronicDocumentInvoice>(incomingInvoice);

            return new List<IDigitalInvoice>
            {
                invoice
            };
        }
    }
        
}

/*
 * Presents one digital invoice, together with a store id and a contractor id supplied from
 * outside, as the document header that supplier data checks read. Most values are read from the
 * wrapped invoice each time a property is accessed, and nothing is copied up front. The store and
 * supplier values come only from the constructor arguments, never from the invoice. Properties
 * that this source cannot fill throw NotSupportedException, so a check that reads one of them
 * fails instead of silently getting a default.
 */
using System;
using System.Linq;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.SupplierDataCheck;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    class SupplierDataCheckEnvironmentDigitalInvoice : SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckEnvironmentDocumentDetails
    {
        /// <summary>
        /// Backs both IdSupplier and IdContractor, so the two always report the same contractor.
        /// </summary>
        private readonly long _idContractor;
        /// <summary>
        /// Backs both IdStore and IdStoreIn. There is no outgoing store for an imported invoice,
        /// which is why IdStoreOut throws.
        /// </summary>
        private readonly long _idStore;
        private readonly IDigitalInvoice _invoice;

        /// <summary>
        /// No argument is checked here. A null invoice only surfaces later, when DocumentNumber,
        /// DocumentDate, TotalSumWithVat or one of the Kiz properties is read.
        /// </summary>
        public SupplierDataCheckEnvironmentDigitalInvoice(IDigitalInvoice invoice, long idStore, long idContractor)
        {
            _invoice = invoice;
            _idStore = idStore;
            _idContractor = idContractor;
        }


        /// <summary>
        /// Источник
        /// </summary>
        public SupplierDataCheck.SupplierDataCheck.SupplierDataCheckSource Source { get { return SupplierDataCheck.SupplierDataCheck.SupplierDataCheckSource.DigitalInvoice; } }

        /// <summary>
        /// Reading this throws, so only checks that never touch StoreType can run against this
        /// environment.
        /// </summary>
        public string StoreType { get { throw new NotSupportedException("SupplierDataCheckEnvironmentDigitalInvoice doesn't support StoreType property"); } }

        /// <summary>
        /// Аптека
        /// </summary>
        public long IdStore { get { return _idStore; } }

        /// <summary>
        /// Аптека прихода
        /// </summary>
        public long IdStoreIn { get { return _idStore; } }

        /// <summary>
        /// Аптека расхода
        /// </summary>
        public long IdStoreOut { get { throw new NotSupportedException("SupplierDataCheckEnvironmentDigitalInvoice doesn't support IdStoreOut property"); } }

        /// <summary>
        /// Поставщик
        /// </summary>
        public long IdSupplier { get { return _idContractor; } }

        /// <summary>
        /// Номер документа
        /// </summary>
        public string DocumentNumber { get { return _invoice.DocumentNumber; } }

        /// <summary>
        /// Дата документа
        /// </summary>
        public DateTime DocumentDate { get { return _invoice.Date; } }

        /// <summary>
        /// Идентификатор документа
        /// </summary>
        public Guid IdInvoiceGlobal { get { throw new NotSupportedException("SupplierDataCheckEnvironmentDigitalInvoice doesn't support IdInvoiceGlobal property"); } }

        /// <summary>
        /// Идентификатор поставщика
        /// </summary>
        public long IdContractor { get { return _idContractor; } }

        /// <summary>
        /// Recomputed on every read as the sum of Quantity times SupplierPrice over all items. For
        /// example, items (3 × 10) and (1 × 5.5) give 35.5. An invoice with no items gives 0.
        /// </summary>
        public decimal TotalSumWithVat { get { return _invoice.Items.Sum(item => item.Quantity * item.SupplierPrice); } } 

        /// <summary>
        /// The properties from here to Tag that throw mark header data that a digital invoice does
        /// not carry.
        /// </summary>
        public DateTime OriginalDocumentDate { get { throw new NotSupportedException("SupplierDataCheckEnvironmentDigitalInvoice doesn't support OriginalDocumentDate property"); } }

        public Guid IdGosContract { get { throw new NotSupportedException("SupplierDataCheckEnvironmentDigitalInvoice doesn't support IdGosContract property"); } }

        public Guid IdContract { get { throw new NotSupportedException("SupplierDataCheckEnvironmentDigitalInvoice doesn't support IdContract property"); } }

        public decimal SupplierSumWithVat { get { throw new NotSupportedException("SupplierDataCheckEnvironmentDigitalInvoice doesn't support SupplierSumWithVat property"); } }

        public decimal SupplierSumVat { get { throw new NotSupportedException("SupplierDataCheckEnvironmentDigitalInvoice doesn't support SupplierSumVat property"); } }

        /// <summary>
        /// KizCode, KizCodeSup and KizAcceptionType are passed through from the invoice unchanged,
        /// and a null acceptance type stays null.
        /// </summary>
        public string KizCode { get { return _invoice.KizCode; } }

        public string KizCodeSup { get { return _invoice.KizCodeSup; } }

        public short? KizAcceptionType { get { return _invoice.KizAcceptionType; } }

        public object Tag { get { throw new NotSupportedException("SupplierDataCheckEnvironmentDigitalInvoice doesn't support Tag property"); } }

        /// <summary>
        /// Throws like the other unsupported members, so a check that depends on the agent-contract
        /// flag cannot use this environment.
        /// </summary>
        public bool IsAgentContract
        {
            get { throw new NotSupportedException("SupplierDataCheckEnvironmentDigitalInvoice doesn't support IsAgentContract property"); }
        }
    }
}

/*
 * Adapts a document entity to the supplier data check document-details contract, exposing only
 * some of its fields. Source maps the document type to a check source, while date, number, id,
 * supplier sums and the contract number (as Tag) are read straight from the entity. Every other
 * member throws NotSupportedException, so callers must read only the supported ones. The entity is
 * held for the object's lifetime and read on each access, so later changes to it show through.
 */
using ralraRex.EDM.Common.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using System;

namespace ralraRex.EDM.Core.Infrastucture
{
    public class ElectronicDocumentDetails : ISupplierDataCheckEnvironmentDocumentDetails
    {
        /// <summary>
        /// Never null after construction, and every supported getter reads from it on each call
        /// rather than caching a value.
        /// </summary>
        private readonly DocumentEntity documentEntity;

        /// <summary>
        /// Rejects a null entity up front so that none of the getters needs its own null check.
        /// </summary>
        public ElectronicDocumentDetails(DocumentEntity documentEntity)
        {
            if (documentEntity == null)
            {
                throw new ArgumentNullException("documentEntity");
            }

            this.documentEntity = documentEntity;
        }

        /// <summary>
        /// Both Nakladnaya and CorrectedInvoice give ORG, so the source alone can't tell those two
        /// types apart. Any document type not listed falls to Unknown rather than throwing.
        /// </summary>
        public SupplierDataCheckSource Source
        {
            get
            {
                switch (documentEntity.DocumentType)
                {
                    case DocumentType.UniversalTransfer:
                        return SupplierDataCheckSource.SBIS;
                    case DocumentType.Invoice:
                        return SupplierDataCheckSource.SF;
                    case DocumentType.DiadocInvoice:
                        return SupplierDataCheckSource.DiadocInvoice;
                    case DocumentType.Tovtorg:
                        return SupplierDataCheckSource.ToV;
                    case DocumentType.Nakladnaya:
                        return SupplierDataCheckSource.ORG;
                    case DocumentType.CorrectedUniversalTransfer:
                        return SupplierDataCheckSource.Bill;
                    case DocumentType.CorrectedInvoice:
                        return SupplierDataCheckSource.ORG;
                    default:
                        return SupplierDataCheckSource.Unknown;
                }
            }
        }

        /// <summary>
        /// This getter, and the store, supplier, contractor, contract and Kiz members below, throw
        /// on any read. Code that walks the interface generically must skip them for electronic
        /// documents.
        /// </summary>
        public string StoreType
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support StoreType property");
            }
        }

        public long IdStore
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support IdStore property");
            }
        }

        public long IdStoreIn
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support IdStoreIn property");
            }
        }

        public long IdStoreOut
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support IdStoreOut property");
            }
        }

        public DateTime DocumentDate
        {
            get
            {
                return documentEntity.Date;
            }
        }

        public long IdSupplier
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support IdSupplier property");
            }
        }

        public string DocumentNumber
        {
            get
            {
                return documentEntity.Number;
            }
        }

        /// <summary>
        /// A null DocumentId is reported as Guid.Empty because the property type can't hold null.
        /// </summary>
        public System.Guid IdInvoiceGlobal
        {
            get
            {
                return documentEntity.DocumentId ?? Guid.Empty;
            }
        }

        public decimal TotalSumWithVat
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support TotalSumWithVat property");
            }
        }

        public long IdContractor
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support IdContractor property");
            }
        }

        public DateTime OriginalDocumentDate
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support OriginalDocumentDate property");
            }
        }

        public Guid IdGosContract
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support IdGosContract property");
            }
        }

        public Guid IdContract
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support IdContract property");
            }
        }

        /// <summary>
        /// These two sums pass through unchanged. They are the only sums this adapter offers, since
        /// TotalSumWithVat throws.
        /// </summary>
        public decimal SupplierSumWithVat
        {
            get
            {
                return documentEntity.SupplierSumWithVat;
            }
        }

        public decimal SupplierSumVat
        {
            get
            {
                return documentEntity.SupplierSumVat;
            }
        }

        public short? KizAcceptionType 
        { 
            get 
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support KizAcceptionType property");
            }
        }
        public string KizCode
        { 
            get 
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support KizCode property");
            }
        }
        public string KizCodeSup 
        { 
            get 
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support KizCodeSup property");
            }
        }

        /// <summary>
        /// Carries the entity's contract number as an untyped object, so readers must cast it back.
        /// It is the only contract data here, since IdContract and IdGosContract throw.
        /// </summary>
        public object Tag 
        {
            get
            {
                return documentEntity.ContractNumber;
            }            
        }

        public bool IsAgentContract 
        {
            get
            {
                throw new NotSupportedException("ElectronicDocumentDetails doesn't support IsAgentContract property");
            }
        }
    }
}

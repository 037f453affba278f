/*
 * Presents a movement document to the supplier data check, reading store ids, date and totals from
 * the wrapped MOVEMENT each time a property is read. The store and the receiving store both map to
 * the movement's destination, and the sending store maps to its source. Supplier, contract,
 * invoice, Kiz, Tag and agent fields have no value here and throw NotSupportedException. Any check
 * that reads one of them therefore fails for a movement.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.Movement.BusinessObjects;
using ralraRex.SupplierDataCheck;
using System;
using System.Linq;
using ralraRex.Dictionary.Client;
using ralraRex.Interfaces;

namespace ralraRex.Movement.Client
{
    public class MovementSupplierDataCheckEnvironment : SupplierDataCheck.SupplierDataCheck.ISupplierDataCheckEnvironmentDocumentDetails
    {
        /// <summary>
        /// Held by reference, so each property reflects the document's state at the moment it is
        /// read.
        /// </summary>
        private readonly MOVEMENT _obj;

        public MovementSupplierDataCheckEnvironment(MOVEMENT obj)
        {
            _obj = obj;
        }

        #region ISupplierDataCheckEnvironment Members

        /// <summary>
        /// Always reports Movement as the source.
        /// </summary>
        public SupplierDataCheck.SupplierDataCheck.SupplierDataCheckSource Source
        {
            get { return SupplierDataCheck.SupplierDataCheck.SupplierDataCheckSource.Movement; }
        }
        /// <summary>
        /// The store type of the destination store.
        /// </summary>
        public string StoreType
        {
            get
            {
                return _obj.STORE_TO_TYPE;
            }
        }
        /// <summary>
        /// IdStore and IdStoreIn both return the destination, so checks keyed on either one see the
        /// receiving store.
        /// </summary>
        public long IdStore
        {
            get
            {
                return _obj.ID_STORE_TO;
            }
        }
        public long IdStoreIn
        {
            get
            {
                return _obj.ID_STORE_TO;
            }
        }
        /// <summary>
        /// The sending store of the movement.
        /// </summary>
        public long IdStoreOut
        {
            get
            {
                return _obj.ID_STORE_FROM;
            }
        }
        /// <summary>
        /// A movement carries no supplier, so reading this throws.
        /// </summary>
        public long IdSupplier
        {
            get
            {
                throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support IdSupplier property");
            }
        }

        public string DocumentNumber
        {
            get
            {
                throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support DocumentNumber property");
            }
        }

        /// <summary>
        /// The movement's own date. OriginalDocumentDate is not supported.
        /// </summary>
        public DateTime DocumentDate
        {
            get
            {
                return _obj.DATE;
            }
        }

        public Guid IdInvoiceGlobal
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support IdInvoiceGlobal property"); }
        }

        /// <summary>
        /// Sums quantity times sale price over the items and gives 0 for an empty list. Example: 2
        /// × 15.50 + 1 × 4 = 35.
        /// </summary>
        public decimal TotalSumWithVat
        {
            get { return _obj.Items.Sum(item => item.QUANTITY * item.PRICE_SALE); }
        }

        /// <summary>
        /// This and every member below it throw NotSupportedException when read.
        /// </summary>
        public long IdContractor
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support IdContractor property"); }
        }

        public DateTime OriginalDocumentDate
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support OriginalDocumentDate property"); }
        }

        public Guid IdGosContract
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support IdGosContract property"); }
        }

        public Guid IdContract
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support IdContract property"); }
        }

        public decimal SupplierSumWithVat
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support SupplierSumWithVat property"); }
        }

        public decimal SupplierSumVat
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support SupplierSumVat property"); }
        }

        public short? KizAcceptionType
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support KizAcceptionType property"); }
        }

        public string KizCode
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support KizCode property"); }
        }

        public string KizCodeSup
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support KizCodeSup property"); }
        }

        public object Tag
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support Tag property"); }
        }

        public bool IsAgentContract
        {
            get { throw new NotSupportedException("MovementSupplierDataCheckEnvironment doesn't support IsAgentContract property"); }
        }

        #endregion
    }
}

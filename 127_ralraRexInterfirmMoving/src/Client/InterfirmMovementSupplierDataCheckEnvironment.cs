/*
 * Adapts an INTERFIRM_MOVING document to the supplier-data-check environment interface, so that
 * supplier data checks can run against an interfirm movement. Only Source, the three store ids and
 * DocumentDate return data, and they read it from the wrapped document when they are accessed.
 * Every other member throws NotSupportedException. A check run on this environment may therefore
 * read only those five members.
 */
using ralraRex.InterfirmMoving.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.InterfirmMoving.Client
{
    public class InterfirmMovementSupplierDataCheckEnvironment : ISupplierDataCheckEnvironmentDocumentDetails
    {
        /// <summary>
        /// Wrapped movement document. Every supported property reads its value from this object
        /// when accessed, not at construction.
        /// </summary>
        private readonly INTERFIRM_MOVING _obj;

        public InterfirmMovementSupplierDataCheckEnvironment(INTERFIRM_MOVING obj)
        {
            _obj = obj;
        }

        #region Implementation of ISupplierDataCheckEnvironment

        /// <summary>
        /// Fixed tag that lets consumers know the document behind this environment is an interfirm
        /// movement.
        /// </summary>
        public SupplierDataCheckSource Source
        {
            get { return SupplierDataCheckSource.InterfirmMoving; }
        }

        /// <summary>
        /// The throwing members fail when they are read, not at construction. Creating the
        /// environment succeeds, and the exception surfaces only where a check touches one of these
        /// members.
        /// </summary>
        public string StoreType
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support StoreType property"); }
        }

        /// <summary>
        /// IdStore and IdStoreIn both return ID_STORE_TO_MAIN, so a check that uses either one sees
        /// the receiving main store.
        /// </summary>
        public long IdStore
        {
            get { return _obj.ID_STORE_TO_MAIN; }
        }

        public long IdStoreIn
        {
            get { return _obj.ID_STORE_TO_MAIN; }
        }

        /// <summary>
        /// IdStoreOut is the only member that exposes the sending main store.
        /// </summary>
        public long IdStoreOut
        {
            get { return _obj.ID_STORE_FROM_MAIN; }
        }

        public long IdSupplier
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support IdSupplier property"); }
        }

        public string DocumentNumber
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support DocumentNumber property"); }
        }

        /// <summary>
        /// DocumentDate maps to DATE. OriginalDocumentDate has no mapping and throws.
        /// </summary>
        public System.DateTime DocumentDate
        {
            get { return _obj.DATE; }
        }

        public System.Guid IdInvoiceGlobal
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support IdInvoiceGlobal property"); }
        }

        public decimal TotalSumWithVat
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support TotalSumWithVat property"); }
        }

        public long IdContractor
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support IdContractor property"); }
        }

        public System.DateTime OriginalDocumentDate
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support OriginalDocumentDate property"); }
        }

        public System.Guid IdGosContract
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support IdGosContract property"); }
        }

        public System.Guid IdContract
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support IdContract property"); }
        }

        public decimal SupplierSumWithVat
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support SupplierSumWithVat property"); }
        }

        public decimal SupplierSumVat
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support SupplierSumVat property"); }
        }

        public short? KizAcceptionType
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support KizAcceptionType property"); }
        }

        public string KizCode
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support KizCode property"); }
        }

        public string KizCodeSup
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support KizCodeSup property"); }
        }

        /// <summary>
        /// Tag throws like the other unmapped members, so no per-document state can be carried
        /// through this environment.
        /// </summary>
        public object Tag
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support Tag property"); }
        }

        /// <summary>
        /// IsAgentContract throws instead of returning false, so a check cannot treat an interfirm
        /// movement as a non-agent contract by default.
        /// </summary>
        public bool IsAgentContract
        {
            get { throw new System.NotSupportedException("InterfirmMovementSupplierDataCheckEnvironment doesn't support IsAgentContract property"); }
        }

        #endregion
    }
}

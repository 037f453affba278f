/*
 * Holds one goods line of a contract, tied by the non-nullable ID_CONTRACTS_GLOBAL and
 * ID_GOODS_GLOBAL, with nullable quantity, price, deletion and modification data.
 */
using System;
using ralraRex.Replication.Domain.MetaData;

namespace ralraRex.Replication.Domain
{

    /// <summary>
    /// Договоры: товары
    /// </summary>
    public class CONTRACTS_GOODS : IBaseRepl2Entity
    {
        public Guid ID_CONTRACTS_GOODS_GLOBAL { get; set; }
        public Guid ID_CONTRACTS_GLOBAL { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        public Nullable<decimal> QUANTITY { get; set; }
        /// <summary>
        /// PRICE is decimal here but double in CHEQUE_ITEM, so moving a value between them needs an
        /// explicit cast.
        /// </summary>
        public Nullable<decimal> PRICE { get; set; }
        public Nullable<System.DateTime> DATE_DELETED { get; set; }
        public Nullable<Guid> ID_META_USER_MODIFIED { get; set; }
        public string CONTROL_TYPE { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public string SPEC_NAME { get; set; }
        public string SPEC_PRODUCER { get; set; }
        public string SPEC_UNIT { get; set; }
        public Guid? ID_CONTRACTOR_GLOBAL { get; set; }
        public Guid? ID_PARENT { get; set; }
    }
}

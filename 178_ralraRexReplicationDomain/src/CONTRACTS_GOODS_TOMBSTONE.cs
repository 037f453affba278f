/*
 * Declares key-only shapes for the four cheque entities: the cheque id for CHEQUE and
 * CHEQUE_BUYER_INFO, the cheque id plus SEPARATE_TYPE for CHEQUE_PAYMENT, and the item id for
 * CHEQUE_ITEM.
 */
using System;

namespace ralraRex.Replication.Domain
{
    public class CHEQUE_TOMBSTONE : IBaseRepl2Entity
    {
        public Guid ID_CHEQUE_GLOBAL { get; set; }        
    }

    public class CHEQUE_BUYER_INFO_TOMBSTONE : IBaseRepl2Entity
    {
        public Guid ID_CHEQUE_GLOBAL { get; set; }        
    }

    public class CHEQUE_PAYMENT_TOMBSTONE : IBaseRepl2Entity
    {
        public Guid ID_CHEQUE_GLOBAL { get; set; }        
        public string SEPARATE_TYPE { get; set; }
    }

    public class CHEQUE_ITEM_TOMBSTONE : IBaseRepl2Entity
    {
        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }        
    }
}

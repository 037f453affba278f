/*
 * Holds one line of an interfirm movement, linked by ID_INTERFIRM_MOVING_GLOBAL, with a decimal
 * quantity, optional from and to lots, and supplier and retail amounts.
 */
namespace ralraRex.Replication.Domain
{
    using System;

    [Serializable]
    public class INTERFIRM_MOVING_ITEM : IBaseRepl2Entity
    {
        public Guid ID_INTERFIRM_MOVING_ITEM_GLOBAL { get; set; }
        public Guid ID_INTERFIRM_MOVING_GLOBAL { get; set; }
        public decimal QUANTITY { get; set; }

        public Guid? ID_LOT_FROM_GLOBAL { get; set; }
        public Guid? ID_LOT_TO_GLOBAL { get; set; }

        public decimal SUM_SUPPLIER { get; set; }
        public decimal SVAT_SUPPLIER { get; set; }
        public decimal PVAT_RETAIL { get; set; }
        public decimal VAT_RETAIL { get; set; }
    }
}

/*
 * Event for a changed line quantity: OldQuantiny keeps the value before the change, while the
 * inherited Quantity reads the item's current value when accessed. For example, a line changed
 * from 2 to 5 gives OldQuantiny 2 and Quantity 5.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Изменение количества позиции: OldQuantiny — количество до изменения.
    /// </summary>
    public class ChequeItemQtyChangeEvent : ChequeItemBEvent
    {
        public ChequeItemQtyChangeEvent(CHEQUE_ITEM item, decimal oldQuantity)
            : base(item)
        {
            OldQuantiny = oldQuantity;
        }

        public decimal OldQuantiny { get; private set; }

        public override string Description
        {
            get { return "Изменение количества позиции"; }
        }
    }
}

using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Отказ от скидки на позицию.
    /// </summary>
    public class DenyItemDiscountChooseEvent : ChequeItemBEvent
    {
        public DenyItemDiscountChooseEvent(CHEQUE_ITEM item)
            : base(item)
        {
        }

        /// <param name="position">Номер позиции в чеке (с 1).</param>
        public DenyItemDiscountChooseEvent(CHEQUE_ITEM item, ushort position)
            : base(item, position)
        {
        }

        public override string Description
        {
            get { return "Отказ от скидки на позицию"; }
        }
    }
}

using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Применение скидки к позиции.
    /// </summary>
    public class ChequeItemDiscountApplyEvent : ChequeItemBEvent
    {
        public ChequeItemDiscountApplyEvent(CHEQUE_ITEM item)
            : base(item)
        {
        }

        /// <param name="position">Номер позиции в чеке (с 1).</param>
        public ChequeItemDiscountApplyEvent(CHEQUE_ITEM item, ushort position)
            : base(item, position)
        {
        }

        public override string Description
        {
            get { return "Применение скидки к позиции"; }
        }
    }
}

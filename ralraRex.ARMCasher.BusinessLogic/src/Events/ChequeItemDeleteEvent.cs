using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Удаление позиции из чека.
    /// </summary>
    public class ChequeItemDeleteEvent : ChequeItemBEvent
    {
        public ChequeItemDeleteEvent(CHEQUE_ITEM item)
            : base(item)
        {
        }

        /// <param name="position">Номер позиции в чеке (с 1).</param>
        public ChequeItemDeleteEvent(CHEQUE_ITEM item, ushort position)
            : base(item, position)
        {
        }

        public override string Description
        {
            get { return "Удаление позиции из чека"; }
        }
    }
}

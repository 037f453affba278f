using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Добавление позиции в чек.
    /// </summary>
    public class ChequeItemAddEvent : ChequeItemBEvent
    {
        public ChequeItemAddEvent(CHEQUE_ITEM item)
            : base(item)
        {
        }

        /// <param name="position">Номер позиции в чеке (с 1).</param>
        public ChequeItemAddEvent(CHEQUE_ITEM item, ushort position)
            : base(item, position)
        {
        }

        public override string Description
        {
            get { return "Добавление позиции в чек"; }
        }
    }
}

using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Добавление товара из списка.
    /// </summary>
    public class GoodsByListAddEvent : ChequeItemBEvent
    {
        public GoodsByListAddEvent(CHEQUE_ITEM item)
            : base(item)
        {
        }

        /// <param name="position">Номер позиции в чеке (с 1).</param>
        public GoodsByListAddEvent(CHEQUE_ITEM item, ushort position)
            : base(item, position)
        {
        }

        public override string Description
        {
            get { return "Добавление товара из списка"; }
        }
    }
}

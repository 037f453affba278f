using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Добавление товара по цене.
    /// </summary>
    public class GoodsByPriceAddEvent : ChequeItemBEvent
    {
        public GoodsByPriceAddEvent(CHEQUE_ITEM item)
            : base(item)
        {
        }

        /// <param name="position">Номер позиции в чеке (с 1).</param>
        public GoodsByPriceAddEvent(CHEQUE_ITEM item, ushort position)
            : base(item, position)
        {
        }

        public override string Description
        {
            get { return "Добавление товара по цене"; }
        }
    }
}

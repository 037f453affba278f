/*
 * Signals that an item's price has been changed. The item and its optional position go to the
 * ChequeItemBEvent base.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Цена позиции изменена.
    /// </summary>
    public class ChequeItemPriceChangedEvent : ChequeItemBEvent
    {
        public ChequeItemPriceChangedEvent(CHEQUE_ITEM item)
            : base(item)
        {
        }

        /// <param name="position">Номер позиции в чеке (с 1).</param>
        public ChequeItemPriceChangedEvent(CHEQUE_ITEM item, ushort position)
            : base(item, position)
        {
        }

        /// <summary>
        /// DbName strips only the trailing Event, so the journal code is ChequeItemPriceChanged,
        /// kept apart from ChequeItemPriceChange.
        /// </summary>
        public override string Description
        {
            get { return "Цена позиции изменена"; }
        }
    }
}

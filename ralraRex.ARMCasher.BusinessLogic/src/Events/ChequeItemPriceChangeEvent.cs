/*
 * Signals a pending change to an item's price. Both constructors pass the item, and optionally its
 * position, to the ChequeItemBEvent base.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Изменение цены позиции.
    /// </summary>
    public class ChequeItemPriceChangeEvent : ChequeItemBEvent
    {
        /// <summary>
        /// The inherited DbName drops the Event suffix, so the journal code is
        /// ChequeItemPriceChange.
        /// </summary>
        public ChequeItemPriceChangeEvent(CHEQUE_ITEM item)
            : base(item)
        {
        }

        /// <param name="position">Номер позиции в чеке (с 1).</param>
        public ChequeItemPriceChangeEvent(CHEQUE_ITEM item, ushort position)
            : base(item, position)
        {
        }

        public override string Description
        {
            get { return "Изменение цены позиции"; }
        }
    }
}

/*
 * Records a product added by scanner. The constructors hand the item, and optionally its position,
 * to ChequeItemBEvent.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Добавление товара сканером.
    /// </summary>
    public class GoodsByScannerAddEvent : ChequeItemBEvent
    {
        public GoodsByScannerAddEvent(CHEQUE_ITEM item)
            : base(item)
        {
        }

        /// <param name="position">Номер позиции в чеке (с 1).</param>
        public GoodsByScannerAddEvent(CHEQUE_ITEM item, ushort position)
            : base(item, position)
        {
        }

        /// <summary>
        /// The inherited DbName removes Event from GoodsByScannerAddEvent, so the journal code is
        /// GoodsByScannerAdd.
        /// </summary>
        public override string Description
        {
            get { return "Добавление товара сканером"; }
        }
    }
}

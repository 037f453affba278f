/*
 * Event data that carries one stock detail (lot) and a quantity, used when a lot is shown.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Параметры события показа партии
    /// </summary>
    public class ShowLotEventArgs : EventArgs
    {
        public STOCK_DETAIL StockDetail { get; set; }

        public decimal Quantity { get; set; }
    }
}

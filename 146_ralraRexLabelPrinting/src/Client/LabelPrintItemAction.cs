/*
 * Holds one queued print job: an item, the action chosen for it, and the number of copies. The
 * values are set once by the constructor and exposed read-only.
 */
using System;
using ralraRex.LabelPrinting.BusinessObjects;

namespace ralraRex.LabelPrinting.Client
{
    public class LabelPrintItemAction
    {
        private LABEL_PRINT_ITEM item;
        private LABEL_PRINT_ACT action;
        /// <summary>
        /// The copy count is already capped by the scenario limit when the printing queue builds
        /// it.
        /// </summary>
        private int quantity;

        public LABEL_PRINT_ITEM Item
        {
            get { return item; }
        }
        public LABEL_PRINT_ACT Action
        {
            get { return action; }
        }
        public int Quantity
        {
            get { return quantity; }
        }
        public LabelPrintItemAction(LABEL_PRINT_ITEM item, LABEL_PRINT_ACT action, int quantity)
        {
            this.item = item;
            this.action = action;
            this.quantity = quantity;
        }
    }
}

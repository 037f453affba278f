/*
 * Carries the fields a customer display needs from a cheque and, optionally, one of its items. The
 * values are copied at construction, so later changes to the cheque do not reach the display.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.Drivers.CustomerDisplay
{
    public class CustomerDisplayInputData
    {
        public CustomerDisplayInputData() { }
        public CustomerDisplayInputData(CHEQUE_ITEM chequeItem, CHEQUE cheque)
        {
            this.ID_CHEQUE_ITEM_GLOBAL = chequeItem.ID_CHEQUE_ITEM_GLOBAL;
            this.QUANTITY = chequeItem.QUANTITY;
            this.LOT_PRICE_VAT = chequeItem.LOT_PRICE_VAT;
            this.GOODS_NAME = chequeItem.GOODS_NAME;
            this.SUMM = cheque.SUMM;
            this.SUM_DISCOUNT = cheque.SUM_DISCOUNT;
            this.Recive = cheque.Recive;
        }
        /// <summary>
        /// Total-only form: the item fields keep their defaults, so GOODS_NAME is null and QUANTITY
        /// is zero.
        /// </summary>
        public CustomerDisplayInputData(CHEQUE cheque)
        {
            this.SUMM = cheque.SUMM;
            this.SUM_DISCOUNT = cheque.SUM_DISCOUNT;
            this.Recive = cheque.Recive;
        }

        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }
        public string GOODS_NAME { get; set; }
        public decimal QUANTITY { get; set; }
        public decimal LOT_PRICE_VAT { get; set; }
        public decimal SUMM { get; set; }
        public decimal SUM_DISCOUNT { get; set; }
        public decimal Recive { get; set; }
    }
}

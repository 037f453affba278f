/*
 * Lets an item onto an internet-order cheque only if a line with the same global goods id is
 * already on it. On any other cheque the item is always accepted.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;
using System.Linq;

namespace ralraRex.ARMCasherNew.EshopOrder
{
    public static class EshopOrderValidator
    {
        public static bool ValidateOnAddChequeItem(CHEQUE_ITEM chequeItem, CHEQUE cheque)
        {
            // All is true for an empty item list, so any add to an empty internet-order cheque
            // throws. The method never returns false: a rejection is always an exception.
            if (cheque.IsEshopOrder &&
                cheque.CHEQUE_ITEMS.All(a => a.ID_GOODS_GLOBAL != chequeItem.ID_GOODS_GLOBAL))
            {
                throw new Exception($"Товар {chequeItem.GOODS_NAME} нельзя добавить, так как его нет в интернет-заказе");
            }

            return true;
        }
    }
}

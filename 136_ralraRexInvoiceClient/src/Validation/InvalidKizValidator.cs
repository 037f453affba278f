/*
 * Compares the amount covered by an item's marking codes with the item's quantity and returns a
 * "less" or "more" message pair. Both outputs are null for items without IS_KIZ or when the
 * amounts match. It is shared by the error and warning types.
 */
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    internal static class InvalidKizValidator
    {
        public static void GetMessage(INVOICE_ITEM item, out string message, out string summaryMessage)
        {
            message = null;
            summaryMessage = null;

            if (item.IS_KIZ)
            {
                // Each code counts its own QUANTITY when positive, otherwise 1: codes with
                // quantities 3, 0 and -2 give 3+1+1=5. Against an item quantity of 6 this is
                // "less"; against 4 it is "more".
                var kizSum = item.Kiz.Sum(x => x.QUANTITY > 0 ? x.QUANTITY : 1);

                if (kizSum < item.QUANTITY)
                {
                    message = SysMessage.GetMessage("INVOICE_INVALID_KIZ_VALIDATION_LESS");
                    summaryMessage = SysMessage.GetMessage("INVOICE_INVALID_KIZ_VALIDATION_LESS_S");
                }
                else if (kizSum > item.QUANTITY)
                {
                    message = SysMessage.GetMessage("INVOICE_INVALID_KIZ_VALIDATION_MORE");
                    summaryMessage = SysMessage.GetMessage("INVOICE_INVALID_KIZ_VALIDATION_MORE_S");
                }
            }
        }
    }
}

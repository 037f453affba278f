/*
 * Warns when a marked item has a KizSum below its reference quantity. The reference quantity is
 * the document quantity when the option matches a fixed text, ignoring case, and the actual
 * quantity otherwise.
 */
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Cache;

namespace ralraRex.Invoice.Client.Validation
{
    internal static class IsControlledWithSGTINValidator
    {
        public static void GetMessage(INVOICE invoice, out string message)
        {
            // The query is lazy, so it is evaluated again by each Any call below.
            var itemsSGTINControlled = invoice.Items.AsParallel().Where(x => x.IS_KIZ);

            if (itemsSGTINControlled.Any())
            {
                // Compare with ignoreCase true returns 0 on a match. For example, KizSum 4,
                // QUANTITY 5 and FACT_QTY 4 warn in document mode but not in actual mode.
                if (string.Compare(SysOptionCached.GetValue("INVOICE_CONTROL_CHK_KIZ_QUANTITY", true), "Кол-во док", true) == 0)
                {
                    if (itemsSGTINControlled.AsParallel().Any(x => x.KizSum < x.QUANTITY))
                    {
                        message = SysMessage.GetMessage("INVOICE_IS_CONTROLLED_WITH_SGTIN_VALIDATION");
                        return;
                    }
                }
                else
                {
                    if (itemsSGTINControlled.AsParallel().Any(x => x.KizSum < x.FACT_QTY))
                    {
                        message = SysMessage.GetMessage("INVOICE_IS_CONTROLLED_WITH_SGTIN_VALIDATION");
                        return;
                    }
                }
            }

            // Reached when no item is marked or all marked items are covered.
            message = null;
        }
    }
}

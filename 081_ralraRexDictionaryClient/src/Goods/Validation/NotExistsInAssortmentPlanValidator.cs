/*
 * Fetches two system messages by key, a full text and a summary variant whose key ends in _S, and
 * returns both through out parameters.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx;

namespace ralraRex.Dictionary.Client.Goods.Validation
{
    static class NotExistsInAssortmentPlanValidator
    {
        public static void GetMessage(out string message, out string summaryMessage)
        {
            message = SysMessage.GetMessage("GENERAL_NOT_EXISTS_IN_ASSORTMENT_PLAN_VALIDATION");
            summaryMessage = SysMessage.GetMessage("GENERAL_NOT_EXISTS_IN_ASSORTMENT_PLAN_VALIDATION_S");
        }
    }
}

/*
 * Shared check behind the goods error and the goods warning. A document line passes when
 * RequestObjectController.FindRequestItem finds at least one matching request line.
 */
using ralraRex.CommonEx;

using System;

namespace ralraRex.Request.Client.Validation
{
    class InvalidDocItemGoodsValidator
    {
        public static void GetMessage(IRequestDocItem checkingItem, BusinessObjects.REQUEST request, out string message, out string summaryMessage)
        {
            try
            {
                var items = RequestObjectController.FindRequestItem(request, checkingItem);

                // On a pass both out values are null. A null or empty match list sets the detail
                // text and the summary text instead.
                if (items != null && items.Length > 0)
                {
                    message = null;
                    summaryMessage = null;
                }
                else
                {
                    message = SysMessage.GetMessage("REQUEST_INVALID_DOC_ITEM_GOODS_VALIDATION");
                    summaryMessage = SysMessage.GetMessage("REQUEST_INVALID_DOC_ITEM_GOODS_VALIDATION_S");
                }
            }
            catch (NotSupportedException)
            {
                // A NotSupportedException from the lookup counts as a pass, so both messages stay
                // null.
                message = null;
                summaryMessage = null;
            }
        }
    }
}

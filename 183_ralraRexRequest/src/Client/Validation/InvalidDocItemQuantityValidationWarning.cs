/*
 * Warning raised when the document's quantities for one goods item exceed what the matching
 * request lines still have undistributed.
 */
using System.Linq;
using System.Collections.Generic;

using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;

using ralraRex.Request.BusinessObjects;

namespace ralraRex.Request.Client.Validation
{
    class InvalidDocItemQuantityValidationWarning : BaseValidationWarning
    {
        public InvalidDocItemQuantityValidationWarning(IRequestDocItem checkingItem, IRequestDoc doc, BusinessObjects.REQUEST request)
        {
            var items = RequestObjectController.FindRequestItem(request, checkingItem);

            // If there are no matching request lines, there is no quantity limit to check.
            if (items == null || items.Length == 0)
                return;

            decimal notDistributedQty = 0;

            new List<REQUEST_ITEM>(items).ForEach(item =>
                {
                    notDistributedQty += item.NOT_DISTRIBUTED_QTY;
                });

            var docItemsQty = doc.Items.Where(w => w != checkingItem && w.IdGoods == checkingItem.IdGoods).Select(s => s.Quantity).Sum();

            // The other document lines for the same goods, excluding this one by reference, plus
            // this line must not exceed the undistributed total. For example, with a limit of 10
            // and other lines totalling 4, a quantity of 5 passes and 7 warns.
            if (docItemsQty + checkingItem.Quantity <= notDistributedQty)
                return;

            var requestItemsQty = items.Select(s => s.QTY).Sum();

            // The message reports the total requested QTY, the undistributed limit, this line's
            // quantity and the other lines' quantity.
            _message = SysMessage.GetMessage("REQUEST_INVALID_DOC_ITEM_QUANTITY_VALIDATION", requestItemsQty, notDistributedQty, checkingItem.Quantity, docItemsQty);
        }
    }
}

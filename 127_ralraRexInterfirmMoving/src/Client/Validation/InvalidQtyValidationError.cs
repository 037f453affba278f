/*
 * Validates one picked lot's quantity against the request. It checks the total over all lots of
 * the same goods against the requested amount, and the lot's own quantity against what is
 * available.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidQtyValidationError : BaseSummaryValidationError
    {
        public InvalidQtyValidationError(MOVEMENT_REQUEST request, MOVEMENT_REQUEST_ITEM_LOT lotItem)
        {
            // A zero or negative quantity fails at once, and the remaining checks are skipped.
            if (lotItem.QUANTITY <= 0m)
            {
                _message = "Количество должно быть больше 0 ";
                _summaryMessage = "Для некоторых позиций указано неверное количество";
                return;
            }

            // Lots and request items are matched by ID_GOODS_GLOBAL. A lot whose goods are not in
            // the request is not checked further.
            MOVEMENT_REQUEST_ITEM requestItem = request.Items.Find(item => item.ID_GOODS_GLOBAL == lotItem.ID_GOODS_GLOBAL);
            if (requestItem == null)
            {
                return;
            }

            List<MOVEMENT_REQUEST_ITEM_LOT> goodsLots = request.LotItems.FindAll(lot => lot.ID_GOODS_GLOBAL == lotItem.ID_GOODS_GLOBAL);
            if (goodsLots.Count == 0)
            {
                return;
            }

            decimal totalQuantity = 0m;
            foreach (MOVEMENT_REQUEST_ITEM_LOT lot in goodsLots)
            {
                totalQuantity += lot.QUANTITY;
            }

            // For example, a requested quantity of 10 with lots of 6 and 5 for the same goods sums
            // to 11, so each of those lots gets the error. A lot of 4 with QUANTITY_AVAIL 3 fails
            // on its own.
            if (totalQuantity > requestItem.QUANTITY || lotItem.QUANTITY > lotItem.QUANTITY_AVAIL)
            {
                _message = "Указано неверное количество ";
                _summaryMessage = "Для некоторых позиций указано неверное количество";
            }
        }
    }
}

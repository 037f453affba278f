/*
 * Builds a validation error for one cheque line of an internet order. The message fields are
 * filled only when the configured restrictions apply to that line; otherwise they stay unset.
 * Early returns cover a missing option, an empty request, both restrictions off, goods in an
 * allowed group, and a prepayment type whose restriction is switched off. The missing-goods check
 * runs first, and if it fails the quantity check is skipped.
 */
using System;
using System.Linq;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.ARMCasherNew.Validation
{
    class InternetOrderValidationError : BaseSummaryValidationError
    {
        public InternetOrderValidationError(InternetOrderValidateOption ValidateOption, CHEQUE aCheque, CHEQUE_ITEM aItem)
        {
            if (ValidateOption is null)
                return;

            if (ValidateOption.Request.Count == 0)
                return;

            if (!ValidateOption.SysOption.DisableAddNewGoods && !ValidateOption.SysOption.DisableIncreaseQuantity)
                return;

            if (ValidateOption.GroupsEnableAddToCheque.Any(x => x.ID_GOODS == aItem.ID_GOODS))
                return;

            if (ValidateOption.Prepay == EPrepay.WithoutPrepay && !ValidateOption.SysOption.ForWithoutOnlinePrepayment)
                return;

            if (ValidateOption.Prepay == EPrepay.Online && !ValidateOption.SysOption.ForOnlinePrepayment)
                return;

            if (ValidateOption.SysOption.DisableAddNewGoods)
            {
                bool GoodsRequestExists = ValidateOption.Request.Any(x => x.ID_GOODS == aItem.ID_GOODS);
                if (!GoodsRequestExists)
                {
                    _message = "Запрет на добавление товаров, отсутствующих в заявке на заказ";
                    _summaryMessage = "Есть товар, отсутствующих в заявке на заказ";
                    return;
                }
            }

            if (ValidateOption.SysOption.DisableIncreaseQuantity)
            {
                // Sums this goods' quantity over cheque lines that have a lot, scaled by
                // Numerator/Denominator, with a zero Denominator counted at factor 1. Two lines of
                // quantity 1 at 1/2 give 1.
                decimal QuantityGoodsInCheque = aCheque.CHEQUE_ITEMS.Where(x => x.ID_GOODS == aItem.ID_GOODS && x.ID_LOT_GLOBAL != Guid.Empty)
                    .Sum(x => x.QUANTITY*(x.Denominator != 0 ? (decimal) x.Numerator/x.Denominator : 1));
                int QuantityGoodsOnRequest = ValidateOption.Request.Where(x => x.ID_GOODS == aItem.ID_GOODS).Sum(x => x.QUANTITY_REQUEST);

                // A requested total of 0 disables the check. A request of 3 against 3.5 in the
                // cheque fails.
                if (QuantityGoodsOnRequest > 0 && QuantityGoodsOnRequest < QuantityGoodsInCheque)
                {
                    _message = "Увеличение количества, больше чем в заявке, запрещено";
                    _summaryMessage = "Есть товар, количество которого больше чем в заявке";
                }
            }
  
        }
    }
}

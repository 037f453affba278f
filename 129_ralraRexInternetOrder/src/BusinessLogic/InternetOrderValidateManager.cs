/*
 * Checks one order item against the order's request under the system restrictions loaded by
 * InternetOrderValidateOption. The constructor loads all options from the database once, so one
 * manager can validate many items of the same order. Validate returns the shared empty-message
 * error object when the check passes or does not apply. It returns a new error object with a
 * message for the first rule broken.
 */
using System;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessLogic.Validation;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.InternetOrder.BusinessLogic
{
    public class InternetOrderValidateManager
    {
        public InternetOrderValidateManager(Guid aID_INTERNET_ORDER_GLOBAL)
        {
            ValidateOption = new InternetOrderValidateOption(aID_INTERNET_ORDER_GLOBAL);
            DefResult = new InternetOrderByRequestValidationError();
        }

        public InternetOrderValidateOption ValidateOption { get; set; }

        /// <summary>
        /// Empty error reused for every passing result, so callers get the same instance each time.
        /// </summary>
        private InternetOrderByRequestValidationError DefResult { get; set; }

        /// <summary>
        /// Данные для проверки
        /// </summary>
        /// <param name="aObj">заказ</param>
        /// <param name="aItem">позиция заказа</param>
        public InternetOrderByRequestValidationError Validate(INTERNET_ORDER aObj, INTERNET_ORDER_ITEM aItem)
        {
            String Msg = string.Empty;
            String MsgShort = string.Empty;

            //Заявка отсутствует
            if (this.ValidateOption.Request.Count == 0) return DefResult;

            //Нет запретов
            if (!this.ValidateOption.SysOption.DisableAddNewGoods &&
                !this.ValidateOption.SysOption.DisableIncreaseQuantity) return DefResult;

            //Нет запрет для группы
            if (this.ValidateOption.GroupsEnableAddToCheque.Any(x => x.ID_GOODS == aItem.ID_GOODS)) return DefResult;

            //Запрет для пред/пост оплаты
            if (this.ValidateOption.Prepay == EPrepay.Offline && !this.ValidateOption.SysOption.ForWithoutOnlinePrepayment)
                return DefResult;
            // Restrictions apply to online-prepaid orders only if ForOnlinePrepayment is set,
            // mirroring the offline check above.
            if (this.ValidateOption.Prepay == EPrepay.Online && !this.ValidateOption.SysOption.ForOnlinePrepayment)
                return DefResult;

            //1Запрет на добавление новых товаров
            if (this.ValidateOption.SysOption.DisableAddNewGoods)
            {
                // An item counts as requested if it links to a request line that has goods, or if
                // its internal barcode matches a non-blank barcode in the request.
                var locEnableGoodsByRequest =
                    this.ValidateOption.Request.Any(
                        x => x.ID_INTERNET_ORDER_REQUEST_ITEM == aItem.ID_INTERNET_ORDER_REQUEST_ITEM && x.ID_GOODS > 0);

                var locEnableGoodsByRequestByBc =
                    this.ValidateOption.Request.Any(
                        x => x.INTERNAL_BARCODE == aItem.INTERNAL_BARCODE && !string.IsNullOrWhiteSpace(x.INTERNAL_BARCODE));

                if (!locEnableGoodsByRequest && !locEnableGoodsByRequestByBc)
                {
                    Msg = "Запрет на добавление товаров, отсутствующих в заявке на заказ";
                    MsgShort = Msg;
                    return new InternetOrderByRequestValidationError(Msg, MsgShort);
                }
            }

            //2Запрет на увеличение количества выше, чем в заявке
            if (this.ValidateOption.SysOption.DisableIncreaseQuantity)
            {
                // Quantity in the order counts items on the same request line with the same goods
                // and an assigned lot, each scaled by NUMERATOR/DENOMINATOR (factor 1 when
                // DENOMINATOR is 0); for example, 3 units with 1/2 give 1.5.
                var locQuantityInOrder = aObj.Items
                    .Where(x => x.ID_INTERNET_ORDER_REQUEST_ITEM == aItem.ID_INTERNET_ORDER_REQUEST_ITEM)
                    .Where(x => x.ID_GOODS == aItem.ID_GOODS && x.ID_LOT_GLOBAL != Guid.Empty)
                    .Sum(x => x.QUANTITY * ((decimal)x.DENOMINATOR != 0 ? ((decimal)x.NUMERATOR / (decimal)x.DENOMINATOR) : 1));

                Int32 locQuantityInRequest = this.ValidateOption.Request
                    .Where(x => x.ID_INTERNET_ORDER_REQUEST_ITEM == aItem.ID_INTERNET_ORDER_REQUEST_ITEM)
                    .Where(x => x.ID_GOODS == aItem.ID_GOODS)
                    .Sum(x => x.QUANTITY_REQUEST);

                // A request quantity of 0 disables this check; with a request of 2, an order
                // quantity of 2.5 fails and 2 passes.
                if (locQuantityInRequest > 0 && locQuantityInRequest < locQuantityInOrder)
                {
                    Msg = "Увеличение количества, больше чем в заявке, запрещено";
                    MsgShort = Msg;
                    return new InternetOrderByRequestValidationError(Msg, MsgShort);
                }
            }

            return DefResult;
        }
    }
}

/*
 * Builds the quantity error for one unloaded item, with a negative-quantity message or a
 * not-enough-stock message; when neither condition holds, no message is set.
 */
using ralraRex.CommonEx.Base.Validation;


namespace ralraRex.RobotUnloadedItems.Validation
{
    class InvalidQtyValidationError : BaseSummaryValidationError
    {
        public InvalidQtyValidationError(ROBOT_UNLOADED_ITEM item)
            : base()
        {
            if (item.UNLOAD_QUANTITY < 0)
            {
                this._message = "Указано неверное количество товара";
                this._summaryMessage = "Для некоторых строк документа указано неверное количество товара";
            }
            else if ( (item.UNLOAD_QUANTITY + item.UNLOAD_ALL_QUANTITY - item.QUANTITY) > item.ACCESSIBLE || item.UNLOAD_QUANTITY > item.ACCESSIBLE )
            {
                // For example, with ACCESSIBLE 6, UNLOAD_ALL_QUANTITY 5, QUANTITY 3 and
                // UNLOAD_QUANTITY 5, the sum is 5+5-3=7, which exceeds 6.
                this._message = "Недостаточно товара на складе";
                this._summaryMessage = "Для некоторых строк документа указано неверное количество товара";
            }
            
        }
    }
}

/*
 * Validation error that fills its messages only for goods that are not weight-based and whose
 * quantity has a fractional part; otherwise this constructor leaves both messages unset.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using System;

namespace ralraRex.Dictionary.Client.Goods.Validation
{
    public class InvalidWeightQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidWeightQuantityValidationError(decimal quantity, bool isWeight)
        {
            if (false == isWeight)
            {
                // 验证商品是否允许数量非整数
                if (quantity != Math.Floor(quantity))
                {
                    // Example: 2.5 floors to 2, so it gets these messages, while 3.0 floors to 3
                    // and does not.
                    this._message = SysMessage.GetMessage("GENERAL_INVALID_WEIGHT_QUANTITY_VALIDATION");
                    this._summaryMessage = SysMessage.GetMessage("GENERAL_INVALID_WEIGHT_QUANTITY_VALIDATION_S");
                }
            }
        }
    }
}

/*
 * Summary error for a calculation card item whose IdScalingRatio is zero. It supplies row and
 * summary messages about the missing conversion ratio.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidScalingRatioValidationError : BaseSummaryValidationError {
        public InvalidScalingRatioValidationError(CALCULATION_CARD_ITEM item) {
            if (item.IdScalingRatio == 0) {
                _message = "Не указан коэффициент пересчета";
                _summaryMessage = "Для некоторых товаров не указан коэффициент пересчета";
            }
        }
    }
}

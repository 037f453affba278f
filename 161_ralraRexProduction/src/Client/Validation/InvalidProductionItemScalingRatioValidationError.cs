/*
 * Summary error for a production item whose IdScalingRatio is zero, reported to the user as a
 * missing unit of measure, with row and summary messages.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionItemScalingRatioValidationError : BaseSummaryValidationError {
        public InvalidProductionItemScalingRatioValidationError(PRODUCTION_ITEM item) {
            if (item.IdScalingRatio == 0) {
                _message = "Не указана единица измерения";
                _summaryMessage = "Для некоторых строк документа не указана единица измерения";
            }
        }
    }
}

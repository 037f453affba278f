/*
 * Summary error for a production calculation card item whose IdScalingRatio is zero, meaning no
 * conversion ratio is set.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionCalculationCardItemScalingRatioValidationError : BaseSummaryValidationError {
        public InvalidProductionCalculationCardItemScalingRatioValidationError(PRODUCTION_CALCULATION_CARD_ITEM item, bool addItemText) {
            string t = string.Empty;
            // Unlike the lot errors, the summary message here also gets the ItemText prefix, so
            // the summary text differs from item to item when addItemText is true.
            if (addItemText)
                t = ((IValidatableItem)item).ItemText + ": ";

            if (item.IdScalingRatio == 0) {
                _message = t + "Не указан коэффициент пересчета";
                _summaryMessage = t + "Для некоторых строк калькуляционной карточки не указан коэфициент пересчета";
            }
        }
    }
}

/*
 * Summary error for a lot whose unit differs from its component's unit. For components not sold by
 * weight, it also fires when the numerator or denominator differs.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionItemLotScalingRatioValidationError : BaseSummaryValidationError {
        public InvalidProductionItemLotScalingRatioValidationError(PRODUCTION_ITEM_LOT lot, PRODUCTION_CALCULATION_CARD_ITEM cci, bool addItemText) {
            string t = string.Empty;
            if (addItemText)
                t = ((IValidatableItem)lot).ItemText + ": ";

            // The ItemText prefix is computed above, but a lot with no component returns here
            // without any message.
            if (cci == null)
                return;

            bool w = cci.IsWeight;
            bool snd = cci.Numerator == lot.Numerator && cci.Denominator == lot.Denominator;

            bool u = cci.IdUnit == lot.IdUnit;

            // The unit must always match. The ratio is compared only for non-weight components, so
            // a weight component with the same unit and a different ratio passes.
            if (!u || (!w && !snd)) {
                _message = t + "Единица измерения либо коэффициент пересчета отличаются от указанных в компоненте калькуляционной карточки";
                _summaryMessage = "Некоторые партии подобраны неправильно";
            }
        }
    }
}

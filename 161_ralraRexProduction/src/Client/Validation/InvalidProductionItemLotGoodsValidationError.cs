/*
 * Checks that a lot's goods fit the calculation card component it was picked for. Substitutes are
 * allowed according to the component's CanConcurAnalog mode.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidProductionItemLotGoodsValidationError : BaseSummaryValidationError {
        public InvalidProductionItemLotGoodsValidationError(PRODUCTION_ITEM_LOT lot, PRODUCTION_ITEM pi, PRODUCTION_CALCULATION_CARD_ITEM cci, bool addItemText) {
            string t = string.Empty;
            // With no component there is nothing to compare against, so the method returns before
            // setting any message.
            if (cci == null)
                return;
            if (addItemText)
                t = ((IValidatableItem)lot).ItemText + ": ";

            int cca = cci.CanConcurAnalog;
            bool g = cci.IdGoods == lot.IdGoods;
            bool gc = cci.IdGoodsClassifier == lot.IdGoodsClassifier;
            bool tn = cci.IdTradeName == lot.IdTradeName;

            // Identical goods always pass. Otherwise the mode decides which match is enough:
            // SameGoodsClassifier accepts the same classifier, TradeNameOnly accepts the same
            // trade name, and TradeNameAndGoodsClassifier accepts either. A mode outside these
            // four sets no message.
            if (cca == (int)EGoodsAnalogType.None && !g
                || cca == (int)EGoodsAnalogType.SameGoodsClassifier && (!g && !gc)
                || cca == (int)EGoodsAnalogType.TradeNameOnly && (!g && !tn)
                || cca == (int)EGoodsAnalogType.TradeNameAndGoodsClassifier && (!g && !gc && !tn)
                ) {
                _message = t + "Товар отличается от товара, указанного в компоненте калькуляционной карточки и не является его аналогом и не подходит по ТРН";
                _summaryMessage = "Некоторые партии подобраны неправильно";
            }
        }
    }
}

/*
 * Validation error built for a production lot that is tied to no calculation card component. It
 * carries a per-lot message and a summary message shared by all such lots.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client {
    internal class InvalidProductionItemLotCalculationCardItem : SummaryValidationError {
        public InvalidProductionItemLotCalculationCardItem(PRODUCTION_ITEM_LOT lot, PRODUCTION_CALCULATION_CARD_ITEM cci, bool addItemText) {
            string t = string.Empty;
            // The lot's ItemText is added as a prefix so that the message names the lot when
            // several are listed together.
            if (addItemText)
                t = ((IValidatableItem)lot).ItemText + ": ";

            // When cci is not null, neither message is assigned, so a lot that belongs to a
            // component yields an error with no text.
            if (cci == null) {
                _message = t + "Партия не принадлежит ни к какому компоненту КК";
                _summaryMessage = "Некоторые партии не принадлежат ни к какому компоненту калькуляционной карточки";
            }
        }

        private readonly string _message;
        public override string Message {
            get {
                return _message;
            }
        }

        private readonly string _summaryMessage;
        public override string SummaryMessage {
            get {
                return _summaryMessage;
            }
        }
    }
}

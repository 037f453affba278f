/*
 * Summary error for an item whose OriginalCost and Cost are both non-zero and differ.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.Client.Validation {
    internal class InvalidItemCostValidationError : BaseSummaryValidationError {
        public InvalidItemCostValidationError(PRODUCTION_ITEM item) {
            // A zero on either side is not compared at all. For example, 0 against 120 passes,
            // while 100 against 120 produces both messages.
            if (item.OriginalCost == 0) {
                return;
            }
            if (item.Cost == 0) {
                return;
            }
            if (item.OriginalCost != item.Cost) {
                _message = "Себестоимость строки документа не совпадает себестоимостью по партиям";
                _summaryMessage = "Для некоторых строк документа себестоимость не совпадает с себестоимостью по партиям";
            }
        }
    }
}

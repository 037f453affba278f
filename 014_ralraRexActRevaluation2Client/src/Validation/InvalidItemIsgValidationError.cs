/*
 * Checks that an act line's ISG value equals the ISG on the matching item of the act's ISG
 * revaluation request. The request comes from RevaluationIsgRequestCache. The item is looked up by
 * goods, series, best-before date and lot global id.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
    /// <summary>
    /// Ошибка переоценки по ИСГ, значение ИСГ в строке не совпадает с заявкой
    /// </summary>
    internal class InvalidItemIsgValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="item"></param>
        /// <param name="cache"></param>
        public InvalidItemIsgValidationError(ACT_REVALUATION2 obj, ACT_REVALUATION2_ITEM item, RevaluationIsgRequestCache cache)
        {
            if (obj.ID_REVALUATION_REQUEST == 0)
                return;

            if (obj.REQUEST_TYPE != "ISG")
                return;

            RevaluationRequest.BusinessObjects.RevaluationIsgRequest request = cache.Get(obj.ID_REVALUATION_REQUEST);
            if (request == null)
                return;

            RevaluationRequest.BusinessObjects.RevaluationIsgRequestItem requestItem = request.GetItem(item.ID_GOODS, item.SERIES, item.BEST_BEFORE, item.ID_LOT_GLOBAL);
            // When the line has no matching request item, this check stays silent.
            // InvalidRequestIsgItemValidationError reports that case.
            if (requestItem == null)
                return;
            // Both messages are set only for an item that exists in the request and whose ISG
            // differs from the line's ISG.
            if (requestItem.Isg == item.ISG)
                return;

            _message = "Значение ИСГ в строке документа не соответствует значению ИСГ в заявке";
            _summaryMessage = "Значение ИСГ для некоторых строк документа не соответствует значению ИСГ в заявке";
        }
    }
}

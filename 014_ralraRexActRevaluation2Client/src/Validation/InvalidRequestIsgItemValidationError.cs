/*
 * Flags an act line whose goods are absent from the act's ISG revaluation request. It uses the
 * same guards as the other ISG checks: a request id is set, the type is "ISG", and the request is
 * found in the cache. After that, request.GetItem looks the line up by goods, series, best-before
 * date and lot global id.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
    /// <summary>
    /// Ошибка переоценки по ИСГ, нет такого товара в заявке
    /// </summary>
    internal class InvalidRequestIsgItemValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="item"></param>
        /// <param name="cache"></param>
        public InvalidRequestIsgItemValidationError(ACT_REVALUATION2 obj, ACT_REVALUATION2_ITEM item, RevaluationIsgRequestCache cache)
        {
            if (obj.ID_REVALUATION_REQUEST == 0)
                return;

            if (obj.REQUEST_TYPE != "ISG")
                return;

            RevaluationRequest.BusinessObjects.RevaluationIsgRequest request = cache.Get(obj.ID_REVALUATION_REQUEST);
            if (request == null)
                return;

            RevaluationRequest.BusinessObjects.RevaluationIsgRequestItem requestItem = request.GetItem(item.ID_GOODS, item.SERIES, item.BEST_BEFORE, item.ID_LOT_GLOBAL);
            // A found item passes here. Comparing ISG values on found items is left to
            // InvalidItemIsgValidationError, so the two checks never fire for the same line.
            if (requestItem != null)
                return;

            _message = "Товар отсутствует в заявке на переоценку по ИСГ";
            _summaryMessage = "Некоторые товары отсутствуют в заявке на переоценку по ИСГ";
        }
    }
}

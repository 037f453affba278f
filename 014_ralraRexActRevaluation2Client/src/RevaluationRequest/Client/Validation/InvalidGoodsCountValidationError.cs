/*
 * Sets its message only when the request has no items, so any request with at least one item
 * produces no message.
 */
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client.Validation
{
    /// <summary>
    /// Проверка на количеств позиций в заявке
    /// </summary>
    internal class InvalidGoodsCountValidationError : BaseValidationError
    {
        public InvalidGoodsCountValidationError(BusinessObjects.RevaluationRequest request)
        {
            if (request.Items.Count == 0)
                _message = "Не задан список товаров для переоценки";
        }
    }
}

/*
 * Raises a document-level error when the act refers to an ISG-type revaluation request that
 * RevaluationIsgRequestCache.Get does not return.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
    /// <summary>
    /// Ошибка переоценки по ИСГ, указана несуществующая заявка
    /// </summary>
    internal class IsgRequestNotFoundValidationError : BaseValidationError
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="cache"></param>
        public IsgRequestNotFoundValidationError(ACT_REVALUATION2 obj, RevaluationIsgRequestCache cache)
        {
            if (obj.ID_REVALUATION_REQUEST == 0)
                return;

            if (obj.REQUEST_TYPE != "ISG")
                return;

            RevaluationRequest.BusinessObjects.RevaluationIsgRequest request = cache.Get(obj.ID_REVALUATION_REQUEST);
            // The other ISG checks return early on a null request. That makes this class the one
            // that reports a missing request.
            if (request != null)
                return;

            _message = "Заявка на переоценку по ИСГ не найдена";
        }
    }
}

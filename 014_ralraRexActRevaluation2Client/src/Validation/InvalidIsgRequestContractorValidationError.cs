/*
 * Raises a document-level error when the act refers to an ISG-type revaluation request whose
 * contractor, fetched through RevaluationIsgRequestCache, differs from the act's contractor.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
    /// <summary>
    /// Ошибка переоценки по ИСГ, указаная заявка не для этого склада
    /// </summary>
    internal class InvalidIsgRequestContractorValidationError : BaseValidationError
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="cache"></param>
        public InvalidIsgRequestContractorValidationError(ACT_REVALUATION2 obj, RevaluationIsgRequestCache cache)
        {
            if (obj.ID_REVALUATION_REQUEST == 0)
                return;

            // Only requests of type "ISG" are checked here. Any other type leaves the error
            // without a message.
            if (obj.REQUEST_TYPE != "ISG")
                return;

            RevaluationRequest.BusinessObjects.RevaluationIsgRequest request = cache.Get(obj.ID_REVALUATION_REQUEST);
            // A request missing from the cache is not reported here.
            // IsgRequestNotFoundValidationError raises that case.
            if (request == null)
                return;
            if (request.IdContractor == obj.ID_CONTRACTOR)
                return;

            _message = "Выбранная заявка на переоценку по ИСГ не может быть применена к этому складу";
        }
    }
}

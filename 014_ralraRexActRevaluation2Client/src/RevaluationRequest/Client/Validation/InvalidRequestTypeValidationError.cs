/*
 * Sets its message only when the request type is NotSet, so any chosen type passes.
 */
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client.Validation
{
    /// <summary>
    /// Проверка на вид заявки
    /// </summary>
    internal class InvalidRequestTypeValidationError : BaseValidationError
    {
        public InvalidRequestTypeValidationError(BusinessObjects.RevaluationRequest request)
        {
            if (request.RequestType == RevaluationRequestType.NotSet)
                _message = "Не задан вид переоценки";
        }
    }
}

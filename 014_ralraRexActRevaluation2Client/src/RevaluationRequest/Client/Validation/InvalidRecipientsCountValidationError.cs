/*
 * Sets its message only when the request lists no recipients, so one or more recipients produce no
 * message.
 */
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client.Validation
{
    /// <summary>
    /// Проверка на количество аптек
    /// </summary>
    internal class InvalidRecipientsCountValidationError : BaseValidationError
    {
        public InvalidRecipientsCountValidationError(BusinessObjects.RevaluationRequest request)
        {
            if (request.Recipients.Count == 0)
                _message = "Не задан список аптек для переоценки";
        }
    }
}

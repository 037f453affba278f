/*
 * Validation result carrying a detailed and a summary message; the parameterless constructor sets
 * both to empty strings, and InternetOrderValidateManager returns that form as its pass result.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.InternetOrder.BusinessLogic.Validation
{
    public class InternetOrderByRequestValidationError : BaseSummaryValidationError
    {
        public InternetOrderByRequestValidationError()
        {
            _message = string.Empty;
            _summaryMessage = string.Empty;
        }

        public InternetOrderByRequestValidationError(string message, string summaryMessage)
        {
            _message = message;
            _summaryMessage = summaryMessage;
        }
    }
}

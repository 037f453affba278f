/*
 * Runs the same hub-agent checks as the error class but reports the outcome as a warning, with no
 * message when the invoice passes.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.Validation
{
    class InvalidHubAgentValidationWarning : BaseValidationWarning
    {
        public InvalidHubAgentValidationWarning(INVOICE invoice)
        {
            InvalidHubAgentValidator.GetMessage(invoice, out _message);
        }
    }
}

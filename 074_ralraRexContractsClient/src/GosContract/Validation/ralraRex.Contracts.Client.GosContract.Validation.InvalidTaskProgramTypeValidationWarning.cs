/*
 * Reports a task program type problem as a warning; InvalidTaskProgramTypeValidator.GetMessage
 * does the check using the contract and document, and its result is stored in _message.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.BusinessObjects;
namespace ralraRex.Contracts.Client.GosContract.Validation
{
    class InvalidTaskProgramTypeValidationWarning : BaseValidationWarning
    {
        public InvalidTaskProgramTypeValidationWarning(GOS_CONTRACT contract, IGosContractDoc doc)
        {
            InvalidTaskProgramTypeValidator.GetMessage(contract, doc, out _message);
        }
    }
}

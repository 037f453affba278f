/*
 * Leaves the check to InvalidTaskProgramStoreValidator.GetMessage, which uses both the contract
 * and the document and writes straight into _message through its out parameter.
 */
namespace ralraRex.Contracts.Client.GosContract.Validation
{
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Contracts.Client.GosContract.BusinessObject;
    using ralraRex.Contracts.Client.GosContract.Client;

    internal class InvalidTaskProgramStoreValidationError : BaseValidationError
    {
        public InvalidTaskProgramStoreValidationError(GOS_CONTRACT contract, IGosContractDoc doc)
        {
            InvalidTaskProgramStoreValidator.GetMessage(contract, doc, out this._message);
        }
    }
}

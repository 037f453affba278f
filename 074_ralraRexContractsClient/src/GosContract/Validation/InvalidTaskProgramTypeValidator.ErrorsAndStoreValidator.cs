/*
 * Builds the messages for two validation results on a state contract document. The warning's text
 * comes from InvalidTaskProgramStoreValidator. That text stays null unless the INCLUDE_CONTROL_CP
 * option is on and no store linked to the contract's task program matches the document's store.
 */
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class InvalidTaskProgramTypeValidationError : BaseValidationError
    {
        public InvalidTaskProgramTypeValidationError(BusinessObject.GOS_CONTRACT contract, IGosContractDoc doc)
        {
            InvalidTaskProgramTypeValidator.GetMessage(contract, doc, out _message);
        }
    }

    internal class InvalidTaskProgramStoreValidationWarning : BaseValidationWarning
    {
        public InvalidTaskProgramStoreValidationWarning(BusinessObject.GOS_CONTRACT contract, IGosContractDoc doc)
        {
            InvalidTaskProgramStoreValidator.GetMessage(contract, doc, out _message);
        }
    }

    internal static class InvalidTaskProgramStoreValidator
    {
        public static void GetMessage(BusinessObject.GOS_CONTRACT contract, IGosContractDoc doc, out string message)
        {
            // A null message means there is nothing to report, which is also the result for a null
            // contract.
            message = null;

            if (contract == null)
                return;

            var IncludeControlCpFlag = Utils.GetBool(SysOption.GetValue("INCLUDE_CONTROL_CP"));
            var dm = new StoreToGosContractDataManager(null);

            // All returns true for an empty sequence, so with the option on, a task program with
            // no linked stores also produces the message.
            if (IncludeControlCpFlag && dm
                                            .GetByTaskProgram(contract.ID_TASK_PROGRAM)
                                            .All(taskProgram => taskProgram.StoreId != doc.IdStore))
            {
                message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_TASK_PROGRAM_STORE_VALIDATION");
            }
        }
    }
}

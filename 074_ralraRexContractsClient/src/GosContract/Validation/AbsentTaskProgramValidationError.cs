/*
 * A validation error that sets its message when the contract's task program id is Guid.Empty; any
 * other id passes without a message.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
	internal class AbsentTaskProgramValidationError : BaseValidationError
    {
        public AbsentTaskProgramValidationError(GOS_CONTRACT gosContract)
        {
            if (gosContract.ID_TASK_PROGRAM == Guid.Empty)
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_TASK_PROGRAM_VALIDATION");
            }
        }
    }
}

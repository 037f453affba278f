/*
 * Flags a contract whose NAME is null, empty or only whitespace, since the value is trimmed before
 * the check; otherwise no message is set.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using System;

namespace ralraRex.Contracts.Client.GosContract.Validation
{


    internal class AbsentNameValidationError : BaseValidationError
    {
        public AbsentNameValidationError(GOS_CONTRACT obj)
        {
            if (string.IsNullOrEmpty((obj.NAME ?? String.Empty).Trim()))
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_NAME_VALIDATION");
            }
        }
    }
}

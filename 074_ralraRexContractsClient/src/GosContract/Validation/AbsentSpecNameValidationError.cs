/*
 * Flags a goods line whose SPEC_NAME is null, empty or whitespace only. Null is replaced by an
 * empty string before trimming, so Trim is never called on null. Both messages are set.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using System;

namespace ralraRex.Contracts.Client.GosContract.Validation
{

    internal class AbsentSpecNameValidationError : BaseSummaryValidationError
    {
        public AbsentSpecNameValidationError(GOS_CONTRACT_GOODS goods)
        {
            if (string.IsNullOrEmpty((goods.SPEC_NAME ?? String.Empty).Trim()))
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_SPEC_NAME_VALIDATION");
                _summaryMessage = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_SPEC_NAME_VALIDATION_S");
            }
        }
    }
}

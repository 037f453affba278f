/*
 * A validation error that sets its message when the contract's funding source id is zero or
 * negative; any positive id leaves the message unset.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class AbsentFundingSourceValidationError : BaseValidationError
    {
        public AbsentFundingSourceValidationError(GOS_CONTRACT gosContract)
        {
            if (gosContract.ID_GOS_CONTRACT_FUNDING_SOURCE <= 0)
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_FUNDING_SOURCE_VALIDATION");
            }
        }
    }
}

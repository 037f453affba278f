/*
 * A validation error raised for a funding source whose name is null, empty or whitespace only.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class AbsentFundingSourceNameValidationError : BaseValidationError
    {
        public AbsentFundingSourceNameValidationError(GosContractFundingSource item)
        {
            // A null name is replaced with an empty string before trimming, so it is flagged
            // instead of throwing.
            if (string.IsNullOrEmpty((item.Name ?? string.Empty).Trim()))
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_FUNDING_SOURCE_NAME_VALIDATION");
            }
        }
    }
}

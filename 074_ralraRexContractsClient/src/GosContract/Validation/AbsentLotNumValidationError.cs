/*
 * A validation error for a missing lot number, checked only when check is true; a null or empty
 * LOT_NUM then sets the message, while a whitespace-only value passes.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class AbsentLotNumValidationError : BaseValidationError
    {
        public AbsentLotNumValidationError(GOS_CONTRACT gosContract, bool check)
        {
            if (check)
            {
                if (string.IsNullOrEmpty(gosContract.LOT_NUM))
                {
                    _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_LOT_NUM_VALIDATION");
                }
            }
        }
    }
}

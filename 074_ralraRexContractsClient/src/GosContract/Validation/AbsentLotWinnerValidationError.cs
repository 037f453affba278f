/*
 * A validation error that sets its message when the contract's lot winner contractor id is zero or
 * negative; any positive id passes.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class AbsentLotWinnerValidationError : BaseValidationError
    {
        public AbsentLotWinnerValidationError(GOS_CONTRACT gosContract)
        {
            if (gosContract.ID_CONTRACTOR_LOT_WINNER <= 0)
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_LOT_WINNER_VALIDATION");
            }
        }
    }
}

/*
 * Flags a goods line where QTY is below ADD_QTY, for example QTY 5 with ADD_QTY 7; equal values
 * pass. Both messages are set.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class InvalidQtyOverdueValidationError : BaseSummaryValidationError
    {
        public InvalidQtyOverdueValidationError(GOS_CONTRACT_GOODS goods)
        {
            if (goods.QTY < goods.ADD_QTY)
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_QTY_OVERDUE_VALIDATION");
                _summaryMessage = SysMessage.GetMessage("GOS_CONTRACT_INVALID_QTY_OVERDUE_VALIDATION_S");
            }
        }
    }
}

/*
 * Flags a goods line with a negative QTY; zero passes because the comparison is strict. Both the
 * detailed and summary messages are set.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class InvalidQtyValidationError : BaseSummaryValidationError
    {
        public InvalidQtyValidationError(GOS_CONTRACT_GOODS goods)
        {
            if (goods.QTY < 0)
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_QTY_VALIDATION");
                _summaryMessage = SysMessage.GetMessage("GOS_CONTRACT_INVALID_QTY_VALIDATION_S");
            }
        }
    }
}

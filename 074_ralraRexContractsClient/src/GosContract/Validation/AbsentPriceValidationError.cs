/*
 * Flags a goods line whose PRICE is zero or negative, filling both the detailed message and the
 * summary one from their localized keys.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class AbsentPriceValidationError : BaseSummaryValidationError
    {
        public AbsentPriceValidationError(GOS_CONTRACT_GOODS goods)
        {
            if (goods.PRICE <= 0)
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_PRICE_VALIDATION");
                _summaryMessage = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_PRICE_VALIDATION_S");
            }
        }
    }
}

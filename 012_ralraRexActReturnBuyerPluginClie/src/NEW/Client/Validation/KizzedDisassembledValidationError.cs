/*
 * Blocks returning a marked (IS_KIZ) item whose DENOMINATOR exceeds its NUMERATOR. For example,
 * NUMERATOR 1 with DENOMINATOR 10 fails, while 1 and 1 passes.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    public class KizzedDisassembledValidationError : BaseSummaryValidationError
    {
        public KizzedDisassembledValidationError(ACT_RETURN_FROM_BUYER_ITEM item)
        {
            if (item.IS_KIZ && item.DENOMINATOR > item.NUMERATOR)
            {
                _message = "Нельзя вернуть маркированный делённый товар";
                _summaryMessage = "Нельзя вернуть маркированный делённый товар";
            }
        }
    }
}

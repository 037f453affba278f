/*
 * Per-line error that stops market-contract goods from being reduced to nothing in a request.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Request.BusinessObjects;

namespace ralraRex.Request.Client.Validation
{
    class InvalidMarketContractGoodsItemQtyValidationError : BaseSummaryValidationError
    {
        public InvalidMarketContractGoodsItemQtyValidationError(REQUEST_ITEM item, bool allowRemoveMarketContractItem)
        {
            // All three conditions must hold: removal is not allowed, the line is market-contract
            // goods, and QTY is zero or below. For example, QTY 0 fails with the flag false and
            // passes with it true.
            if (!allowRemoveMarketContractItem && item.IS_MARKET_CONTRACT_GOODS && item.QTY <= 0)
            {
                _message = SysMessage.GetMessage(
                    "REQUEST_INVALID_MARKET_CONTRACT_GOODS_ITEM_QTY_VALIDATION");

                _summaryMessage = SysMessage.GetMessage(
                    "REQUEST_INVALID_MARKET_CONTRACT_GOODS_ITEM_QTY_VALIDATION_S");
            }
        }
    }
}

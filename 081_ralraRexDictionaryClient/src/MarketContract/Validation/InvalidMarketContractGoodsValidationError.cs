/*
 * Sets the error message only when the contract's GoodsValue collection is empty, so a contract
 * with at least one goods row gets no message.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MarketContract.Validation
{
    using MarketContract = ralraRex.Dictionary.Client.MarketContract.MarketContract;
    class InvalidMarketContractGoodsValidationError : BaseValidationError
    {
        public InvalidMarketContractGoodsValidationError(MarketContract mc)
        {
            if (mc.GoodsValue.Count == 0)
            {
                _message = "Не указан список товаров";
            }
        }
    }
}

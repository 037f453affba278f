/*
 * Flags a market contract with no date.
 */
using System;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MarketContract.Validation
{
    using MarketContract = ralraRex.Dictionary.Client.MarketContract.MarketContract;
    internal class InvalidMarketContractDateValidationError : BaseValidationError
    {
        public InvalidMarketContractDateValidationError(MarketContract mc)
        {
            // DateTime.MinValue stands for an unset date; any other value passes.
            if (mc.Date == DateTime.MinValue)
            {
                _message = "Не указана дата";
            }
        }
    }
}

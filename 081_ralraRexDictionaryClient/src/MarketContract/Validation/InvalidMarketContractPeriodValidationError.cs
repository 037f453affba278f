/*
 * Flags a market contract whose validity period is missing or out of order.
 */
using System;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MarketContract.Validation
{
    using MarketContract = ralraRex.Dictionary.Client.MarketContract.MarketContract;
    internal class InvalidMarketContractPeriodValidationError : BaseValidationError
    {
        public InvalidMarketContractPeriodValidationError(MarketContract mc)
        {
            // DateFrom is required; DateTo equal to MinValue means an open end. If both dates are
            // set, equal dates also fail, so DateFrom must be strictly earlier.
            if (mc.DateFrom == DateTime.MinValue || (mc.DateTo != DateTime.MinValue && mc.DateFrom >= mc.DateTo))
            {
                _message = "Неверный период действия";
            }
        }
    }
}

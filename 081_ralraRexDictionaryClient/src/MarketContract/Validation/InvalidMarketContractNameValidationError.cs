/*
 * Flags a market contract with no usable name.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MarketContract.Validation
{
    using MarketContract = ralraRex.Dictionary.Client.MarketContract.MarketContract;
    internal class InvalidMarketContractNameValidationError : BaseValidationError
    {
        public InvalidMarketContractNameValidationError(MarketContract mc)
        {
            // Null, empty and whitespace-only names all set the message.
            if (string.IsNullOrWhiteSpace(mc.Name))
            {
                _message = "Не указано название";
            }
        }
    }
}

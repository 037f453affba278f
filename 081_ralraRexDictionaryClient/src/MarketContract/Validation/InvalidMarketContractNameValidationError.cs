using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MarketContract.Validation
{
    /// <summary>
    /// Reports a missing name: null, empty or whitespace-only names all count as missing, otherwise
    /// the error carries no message.
    /// </summary>
    internal class InvalidMarketContractNameValidationError : BaseValidationError
    {
        public InvalidMarketContractNameValidationError(MarketContract mc)
        {
            if (string.IsNullOrWhiteSpace(mc.Name))
            {
                _message = "Не указано название";
            }
        }
    }
}

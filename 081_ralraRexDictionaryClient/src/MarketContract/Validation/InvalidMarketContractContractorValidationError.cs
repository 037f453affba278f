/*
 * Sets the error message only when the contract's IdOrganizer is zero; any other organizer id
 * leaves the message unset.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MarketContract.Validation
{
    using MarketContract = ralraRex.Dictionary.Client.MarketContract.MarketContract;
    class InvalidMarketContractContractorValidationError : BaseValidationError
    {
        public InvalidMarketContractContractorValidationError(MarketContract mc)
        {
            if (mc.IdOrganizer == 0)
            {
                _message = "Не указан заказчик";
            }
        }
    }
}

/*
 * Validation error whose message is set only when the item has no contractor, meaning
 * ID_CONTRACTOR equals 0. Otherwise the constructor leaves the message untouched.
 */
using ralraRex.Help.BusinessObjects;

namespace ralraRex.Help.Client.Validation
{
    using Help = ralraRex.Help.BusinessObjects.Help;
    class InvalidContractorValidationError : ralraRex.CommonEx.Base.Validation.BaseValidationError
    {
        public InvalidContractorValidationError(Help item)
        {
            if (item.ID_CONTRACTOR == 0)
            {
                _message = "Не задан контрагент";
            }
        }
    }
}

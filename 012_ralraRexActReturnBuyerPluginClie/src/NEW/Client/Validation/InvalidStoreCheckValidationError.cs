/*
 * Flags a document whose ID_STORE is zero or negative, meaning no store was chosen.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidStoreCheckValidationError : BaseValidationError
    {
        public InvalidStoreCheckValidationError(ACT_RETURN_FROM_BUYER obj)
        {
            if (obj.ID_STORE <= 0)
            {
                _message = "Не выбран склад";
            }
        }
    }
}

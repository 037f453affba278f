/*
 * Flags a document with no buyer: any ID_BUYER of zero or below counts as unselected.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidBuyerValidationError : BaseValidationError
    {
        public InvalidBuyerValidationError(ACT_RETURN_FROM_BUYER obj)
        {
            if (obj.ID_BUYER <= 0)
            {
                _message = "Не выбран покупатель";
            }
        }
    }
}

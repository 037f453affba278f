/*
 * Reports an error when the return act has no item rows at all, meaning Items.Count is zero. The
 * rows themselves are not inspected here.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class InvalidItemsValidationError : BaseValidationError
    {
        public InvalidItemsValidationError(ACT_RETURN_TO_CIRCULATION obj)
        {
            if (obj.Items.Count == 0)
            {
                _message = "Не заполнены строки документа";
            }
        }
    }
}

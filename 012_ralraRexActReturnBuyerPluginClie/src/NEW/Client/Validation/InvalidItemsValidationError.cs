/*
 * Flags a document with no lines, tested by Items.Count being zero.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidItemsValidationError : BaseValidationError
    {
        public InvalidItemsValidationError(ACT_RETURN_FROM_BUYER obj)
        {
            if (obj.Items.Count == 0)
            {
                _message = "Не заполнены строки документа";
            }
        }
    }
}

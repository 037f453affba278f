/*
 * Document-level error set when the act return has no lines; a count of one or more leaves
 * _message unset.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidItemsValidationError : BaseValidationError
    {
        public InvalidItemsValidationError(ActReturnToContractor obj)
        {
            if (obj.Items.Count == 0)
            {
                _message = "Не заполнены строки документа";
            }
        }
    }
}

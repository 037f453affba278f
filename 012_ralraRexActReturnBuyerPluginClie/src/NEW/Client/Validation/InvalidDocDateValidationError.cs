/*
 * Flags a document whose DOC_DATE is still DateTime.MinValue, the default of an unset DateTime.
 * Any other date passes.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidDocDateValidationError : BaseValidationError
    {
        public InvalidDocDateValidationError(ACT_RETURN_FROM_BUYER obj)
        {
            if (obj.DOC_DATE == System.DateTime.MinValue)
            {
                _message = "Не заполенена дата документа";
            }
        }
    }
}

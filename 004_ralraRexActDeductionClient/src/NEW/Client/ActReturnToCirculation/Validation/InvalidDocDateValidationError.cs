/*
 * Reports an error when the return act's DOCUMENT_DATE equals DateTime.MinValue, which stands for
 * no date entered here. No range or future-date check is made.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using System;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class InvalidDocDateValidationError : BaseValidationError
    {
        public InvalidDocDateValidationError(ACT_RETURN_TO_CIRCULATION obj)
        {
            if (obj.DOCUMENT_DATE == DateTime.MinValue)
            {
                _message = "Не заполенена дата документа";
            }
        }
    }
}

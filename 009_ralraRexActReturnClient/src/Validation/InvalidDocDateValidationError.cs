/*
 * Document-level error raised when the act-return date is unset, which is detected as
 * DateTime.MinValue; any other date leaves _message unset.
 */
using System;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidDocDateValidationError : BaseValidationError
    {
        public InvalidDocDateValidationError(ActReturnToContractor obj)
        {
            if (obj.DATE == DateTime.MinValue)
            {
                _message = "Не заполенена дата документа";
            }
        }
    }
}

/*
 * Reports an error when the act's ORDER_NUMBER is null, empty or only whitespace, so a value of
 * spaces alone counts as missing. Any other text passes with no format check.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using System;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    internal class OrderNumberRequiredValidationError : BaseValidationError
    {
        public OrderNumberRequiredValidationError(ACT_DEDUCTION obj)
        {
            if (String.IsNullOrWhiteSpace(obj.ORDER_NUMBER))
            {
                _message = "Не заполнен номер приказа - основания для составления акта";
            }
        }
    }
}

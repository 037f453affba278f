/*
 * Reports an error when the act's ORDER_DATE equals DateTime.MinValue, which this check treats as
 * an order date that was never filled in. Any other date, however early, passes.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using System;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    internal class OrderDateRequiredValidationError : BaseValidationError
    {
        public OrderDateRequiredValidationError(ACT_DEDUCTION obj)
        {
            if (obj.ORDER_DATE.Equals(DateTime.MinValue))
            {
                _message = "Не заполнена дата приказа - основания для составления акта";
            }
        }
    }
}

/*
 * Warning-level twin of the reason check. It fires when DEDUCTION_REASON_CODE is neither 6 nor 13
 * and any item has IS_KIZ. Acts without marked items pass whatever the code.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class InvalidDeductionReasonValidationWarning : BaseValidationWarning
    {
        public InvalidDeductionReasonValidationWarning(ACT_RETURN_TO_CIRCULATION obj)
        {
            // Example: code 6 with marked items passes. Code 2 with one marked item sets the
            // warning text. Code 2 without marked items passes.
            if (obj.DEDUCTION_REASON_CODE != 6
                && obj.DEDUCTION_REASON_CODE != 13
                && obj.Items.Exists(x => x.IS_KIZ))
            {
                _message = "Невозможно вернуть маркированный товар в оборот, так как причина списания не соответствует схеме";
            }
        }
    }
}

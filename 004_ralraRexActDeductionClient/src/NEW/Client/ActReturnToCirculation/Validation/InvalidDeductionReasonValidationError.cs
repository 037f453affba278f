/*
 * Blocks returning marked goods to circulation when the act's DEDUCTION_REASON_CODE is anything
 * other than 6 or 13 and at least one item has IS_KIZ. Acts without marked items pass with any
 * code.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class InvalidDeductionReasonValidationError : BaseValidationError
    {
        public InvalidDeductionReasonValidationError(ACT_RETURN_TO_CIRCULATION obj)
        {
            // Example: code 13 with marked items passes. Code 7 with one marked item sets the
            // message. Code 7 with no marked items passes.
            if (obj.DEDUCTION_REASON_CODE != 6
                && obj.DEDUCTION_REASON_CODE != 13
                && obj.Items.Exists(x => x.IS_KIZ))
            {
                _message = "Невозможно вернуть маркированный товар в оборот, так как причина списания не соответствует схеме";
            }
        }
    }
}

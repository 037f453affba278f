using System;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    using DeductionReason = ralraRex.ActDeduction.Client.DeductionReason.BusinessObject.DeductionReason;

    /// <summary>
    /// Класс используется для отображения и подготовки предупреждения о поле причины списания
    /// </summary>
    public class GardeliaEmptyDeductionReasonValidationWarning : BaseValidationWarning
    {
        public GardeliaEmptyDeductionReasonValidationWarning(DeductionReason reason, Boolean isRequired)
        {
            // Uses the same rule as the error class; which of the two is raised decides the
            // severity.
            GardeliaEmptyDeductionReasonValidator.GetMessage(reason, isRequired, out _message);
        }
    }
}

using System;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    using DeductionReason = ralraRex.ActDeduction.Client.DeductionReason.BusinessObject.DeductionReason;

    /// <summary>
    /// Класс используется для отображения и подготовки сообщения об ошибке: Не указана причина списания 
    /// </summary>
    internal class GardeliaEmptyDeductionReasonValidationError : BaseValidationError
    {
        public GardeliaEmptyDeductionReasonValidationError(DeductionReason reason, Boolean isRequired)
        {
            // The message stays null when a reason is set or not required, sharing its rule with
            // the warning class.
            GardeliaEmptyDeductionReasonValidator.GetMessage(reason, isRequired, out _message);
        }
    }
}

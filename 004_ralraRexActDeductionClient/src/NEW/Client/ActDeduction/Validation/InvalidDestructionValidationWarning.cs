using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.Client.Core.Constants;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    public class InvalidDestructionValidationWarning : BaseValidationWarning
    {
        /// <summary>
        /// Конструктор класса InvalidDestructionValidationWarning инициализирует
        /// сообщение результатом работы метода Validate
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="validationSettings"></param>
        public InvalidDestructionValidationWarning(ACT_DEDUCTION obj, ActDeductionValidationSettings validationSettings)
        {
            // Reuses the error's logic so the warning and the error show the same message for the
            // same act; a null result means nothing to report.
            _message = InvalidDestructionValidationError.Validate(obj, validationSettings);
        }
    }
}

using System;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    using DeductionReason = ralraRex.ActDeduction.Client.DeductionReason.BusinessObject.DeductionReason;

    /// <summary>
    /// Класс используется для проверки корректности заполнения поля причина списания и формирования варнинга и ошибки,
    /// если причина списания отсутствует
    /// </summary>
    internal class GardeliaEmptyDeductionReasonValidator
    {
        /// <summary>
        /// Формирование сообщения об ошибке
        /// </summary>
        public static void GetMessage(DeductionReason reason, Boolean isRequired, out string message)
        {
            // Cleared first so every path assigns the out parameter.
            message = null;
            // Reports only when the reason is missing and required; a missing optional reason
            // gives no message.
            if (reason != null || !isRequired)
                return;
            message = "Не указана причина списания";
        }
    }
}

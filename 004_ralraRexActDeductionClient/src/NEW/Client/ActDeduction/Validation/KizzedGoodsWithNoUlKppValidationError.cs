using System;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    /// <summary>
    /// Класс является ошибкой валидации.
    /// Данная ошибка указывает на то, что в документе присутствует хотя бы один кмз-товар и не внесен код УЛ КПП компании,
    /// с которой заключен договор по уничтожению кмз товара.
    /// </summary>
    internal class KizzedGoodsWithNoUlKppValidationError : BaseSummaryValidationError
    {
        /// <param name="obj">ACT_DEDUCTION - Акт списания (уничтожения, вывода из оборота).</param>
        public KizzedGoodsWithNoUlKppValidationError(ACT_DEDUCTION obj)
        {
            // The contractor's error matters only when at least one item is a marked good.
            if (!obj.Items.Exists((x => x.IS_KIZ)))
            {
                return;
            }

            // With no contractor chosen, this check adds nothing; the missing contractor is
            // reported by the destruction-details validation for OUT and DEL acts.
            if (obj.ID_KIZ_MOVE_DESTRUCTION_CONTRACTOR == Guid.Empty)
                return;

            string message = obj.KizMoveDestructionContractorError;

            // The message comes straight from the act's contractor error text, so a null or empty
            // value there produces no text.
            _summaryMessage = _message = message;
        }
    }
}

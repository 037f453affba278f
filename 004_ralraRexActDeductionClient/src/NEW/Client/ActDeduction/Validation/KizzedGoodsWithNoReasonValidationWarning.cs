/*
 * Warning-level twin of the deduction-reason error. For an act holding marked goods (any item with
 * IS_KIZ), a non-null reason without a Code gets the "wrong reason chosen" wording. A null reason
 * gets the "reason not specified" wording. The texts go into the inherited _message and
 * _summaryMessage. Acts with no marked items leave both unset.
 */
using ralraRex.ActDeduction.Client.DeductionReason.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using System.Linq;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    using DeductionReason = ralraRex.ActDeduction.Client.DeductionReason.BusinessObject.DeductionReason;

    internal class KizzedGoodsWithNoReasonValidationWarning : BaseSummaryValidationWarning
    {
        public KizzedGoodsWithNoReasonValidationWarning(ACT_DEDUCTION obj, DeductionReason reason)
        {
            // The first check handles a reason that exists but has no code. Its message and
            // summary texts are the reverse of the pair set further down.
            if (obj.Items.Any(x => x.IS_KIZ) && reason != null)
            {
                if (!reason.Code.HasValue)
                {
                    _summaryMessage = "Товар является маркированным, но не указана причина списания для МДЛП";
                    _message = "Для списания маркированного товара выбрана неверная причина списания для отправки в МДЛП. Необходимо выбрать причину списания с признаком \"ДА\" в столбце МДЛП";
                    // This return stops the later block from overwriting these texts, so that
                    // block only matches a null reason.
                    return;
                }
            }

            if (obj.Items.Any(x => x.IS_KIZ))
            {
                if (reason == null || !reason.Code.HasValue)
                {
                    _message = "Товар является маркированным, но не указана причина списания для МДЛП";
                    _summaryMessage = "Для списания маркированного товара необходимо указать причину списания для МДЛП";
                }
            }
        }
    }
}

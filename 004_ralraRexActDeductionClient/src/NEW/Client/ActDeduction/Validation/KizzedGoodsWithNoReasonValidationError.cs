/*
 * Flags a deduction act that holds marked goods (any item with IS_KIZ) when the chosen deduction
 * reason has no Code value. The constructor writes the inherited _message and _summaryMessage. A
 * non-null reason without a code gets the "wrong reason chosen" wording. A null reason gets the
 * "reason not specified" wording. An act with no marked items leaves both texts unset.
 */
using ralraRex.ActDeduction.Client.DeductionReason.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using System.Linq;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
    using DeductionReason = ralraRex.ActDeduction.Client.DeductionReason.BusinessObject.DeductionReason;

    internal class KizzedGoodsWithNoReasonValidationError : BaseSummaryValidationError
    {
        public KizzedGoodsWithNoReasonValidationError(ACT_DEDUCTION obj, DeductionReason reason)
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
                    // block only ever matches a null reason.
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

/*
 * Warning-level twin of the per-item box check. It sets a row message and a summary when a marked
 * item has any Kiz entry with IS_SSCC. The early returns leave both texts unset for unmarked
 * items. They do the same for items whose Kiz entries, if any, all lack IS_SSCC.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Markings;
using System.Linq;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class KizBoxSummaryValidationWarning : BaseSummaryValidationWarning
    {
        public KizBoxSummaryValidationWarning(ACT_RETURN_TO_CIRCULATION obj, ACT_RETURN_TO_CIRCULATION_ITEM item)
        {
            if (!item.IS_KIZ)
            {
                return;
            }

            if (!item.Kiz.Any(x => x.IS_SSCC))
            {
                return;
            }

            _message = "Содержится КИЗ третичной упаковки";
            _summaryMessage = "Невозможно вернуть маркированный товар в оборот, так как документ содержит не предусмотренные схемой данные (КИЗ третичной упаковки)";
        }
    }
}

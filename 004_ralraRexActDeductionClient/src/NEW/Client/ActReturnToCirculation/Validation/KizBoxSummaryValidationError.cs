/*
 * Flags a marked return item whose Kiz list has any entry with IS_SSCC set, producing a row
 * message and a document-level summary. The two early returns leave both texts unset for unmarked
 * items. They do the same for marked items whose entries all lack IS_SSCC, which includes an empty
 * list.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Markings;
using System.Linq;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class KizBoxSummaryValidationError : BaseSummaryValidationError
    {
        public KizBoxSummaryValidationError(ACT_RETURN_TO_CIRCULATION obj, ACT_RETURN_TO_CIRCULATION_ITEM item)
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

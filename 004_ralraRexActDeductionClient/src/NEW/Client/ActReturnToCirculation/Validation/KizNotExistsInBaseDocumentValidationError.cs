/*
 * Per-item error for a marked return item that carries a marking code absent from its KizBase
 * list. It sets a row message and a summary. Unmarked items are skipped.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Markings;
using System.Linq;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    internal class KizNotExistsInBaseDocumentValidationError : BaseSummaryValidationError
    {
        public KizNotExistsInBaseDocumentValidationError(ACT_RETURN_TO_CIRCULATION obj, ACT_RETURN_TO_CIRCULATION_ITEM item)
        {
            if (!item.IS_KIZ)
            {
                return;
            }

            // Duplicate GTIN_SGTIN_SSCC values in KizBase make ToDictionary throw. The dictionary
            // only serves key lookups.
            var bases = item.KizBase.ToDictionary(x => x.GTIN_SGTIN_SSCC);

            // All returns true for an empty Kiz list, so a marked item with no codes passes.
            // Example: Kiz codes A and B with base A sets both texts.
            if (item.Kiz.All(x => bases.ContainsKey(x.GTIN_SGTIN_SSCC)))
            {
                return;
            }

            _message = "Содержится КИЗ, отсутствующий в документе-основании";
            _summaryMessage = "Некоторые товары содержат КИЗ-ы, отсутствующие в документе-основании";
        }
    }
}

/*
 * Summary validation warning for one line's KIZ data. It uses the same
 * GTINUtilsEx.KizEntityValidate call as the error class, but it derives from the warning base
 * class.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidActReturnToContractorItemKizValidationWarning : BaseSummaryValidationWarning
    {
        public InvalidActReturnToContractorItemKizValidationWarning(ActReturnToContractor obj, ActReturnToContractorItem item)
        {
            // The helper fills _message and _summaryMessage through ref parameters.
            GTINUtilsEx.KizEntityValidate<ActReturnToContractorItem>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }
}

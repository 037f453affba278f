/*
 * Summary validation error for one line's KIZ data. The check runs in
 * GTINUtilsEx.KizEntityValidate, which receives the UI presentation and the base message fields.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.ActReturn.Client.Validation
{
    class InvalidActReturnToContractorItemKizValidationError : BaseSummaryValidationError
    {
        public InvalidActReturnToContractorItemKizValidationError(ActReturnToContractor obj, ActReturnToContractorItem item)
        {
            // The message fields are passed by ref so the helper can set both the line text and
            // the summary text.
            GTINUtilsEx.KizEntityValidate<ActReturnToContractorItem>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }
}

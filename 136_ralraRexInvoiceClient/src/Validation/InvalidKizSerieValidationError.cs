/*
 * Summary error whose detail and summary messages are set by GTINUtilsEx.KizItemSerieValidate.
 * That call receives the item's KIZ list, its series number and its best-before date.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidKizSerieValidationError : BaseSummaryValidationError
    {
        public InvalidKizSerieValidationError(INVOICE_ITEM item)
        {
            GTINUtilsEx.KizItemSerieValidate(Kz.UI, item.Kiz, item.SeriesNumber, item.BestBefore, ref _message, ref _summaryMessage);
        }
    }
}

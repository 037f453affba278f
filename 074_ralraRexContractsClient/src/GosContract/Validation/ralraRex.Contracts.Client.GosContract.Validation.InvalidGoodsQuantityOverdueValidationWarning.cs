/*
 * Runs the same remaining-quantity check as the error class but reports it as a warning, keeping
 * only the per-item message and discarding the summary text.
 */
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
namespace ralraRex.Contracts.Client.GosContract.Validation
{
    class InvalidGoodsQuantityOverdueValidationWarning : BaseSummaryValidationWarning
    {
        public InvalidGoodsQuantityOverdueValidationWarning(IGosContractDoc doc, IGosContractDocItem item, GOS_CONTRACT_GOODS found)
        {
            string summaryMessage;
            InvalidGoodsQuantityOverdueValidator.GetMessage(doc, item, found, out _message, out summaryMessage);
        }
    }
}

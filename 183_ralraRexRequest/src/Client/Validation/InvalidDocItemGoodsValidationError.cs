/*
 * Error form of the goods check. Its detail and summary texts both come from
 * InvalidDocItemGoodsValidator.GetMessage and are null when the goods match.
 */
namespace ralraRex.Request.Client.Validation
{
    class InvalidDocItemGoodsValidationError : CommonEx.Base.Validation.BaseSummaryValidationError
    {
        public InvalidDocItemGoodsValidationError(IRequestDocItem item, BusinessObjects.REQUEST request)
        {
            InvalidDocItemGoodsValidator.GetMessage(item, request,  out _message, out _summaryMessage);
        }
    }
}

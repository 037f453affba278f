/*
 * Warning form of the same goods check, used for Invoice documents. Its message and summary come
 * from InvalidDocItemGoodsValidator.GetMessage.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Request.Client.Validation
{
    class InvalidDocItemGoodsValidationWarning : BaseSummaryValidationWarning
    {
        public InvalidDocItemGoodsValidationWarning(IRequestDocItem item, BusinessObjects.REQUEST request)
        {
            InvalidDocItemGoodsValidator.GetMessage(item, request, out _message, out _summaryMessage);
        }
    }
}

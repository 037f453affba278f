/*
 * Sets a row message and a summary message only when RevaluationRequestController reports the item
 * as already present in the request. When no duplicate is found, both messages stay unset.
 */
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client.Validation
{
    /// <summary>
    /// Проверка на подбор одинаковых товаров в заявку
    /// </summary>
    internal class DuplicateGoodsValidationError : BaseSummaryValidationError
    {
        public DuplicateGoodsValidationError(BusinessObjects.RevaluationRequest request, RevaluationRequestItem item)
        {
            RevaluationRequestItem duplicateItem;
            if (RevaluationRequestController.IsDuplicate(request, item, out duplicateItem))
            {
                _message = "Такой товар уже подобран в заявку";
                _summaryMessage = "Некоторые товары подобраны в заявку несколько раз";
            }
        }
    }
}

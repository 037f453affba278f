/*
 * Only for price-type requests, flags a line whose retail price is zero or negative. Lines in
 * requests of any other type never get a message, whatever their price.
 */
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client.Validation
{
    /// <summary>
    /// Проверка на цены в заявке на переоценку цен
    /// </summary>
    internal class InvalidPriceSalValidationError : BaseSummaryValidationError
    {
        public InvalidPriceSalValidationError(BusinessObjects.RevaluationRequest request, RevaluationRequestItem item)
        {
            if (request.RequestType == RevaluationRequestType.Price)
            {
                if (item.PriceSal <= 0)
                {                    
                    _message = "Неверная розничная цена";
                    _summaryMessage = "Для некоторых товаров указана неверная розничная цена";
                }
            }
        }
    }
}

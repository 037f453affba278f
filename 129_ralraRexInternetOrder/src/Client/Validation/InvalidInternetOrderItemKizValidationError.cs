using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;

namespace ralraRex.InternetOrder.Client.Validation
{
    /// <summary>
    /// Проверка кодов маркировки строки интернет-заказа: сообщения заполняет общая проверка
    /// KizEntityValidate; пустые сообщения - строка верна.
    /// </summary>
    public class InvalidInternetOrderItemKizValidationError : BaseSummaryValidationError
    {
        public InvalidInternetOrderItemKizValidationError(INTERNET_ORDER obj, INTERNET_ORDER_ITEM item)
        {
            GTINUtilsEx.KizEntityValidate<INTERNET_ORDER_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }
}

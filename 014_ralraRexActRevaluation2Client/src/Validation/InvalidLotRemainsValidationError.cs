using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
    /// <summary>
    /// Данные об ошибке нехватки партии на остатках
    /// </summary>
    internal class InvalidLotRemainsValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="item"></param>
        public InvalidLotRemainsValidationError(ACT_REVALUATION2 obj, ACT_REVALUATION2_ITEM item)
        {
            // Equality is allowed; only a quantity greater than the remaining stock fails.
            if (item.QUANTITY > item.QUANTITY_REM)
            {
                _message = "Недостаточно товара на складе";
                _summaryMessage = _message;
            }
        }
    }
}

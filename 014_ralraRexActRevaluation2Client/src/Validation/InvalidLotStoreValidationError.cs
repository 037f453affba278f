using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActRevaluation2.Client.Validation
{
    /// <summary>
    /// Данные об ошибке принадлежности партии другому складу
    /// </summary>
    internal class InvalidLotStoreValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="item"></param>
        public InvalidLotStoreValidationError(ACT_REVALUATION2 obj, ACT_REVALUATION2_ITEM item)
        {
            if (item.ID_STORE != obj.ID_STORE)
            {
                _message = "Партия не принадлежит выбранному складу";
                _summaryMessage = "Некоторые партии не принадлежат выбранному складу";
            }
        }
    }
}

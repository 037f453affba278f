/*
 * Requires each line's lot to come from the movement's source store, by comparing the header's
 * ID_STORE_FROM with the line's own.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client.Validation
{

    /// <summary>
    /// Провека принадлежности партии складу отправителю
    /// </summary>
    internal class InvalidLotStoreValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public InvalidLotStoreValidationError(MOVEMENT obj, MOVEMENT_ITEM item)
        {
            // Equal store ids pass; any difference sets both the line message and the summary
            // message.
            if (obj.ID_STORE_FROM == item.ID_STORE_FROM)
                return;

            _message = "Указанная партия не относится к заданному складу отправителю";
            _summaryMessage = "Не все подобранные партии относятся к заданному складу отправителю";
        }
    }
}

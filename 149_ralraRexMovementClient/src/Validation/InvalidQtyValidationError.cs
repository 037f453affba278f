/*
 * Fails a line whose QUANTITY exceeds ACCESSIBLE. Equal values pass: 5 with 5 accessible is fine,
 * while 6 with 5 sets both messages.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client.Validation
{
    /// <summary>
    /// Провека на наличие нужного кол-ва в поставках
    /// </summary>
    internal class InvalidQtyValidationError : BaseSummaryValidationError
    {
        public InvalidQtyValidationError(MOVEMENT obj, MOVEMENT_ITEM item)
        {
            if (item.QUANTITY <= item.ACCESSIBLE)
                return;

            _message = "Недостаточно товара на складе";
            _summaryMessage = "Для некоторых строк документа указано неверное количество товара";
        }
    }
}

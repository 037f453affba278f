/*
 * Rejects a movement without lines; a null Items list counts the same as an empty one.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client.Validation
{
    /// <summary>
    /// Проверка наличия строк документа
    /// </summary>
    internal class InvalidItemsCountValidationError : BaseValidationError
    {

        public InvalidItemsCountValidationError(MOVEMENT obj)
        {
            if (obj.Items == null || obj.Items.Count <= 0)
                _message = "Не заполнены строки документа";
        }
    }
}

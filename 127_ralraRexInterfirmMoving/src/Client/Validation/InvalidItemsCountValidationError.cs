/*
 * Errors when a movement request lacks the list that its current state requires.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidItemsCountValidationError : BaseValidationError
    {
        public InvalidItemsCountValidationError(MOVEMENT_REQUEST obj)
        {
            // State SAVE needs goods items and state PREP needs picked lots. Other states are not
            // checked here, and at most one message is set.
            if(obj.Items.Count == 0 && obj.DOC_STATE == "SAVE")
            {
                _message = "Не указан список товаров";
            }
            else if (obj.LotItems.Count == 0 && obj.DOC_STATE == "PREP")
            {
                _message = "Не указан список подобранных партий";
            }
        }
    }
}

/*
 * Reports an error on an acceptance act whose header lacks any of its four stores.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class AcceptanceActEmptyStoreValidationError : BaseValidationError
    {
        public AcceptanceActEmptyStoreValidationError(INTERFIRM_MOVING_ACCEPTANCE_ACT entity)
        {
            // A store id of 0 counts as unfilled. One zero among the four is enough, for example a
            // missing receiving transit store alone.
            if (entity.ID_STORE_FROM_MAIN == 0
                || entity.ID_STORE_FROM_TRANSIT == 0
                || entity.ID_STORE_TO_MAIN == 0
                || entity.ID_STORE_TO_TRANSIT == 0)
            {
                _message = "Не все склады заполнены в шапке документа.";
            }
        }
    }
}

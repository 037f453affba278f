/*
 * Errors when a movement request has no sending contractor.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidContractorFromValidationError : BaseValidationError
    {
        public InvalidContractorFromValidationError(MOVEMENT_REQUEST obj)
        {
            // An id of 0 means no contractor was chosen.
            if (obj.ID_CONTRACTOR_FROM == 0L)
            {
                _message = "Не указана Аптека отправитель";
            }
        }
    }
}

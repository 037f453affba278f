/*
 * Errors when a movement request has no receiving contractor.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidContractorToValidationError : BaseValidationError
    {
        public InvalidContractorToValidationError(MOVEMENT_REQUEST obj)
        {
            // An id of 0 means no contractor was chosen.
            if (obj.ID_CONTRACTOR_TO == 0L)
            {
                _message = "Не указана Аптека получатель";
            }
        }
    }
}

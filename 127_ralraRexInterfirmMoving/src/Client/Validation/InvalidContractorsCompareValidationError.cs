/*
 * Errors when a movement request names the same contractor as both sender and receiver.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidContractorsCompareValidationError : BaseValidationError
    {
        public InvalidContractorsCompareValidationError(MOVEMENT_REQUEST obj)
        {
            // Two zero ids also match, so a request with neither contractor chosen gets this error
            // along with the sender and receiver errors.
            if (obj.ID_CONTRACTOR_TO == obj.ID_CONTRACTOR_FROM)
            {
                _message = "Значение поля Аптека отправитель, должно отличаться от значения поля Аптека получатель ";
            }
        }
    }
}

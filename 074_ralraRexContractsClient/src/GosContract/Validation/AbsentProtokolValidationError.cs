/*
 * A validation error for a missing protocol, checked only when check is true; a null or empty
 * PROTOKOL then sets the message, while whitespace passes.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class AbsentProtokolValidationError : BaseValidationError
    {
        public AbsentProtokolValidationError(GOS_CONTRACT gosContract, bool check)
        {
            if (check)
            {
                if (string.IsNullOrEmpty(gosContract.PROTOKOL))
                {
                    _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_PROTOKOL_VALIDATION");
                }
            }
        }
    }
}

/*
 * A validation warning about the contract code. When CODE is non-empty, the business layer is
 * asked for a contract id by that code, and any non-empty id sets the message. An empty or null
 * code skips the lookup.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Server;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class InvalidCodeValidationWarning : BaseValidationWarning
    {
        public InvalidCodeValidationWarning(GosContractBl bl, GOS_CONTRACT gosContract)
        {
            if (!string.IsNullOrEmpty(gosContract.CODE))
            {
                var id = bl.GetIdGosContractByCode(gosContract);

                if (id != Guid.Empty)
                {
                    _message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_CODE_VALIDATION");
                }
            }
        }
    }
}

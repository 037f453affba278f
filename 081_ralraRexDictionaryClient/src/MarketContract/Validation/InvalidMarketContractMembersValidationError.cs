/*
 * Sets the message only when MembersValue and MembersGroupsValue are both empty, so one contractor
 * or one group is enough to leave it unset.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.MarketContract.Validation
{
    using MarketContract = ralraRex.Dictionary.Client.MarketContract.MarketContract;
    class InvalidMarketContractMembersValidationError : BaseValidationError
    {
        public InvalidMarketContractMembersValidationError(MarketContract mc)
        {
            if (mc.MembersValue.Count == 0 && mc.MembersGroupsValue.Count == 0)
            {
                _message = "Не указан список участников";
            }
        }
    }
}

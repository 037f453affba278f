/*
 * A validation error for the protocol date, checked only when check is true.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class AbsentProtokolDateValidationError : BaseValidationError
    {
        public AbsentProtokolDateValidationError(GOS_CONTRACT gosContract, bool check)
        {
            if (check)
            {
                // SqlDateTime covers a narrower range than DateTime, so a default
                // DateTime.MinValue falls below it and is flagged; in-range dates pass.
                if ((System.Data.SqlTypes.SqlDateTime.MinValue.Value > gosContract.PROTOKOL_DATE) || (gosContract.PROTOKOL_DATE > System.Data.SqlTypes.SqlDateTime.MaxValue.Value))
                {
                    _message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_PROTOKOL_DATE_VALIDATION");
                }
            }
        }
    }
}

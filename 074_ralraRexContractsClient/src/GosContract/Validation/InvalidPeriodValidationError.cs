/*
 * Flags a contract whose period is unusable: a missing start, or an end that is set but not after
 * the start.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using System.Data.SqlTypes;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    using System;

    internal class InvalidPeriodValidationError : BaseValidationError
    {
        public InvalidPeriodValidationError(GOS_CONTRACT obj)
        {
            if (DateEmpty(obj.START_DATE) || (!DateEmpty(obj.END_DATE) && (obj.START_DATE >= obj.END_DATE)))
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_PERIOD_VALIDATION");
            }
        }

        /// <summary>
        /// Treats values at or beyond either bound of SqlDateTime as empty, so the DateTime default
        /// counts as missing; an equal start and end also fail the check above.
        /// </summary>
        public static bool DateEmpty(DateTime dateTime)
        {
            return ((dateTime <= SqlDateTime.MinValue.Value) || (dateTime >= SqlDateTime.MaxValue.Value));

        }
    }
}

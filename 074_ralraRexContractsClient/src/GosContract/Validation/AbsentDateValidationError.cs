/*
 * Flags a contract whose DATE counts as empty by InvalidPeriodValidationError.DateEmpty, which
 * includes the unset DateTime default and values outside the SQL datetime range.
 */
namespace ralraRex.Contracts.Client.GosContract.Validation
{
    using ralraRex.CommonEx;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Contracts.Client.GosContract.BusinessObject;

    internal class AbsentDateValidationError : BaseValidationError
    {
        public AbsentDateValidationError(GOS_CONTRACT obj)
        {
            if (InvalidPeriodValidationError.DateEmpty(obj.DATE))
            {
                this._message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_DATE_VALIDATION", new object[0]);
            }
        }
    }
}

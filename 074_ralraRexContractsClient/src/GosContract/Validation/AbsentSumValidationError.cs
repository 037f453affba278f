/*
 * Flags a contract whose SUMM is zero or negative by setting the localized message; a positive sum
 * leaves _message untouched.
 */
namespace ralraRex.Contracts.Client.GosContract.Validation
{
    using ralraRex.CommonEx;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Contracts.Client.GosContract.BusinessObject;

    internal class AbsentSumValidationError : BaseValidationError
    {
        public AbsentSumValidationError(GOS_CONTRACT obj)
        {
            if (obj.SUMM <= 0)
            {
                this._message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_SUM_VALIDATION", new object[0]);
            }
        }
    }
}

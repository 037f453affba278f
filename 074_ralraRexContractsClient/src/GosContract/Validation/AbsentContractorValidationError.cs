/*
 * Flags a contract with no contractor: an ID_CONTRACTOR of zero or below sets the localized
 * message, otherwise _message is left untouched.
 */
namespace ralraRex.Contracts.Client.GosContract.Validation
{
    using ralraRex.CommonEx;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Contracts.Client.GosContract.BusinessObject;

    internal class AbsentContractorValidationError : BaseValidationError
    {
        public AbsentContractorValidationError(GOS_CONTRACT obj)
        {
            if (obj.ID_CONTRACTOR <= 0L)
            {
                this._message = SysMessage.GetMessage("GOS_CONTRACT_ABSENT_CONTRACTOR_VALIDATION", new object[0]);
            }
        }
    }
}

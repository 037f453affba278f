/*
 * A validation error for a document whose DocDate lies outside the contract's start and end dates.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
    internal class InvalidDocPeriodValidationError : BaseValidationError
    {
        public InvalidDocPeriodValidationError(GOS_CONTRACT contract, IGosContractDoc doc)
        {
            var date = doc.DocDate;

            // An END_DATE of DateTime.MinValue means no upper bound, so only START_DATE applies.
            // Both bounds are inclusive: a date equal to END_DATE passes, and one day before
            // START_DATE fails.
            if (((date > contract.END_DATE) && (contract.END_DATE != DateTime.MinValue)) || 
                (date < contract.START_DATE))
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_DOC_PERIOD_VALIDATION");
            }
        }
    }
}

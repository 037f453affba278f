/*
 * Warning counterpart of the movement validation error. It takes the same inputs and gets its
 * message the same way. Which base class is used depends only on whether the caller picks
 * CreateWarning or CreateError.
 */
using System;

using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Server.Core.LgotaMovings.Validation
{
    public class LgotaMovingsValidationWarning : BaseValidationWarning
    {
        public LgotaMovingsValidationWarning(
            long idStoreFrom,
            long idStoreTo,
            long idContractorTo,
            MovingGrantsConfiguration configuration,
            Func<long, STORE> resolveStore,
            Func<long, CONTRACTOR> resolveContractor)
        {
          _message = LgotaMovingsValidator.Validate(idStoreFrom, idStoreTo, idContractorTo, configuration, resolveStore, resolveContractor);
        }
    }
}

/*
 * Validation error whose message is computed once, in the constructor, by LgotaMovingsValidator.
 * The validator returns an empty string when the move is permitted or cannot be checked. The
 * result is stored in the base class's _message field.
 */
using System;

using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Server.Core.LgotaMovings.Validation
{
  public class LgotaMovingsValidationError : BaseValidationError
  {
    public LgotaMovingsValidationError(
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

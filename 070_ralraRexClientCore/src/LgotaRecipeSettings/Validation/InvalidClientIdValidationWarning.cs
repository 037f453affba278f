/*
 * Validation warning that sets its message only when the given service settings have a null or
 * empty ClientId; otherwise this constructor leaves _message untouched.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Hosts;

namespace ralraRex.Client.Core.LgotaRecipeSettings.Validation
{
    internal class InvalidClientIdValidationWarning : BaseValidationWarning
    {
        public InvalidClientIdValidationWarning(LgotaRecipeServiceSettings lgotaRecipeServiceSettings)
        {
            // A whitespace-only ClientId is not caught, and a null settings argument throws
            // NullReferenceException here.
            if (string.IsNullOrEmpty(lgotaRecipeServiceSettings.ClientId))
            {
                _message = "Не задан ид клиента";
            }
        }
    }
}

/*
 * Validation warning that sets its message only when the given service settings have a null or
 * empty Url; otherwise this constructor leaves _message untouched.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Hosts;

namespace ralraRex.Client.Core.LgotaRecipeSettings.Validation
{
    internal class InvalidUrlValidationWarning : BaseValidationWarning
    {
        public InvalidUrlValidationWarning(LgotaRecipeServiceSettings lgotaRecipeServiceSettings)
        {
            // Only presence is checked, so a malformed or whitespace-only Url passes without a
            // message.
            if (string.IsNullOrEmpty(lgotaRecipeServiceSettings.Url))
            {
                _message = "Не задан URL";
            }
        }
    }
}

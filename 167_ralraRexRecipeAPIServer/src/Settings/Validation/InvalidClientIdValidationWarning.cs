/*
 * Validation item that carries a message only when the settings' client id is null or empty;
 * otherwise its message stays unset.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.RecipeAPI.Server.Settings.Validation
{
	internal class InvalidClientIdValidationWarning : BaseValidationWarning
	{
		public InvalidClientIdValidationWarning(RetailRecipeSettings retailRecipeSettings)
		{
			if (string.IsNullOrEmpty(retailRecipeSettings.ClientId))
			{
				_message = "Не задан ид клиента";
			}
		}
	}
}

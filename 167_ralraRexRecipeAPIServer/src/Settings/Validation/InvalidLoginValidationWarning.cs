/*
 * Validation item that carries a message only when the settings' login is null or empty; otherwise
 * its message stays unset.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.RecipeAPI.Server.Settings.Validation
{
	internal class InvalidLoginValidationWarning : BaseValidationWarning
	{
		public InvalidLoginValidationWarning(RetailRecipeSettings retailRecipeSettings)
		{
			if (string.IsNullOrEmpty(retailRecipeSettings.Login))
			{
				_message = "Не задан Логин";
			}
		}
	}
}

/*
 * Validation item that carries a message only when the settings' password is null or empty;
 * otherwise its message stays unset.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.RecipeAPI.Server.Settings.Validation
{
	internal class InvalidPasswordValidationWarning : BaseValidationWarning
	{
		public InvalidPasswordValidationWarning(RetailRecipeSettings retailRecipeSettings)
		{
			if (string.IsNullOrEmpty(retailRecipeSettings.Password))
			{
				_message = "Не задан Пароль";
			}
		}
	}
}

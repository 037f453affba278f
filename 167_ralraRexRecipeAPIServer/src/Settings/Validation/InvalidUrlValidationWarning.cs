/*
 * Validation item that carries a message only when the settings' URL is null or empty; otherwise
 * its message stays unset.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.RecipeAPI.Server.Settings.Validation
{
	internal class InvalidUrlValidationWarning : BaseValidationWarning
	{
		public InvalidUrlValidationWarning(RetailRecipeSettings retailRecipeSettings)
		{
			if (string.IsNullOrEmpty(retailRecipeSettings.Url))
			{
				_message = "Не задан URL";
			}
		}
	}
}

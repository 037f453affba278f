/*
 * Fails validation of a new-style store place whose name is null or empty.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.StorePlace.New.Validation
{
	internal class InvalidStorePlaceNameValidationError: BaseValidationError
	{
		public InvalidStorePlaceNameValidationError(StorePlace obj)
		{
			// A name made only of whitespace passes this check.
			if (string.IsNullOrEmpty(obj.Name))
			{
				_message = "Не задано наименование";
			}
		}
	}
}

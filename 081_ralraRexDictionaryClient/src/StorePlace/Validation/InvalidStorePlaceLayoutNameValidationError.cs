/*
 * Fails validation of a store place layout whose name is null or empty.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.StorePlace.Validation
{
	class InvalidStorePlaceLayoutNameValidationError : BaseValidationError
	{
		public InvalidStorePlaceLayoutNameValidationError(StorePlaceLayout obj)
		{
			// A name made only of whitespace passes this check.
			if (String.IsNullOrEmpty(obj.Name))
			{
				_message = "Не задано наименование";
			}
		}
	}
}

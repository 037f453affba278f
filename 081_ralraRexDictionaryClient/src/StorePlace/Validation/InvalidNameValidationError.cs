/*
 * Fails validation of a STORE_PLACE whose NAME is null or empty.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client;

namespace ralraRex.Dictionary.Client.StorePlace.Validation
{
	class InvalidNameValidationError: BaseValidationError
	{
		public InvalidNameValidationError(STORE_PLACE obj)
		{
			// A name made only of whitespace passes this check.
			if (String.IsNullOrEmpty(obj.NAME))
			{
				_message = "Не задано наименование";
			}
		}
	}
}

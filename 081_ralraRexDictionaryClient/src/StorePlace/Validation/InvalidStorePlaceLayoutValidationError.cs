/*
 * Fails validation of a STORE_PLACE whose layout id is not positive.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client;

namespace ralraRex.Dictionary.Client.StorePlace.Validation
{
	class InvalidStorePlaceLayoutValidationError: BaseValidationError
	{
		public InvalidStorePlaceLayoutValidationError(STORE_PLACE obj)
		{
			// Zero and negative ids are both treated as having no layout selected.
			if (obj.IdStorePlaceLayout <= 0)
			{
				_message = "Не задано обрудование";
			}
		}
	}
}

/*
 * Fails validation when StorePlaceController reports that the given store place is not unique.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client;

namespace ralraRex.Dictionary.Client.StorePlace.Validation
{
	class StorePlaceAlreadyExistsValidationError: BaseValidationError
	{
		public StorePlaceAlreadyExistsValidationError(StorePlaceController controller, STORE_PLACE storePlace)
		{
			// The uniqueness rule itself lives in IsUniqueStorePlace. This class only turns a
			// false result into the message.
			if (!controller.IsUniqueStorePlace(storePlace))
			{
				_message = "Место хранения с такими параметрами уже существует";
			}
		}
	}
}

/*
 * Warns when a lot already sits in another store place, using the same three checks as the goods
 * warning.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.StorePlace.New.Validation
{
	internal class LotAlreadyBelongsToOtherStorePlaceValidationWarning: BaseValidationWarning
	{
		public LotAlreadyBelongsToOtherStorePlaceValidationWarning(StorePlace storePlace, StorePlaceLot item)
		{
			// The warning needs a different place id, a non-empty item id and an item that is not
			// deleted.
			if (storePlace.IdStorePlace != item.IdStorePlace && item.IdStorePlace != Guid.Empty && !item.Deleted)
			{
				_message = "Партия уже находится в другом месте хранения";
			}
		}
	}
}

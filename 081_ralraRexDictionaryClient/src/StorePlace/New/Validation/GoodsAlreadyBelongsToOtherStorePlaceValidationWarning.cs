/*
 * Warns when a goods item already belongs to another store place. The message is set only when all
 * three checks in the constructor pass.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Dictionary.Client.StorePlace.New.Validation
{
	internal class GoodsAlreadyBelongsToOtherStorePlaceValidationWarning: BaseValidationWarning
	{
		public GoodsAlreadyBelongsToOtherStorePlaceValidationWarning(StorePlace storePlace, StorePlaceGoods item)
		{
			// Example: the place id is A and the item id is B. If B is non-empty and the item is
			// not deleted, the warning is set. An empty id or a deleted item gives no warning.
			if (storePlace.IdStorePlace != item.IdStorePlace && item.IdStorePlace != Guid.Empty && !item.Deleted)
			{
				_message = "Рекоммендованное место хранения товара уже задано";
			}
		}
	}
}

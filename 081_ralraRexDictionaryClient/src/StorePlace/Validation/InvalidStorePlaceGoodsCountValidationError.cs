/*
 * Fails a goods item already linked to five or more store places. It sets both a per-item message
 * and a summary message.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client;

namespace ralraRex.Dictionary.Client.StorePlace.Validation
{
	class InvalidStorePlaceGoodsCountValidationError: BaseSummaryValidationError
	{
		public InvalidStorePlaceGoodsCountValidationError(StorePlaceGoods goods)
		{
			// Spc 4 passes and Spc 5 fails. Any value of 5 or more sets both messages.
			if (goods.Spc >= 5)
			{
				_summaryMessage = "Некоторые товары уже привязаны к 5 или более местам хранения";
				_message = "Товар уже привязан к 5 или более местам хранения";
			}
		}
	}
}

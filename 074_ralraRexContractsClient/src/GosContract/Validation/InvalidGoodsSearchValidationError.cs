/*
 * A summary validation error built from a goods search result such as GetGoods returns; Unbind and
 * Invalid each set their own full and summary messages.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.Client;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
	internal class InvalidGoodsSearchValidationError : BaseSummaryValidationError
	{
		public InvalidGoodsSearchValidationError(GosContractGoodsSearchResult searchResult)
		{
			// There is no default branch: any other value, Bind included, leaves both messages
			// unset.
			switch (searchResult)
			{
				case GosContractGoodsSearchResult.Unbind:
					{
						_message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_GOODS_SEARCH_VALIDATION_UNBIND");
						_summaryMessage = SysMessage.GetMessage("GOS_CONTRACT_INVALID_GOODS_SEARCH_VALIDATION_UNBIND_S");
						break;
					}
				case GosContractGoodsSearchResult.Invalid:
					{
						_message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_GOODS_SEARCH_VALIDATION_INVALID");
						_summaryMessage = SysMessage.GetMessage("GOS_CONTRACT_INVALID_GOODS_SEARCH_VALIDATION_INVALID_S");
						break;
					}
			}
		}
	}
}

/*
 * A summary validation error for a document item that IsItemKizBox does not accept but whose
 * numerator or denominator is not 1; it sets both the full and the summary message.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.Client;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
	internal class InvalidDocItemDenominatorValidationError : BaseSummaryValidationError
	{
		public InvalidDocItemDenominatorValidationError(IGosContractDocItem item)
		{
			var isKizBox = GosContractDocValidator.IsItemKizBox(item);

			// Items that IsItemKizBox accepts may carry any fraction and are not checked here.
			if (!isKizBox)
			{
				if ((item.DENOMINATOR != 1) || (item.NUMERATOR != 1))
				{
					_message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_DOC_ITEM_DENOMINATOR_VALIDATION");
					_summaryMessage = SysMessage.GetMessage("GOS_CONTRACT_INVALID_DOC_ITEM_DENOMINATOR_VALIDATION_S");
				}
			}
		}
	}
}

/*
 * A validation warning raised when the value of a document's items, priced from the contract's
 * goods lines, exceeds what remains of the contract, SUMM minus ADD_SUM. Return acts,
 * disassembling acts and fictive contracts skip the check. Items with no matching goods line add
 * nothing.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
	internal class InvalidSumValidationError : BaseValidationWarning
    {
        public InvalidSumValidationError(GOS_CONTRACT contract, IGosContractDoc doc)
        {
	        if ((doc.GosContractDocType == GosContractDocType.ActReturn) ||
	            (doc.GosContractDocType == GosContractDocType.ActDisassembling))
	        {
		        return;
	        }

			if (contract.IS_FICTIVE)
			{
				return;
			}

			var currentSum = (contract.SUMM - contract.ADD_SUM);
			decimal docSum = 0;

			foreach (var item in doc.Items)
			{
				var goods = contract.Goods.Find(x => x.ID_GOS_CONTRACT_GOODS == item.ID_GOS_CONTRACT_GOODS);

				if (goods != null)
				{
					var isKizBox = GosContractDocValidator.IsItemKizBox(item);

					// A box item is priced at NUMERATOR/DENOMINATOR of the line price, rounded to
					// two decimals: a price of 100 at 1/3 gives 33.33. A zero denominator uses the
					// full price.
					var itemSum = ((isKizBox) && (item.DENOMINATOR != 0)) ? Math.Round(goods.PRICE * ((decimal)item.NUMERATOR / item.DENOMINATOR), 2) :
						goods.PRICE;

					docSum += (itemSum * item.QTY);
				}
			}

			if (docSum > currentSum)
			{
				_message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_SUM_VALIDATION", contract.SUMM, contract.ADD_SUM, docSum, docSum - currentSum);
			}
		}
	}
}

/*
 * Builds an error when a document item's price differs from the contract goods line's price. It
 * sets no message when no goods line was found or when the contract uses referent prices.
 */
using System;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Client.GosContract.Validation;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
namespace ralraRex.Contracts.Client.GosContract.Validation
{
    class InvalidGoodsPriceOverdueValidationError : BaseSummaryValidationError
    {
        public InvalidGoodsPriceOverdueValidationError(GOS_CONTRACT contract, IGosContractDocItem item, GOS_CONTRACT_GOODS found)
        {
            if (found == null)
                return;
            if (contract.REFERENT_PRICE)
                return;
            bool kizBox = GosContractDocValidator.IsItemKizBox(item);
            // For box items the item price is scaled by DENOMINATOR/NUMERATOR and rounded to two
            // decimals; PRICE 100, NUMERATOR 10 and DENOMINATOR 1 give 10.00. Box items with
            // NUMERATOR 0 never fail this check.
            decimal etalonPrice = item.NUMERATOR != 0 ? Math.Round(item.PRICE * ((decimal)item.DENOMINATOR / (decimal)item.NUMERATOR) , 2) : 0;
            if ((kizBox && item.NUMERATOR != 0 && etalonPrice != found.PRICE) || (!kizBox && item.PRICE != found.PRICE))
            {
                _message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_GOODS_PRICE_OVERDUE_VALIDATION", found.PRICE, item.PRICE);
                _summaryMessage = SysMessage.GetMessage("GOS_CONTRACT_INVALID_GOODS_PRICE_OVERDUE_VALIDATION_S");
            }
        }
    }
}

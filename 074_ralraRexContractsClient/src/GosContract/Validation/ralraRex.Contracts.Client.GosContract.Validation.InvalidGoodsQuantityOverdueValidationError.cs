/*
 * Checks that document items do not take more of a contract goods line than it has left. The error
 * class and the matching warning both call the same static GetMessage, so the rule is kept in one
 * place. The remaining amount is QTY minus ADD_QTY. The check adds the quantities of the
 * document's other items that point to the same goods line, then the current item, and builds
 * messages when the total exceeds the remaining amount.
 */
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using System;
namespace ralraRex.Contracts.Client.GosContract.Validation
{
    class InvalidGoodsQuantityOverdueValidationError : BaseSummaryValidationError
    {
        public InvalidGoodsQuantityOverdueValidationError(IGosContractDoc doc, IGosContractDocItem item, GOS_CONTRACT_GOODS found)
        {
            InvalidGoodsQuantityOverdueValidator.GetMessage(doc, item, found, out _message, out _summaryMessage);
        }
    }
    static class InvalidGoodsQuantityOverdueValidator
    {
        public static void GetMessage(IGosContractDoc doc, IGosContractDocItem item, GOS_CONTRACT_GOODS found, out string message, out string summaryMessage)
        {
            // Both outputs stay null when there is no problem, which callers can read as passing.
            message = null;
            summaryMessage = null;
            if (found == null)
                return;
            // Return and disassembly acts are not checked against the remaining quantity.
            if (doc.GosContractDocType == GosContractDocType.ActReturn || doc.GosContractDocType == GosContractDocType.ActDisassembling)
                return;
            decimal overdue = found.QTY - found.ADD_QTY;
            decimal docOverdue = 0;
            foreach (IGosContractDocItem fitem in doc.Items)
            {
                // The reference comparison leaves out the current item here, because it is added
                // separately as itemQty.
                if (fitem != item && fitem.ID_GOS_CONTRACT_GOODS == item.ID_GOS_CONTRACT_GOODS)
                {
                    if (GosContractDocValidator.IsItemKizBox(fitem) && fitem.DENOMINATOR != 0)
                        docOverdue += Math.Round(fitem.QTY * ((decimal)fitem.NUMERATOR / (decimal)fitem.DENOMINATOR), 2);
                    else
                        docOverdue += fitem.QTY;
                }
            }
            // Box quantities are converted by NUMERATOR/DENOMINATOR and rounded; QTY 3, NUMERATOR
            // 10 and DENOMINATOR 1 give 30. With 25 remaining and no other items, 30 > 25 fails.
            // The message reports the item's unconverted QTY.
            decimal itemQty = (GosContractDocValidator.IsItemKizBox(item) && item.DENOMINATOR != 0) ? Math.Round(item.QTY * ((decimal)item.NUMERATOR / (decimal)item.DENOMINATOR), 2) : item.QTY;
            if (docOverdue + itemQty > overdue)
            {
                message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_GOODS_QUANTITY_OVERDUE_VALIDATION", found.QTY, overdue, item.QTY, docOverdue);
                summaryMessage = SysMessage.GetMessage("GOS_CONTRACT_INVALID_GOODS_QUANTITY_OVERDUE_VALIDATION_S");
            }
        }
    }
}

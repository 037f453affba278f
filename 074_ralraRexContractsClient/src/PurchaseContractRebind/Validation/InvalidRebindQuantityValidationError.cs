using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.PurchaseContractRebind.Validation
{
    /// <summary>
    /// A line moves a positive quantity, and a lot line no more than the lot's remainder.
    /// </summary>
    internal class InvalidRebindQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidRebindQuantityValidationError(PURCHASE_CONTRACT_REBIND_ITEM item)
        {
            if (item.QTY <= 0)
                _message = "Количество должно быть больше нуля";
            else if (item.ID_LOT_GLOBAL != System.Guid.Empty && item.QTY > item.REMAIN)
                _message = string.Format("Количество больше остатка партии ({0:0.###})", item.REMAIN);
            _summaryMessage = _message == null ? null : "Неверное количество в строках документа";
        }
    }
}

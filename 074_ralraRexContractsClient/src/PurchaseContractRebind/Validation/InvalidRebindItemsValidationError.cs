using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.PurchaseContractRebind.Validation
{
    /// <summary>
    /// A rebind document needs its contract and at least one line.
    /// </summary>
    internal class InvalidRebindItemsValidationError : BaseValidationError
    {
        public InvalidRebindItemsValidationError(PURCHASE_CONTRACT_REBIND doc)
        {
            if (doc.ID_CONTRACT == System.Guid.Empty)
                _message = "Не указан договор";
            else if (doc.Items.Count == 0)
                _message = "Не указаны строки документа";
        }
    }
}

/*
 * Error when the contract's lot number differs from the government contract's. The check is
 * skipped when either contract is null.
 */
using ralraRex.Contracts.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.Contracts.Client.GosContract.BusinessObject;

namespace ralraRex.Invoice.Client.Validation
{
  class InvalidLotNumValidationError : BaseValidationError
  {
    public InvalidLotNumValidationError(CONTRACTS_WITH_GOODS contract, GOS_CONTRACT gosContract)
    {
      if (contract == null) { return; }
      if (gosContract == null) { return; }
      string contLotNum = contract.LOT_NUM;
      string gosContLotNum = gosContract.LOT_NUM;
      // Null and empty compare as equal here, and both are shown with the same placeholder.
      if ((contLotNum ?? string.Empty) != (gosContLotNum ?? string.Empty))
      {
        // In the message an empty side is shown as the placeholder literal rather than as blank
        // text.
        if (string.IsNullOrEmpty(contLotNum))
        { contLotNum = "<пусто>"; }
        if (string.IsNullOrEmpty(gosContLotNum))
        { gosContLotNum = "<пусто>"; }
        // Message arguments are the contract's lot number first, then the government contract's.
        _message = SysMessage.GetMessage("INVOICE_INVALID_LOT_NUM_VALIDATION", contLotNum, gosContLotNum);
      }
        
    }
  }
}

/*
 * Flags an invoice line whose store differs from the document's store, setting both a per-line and
 * a summary message; otherwise no message is set.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InvoiceOut.Validation
{
  internal class InvalidLotStoreValidationError : BaseSummaryValidationError
  {
    public InvalidLotStoreValidationError(INVOICE_OUT obj, INVOICE_OUT_ITEM item)
    {
      if(item.ID_STORE != obj.ID_STORE)
      {
        _message = @"Партия не принадлежит выбранному складу";
        _summaryMessage = @"Некоторые партии не принадлежат выбранному складу";
      }
    }
  }
}

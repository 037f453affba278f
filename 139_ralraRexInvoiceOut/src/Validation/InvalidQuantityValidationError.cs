using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InvoiceOut.Validation
{
  internal class InvalidQuantityValidationError : BaseSummaryValidationError
  {
    /// <summary>
    /// Zero and negative quantities are both rejected.
    /// </summary>
    public InvalidQuantityValidationError(INVOICE_OUT_ITEM item)
    {
      if (item.QUANTITY <= 0)
      {
        _message = @"Указано неверное количество товара";
        _summaryMessage = @"Для некоторых строк документа указано неверное количество товара";
      }
    }
  }
}

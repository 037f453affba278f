/*
 * Builds an error listing each operational request line that the invoice would overfill. Invoice
 * items are matched to a request line by equal goods name and sale price and their quantities are
 * summed. The line fails when that sum plus the quantity already performed exceeds the requested
 * quantity.
 */
using System;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Server;

namespace ralraRex.InvoiceOut.Validation
{
  internal class InvalidQuantityReqOperValidationError : BaseValidationError
  {
    public InvalidQuantityReqOperValidationError(INVOICE_OUT obj)
    {
      var ingoingList = new REQUEST_OPERATIONAL_BL().LoadItems(obj.ID_DOC_BASE_GLOBAL).ToList();

      // Example: Q_REQ 10 and Q_PERF 4 with matching items totaling 7 gives 11 and fails, while a
      // total of 6 gives exactly 10 and passes.
      var ingoingangQuantityError = ingoingList
        .Where(req => req.Q_REQ < obj.Items.Where(it => it.GOODS_NAME == req.GOODS_NAME && it.PRICE_SAL == req.PRICE).Sum(it => it.QUANTITY) + req.Q_PERF)
        .Aggregate(String.Empty, (s, req) => s + $@"Товар {req.GOODS_NAME}{Environment.NewLine}Кол-во в накладной {obj.Items.Where(it => it.GOODS_NAME == req.GOODS_NAME && it.PRICE_SAL == req.PRICE).Sum(it => it.QUANTITY)}{Environment.NewLine}Кол-во исполненное {req.Q_PERF}{Environment.NewLine}Кол-во в заявке {req.Q_REQ}{Environment.NewLine}");
        
      if(!String.IsNullOrEmpty(ingoingangQuantityError))
      {
        _message =
          $@"Для накладной найдены строки с кол-вом превышающим кол-во в заявке:{Environment.NewLine}" + ingoingangQuantityError;
      }
    }
  }
}

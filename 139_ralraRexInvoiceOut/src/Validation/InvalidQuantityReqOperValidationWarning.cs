/*
 * Builds a warning listing operational request lines whose requested quantity is below the summed
 * quantity of invoice items with the same goods name and sale price. Unlike the error check, the
 * quantity already performed is not added.
 */
using System;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Server;

namespace ralraRex.InvoiceOut.Validation
{
  internal class InvalidQuantityReqOperValidationWarning : BaseValidationWarning
  {
    public InvalidQuantityReqOperValidationWarning(INVOICE_OUT obj)
    {
      var ingoingList = new REQUEST_OPERATIONAL_BL().LoadItems(obj.ID_DOC_BASE_GLOBAL).ToList();

      // Example: Q_REQ 10 with matching items of 4 and 7 gives 11 and is listed, while a total of
      // exactly 10 is not.
      var ingoingangQuantityError = ingoingList
        .Where(req => req.Q_REQ < obj.Items.Where(it => it.GOODS_NAME == req.GOODS_NAME && it.PRICE_SAL == req.PRICE).Sum(it => it.QUANTITY))
        .Aggregate(String.Empty, (s, req) => s + $@"Товар {req.GOODS_NAME}{Environment.NewLine}Кол-во в накладной {obj.Items.Where(it => it.GOODS_NAME == req.GOODS_NAME && it.PRICE_SAL == req.PRICE).Sum(it => it.QUANTITY)}{Environment.NewLine}Кол-во в заявке {req.Q_REQ}{Environment.NewLine}");
        
      if(!String.IsNullOrEmpty(ingoingangQuantityError))
      {
        _message =
          $@"Для накладной найдены строки с кол-вом превышающим кол-во в заявке:{Environment.NewLine}" + ingoingangQuantityError;
      }
    }
  }
}

/*
 * Per-item warning raised when the quantity available through linked operational requests is below
 * the invoice quantity. The message lists each linked request's available quantity, ordered by
 * request number.
 */
using ralraRex.CommonEx.Base.Validation;
using System.Data;
using System.Linq;
using System.Text;

namespace ralraRex.InvoiceOut.Validation
{
    public class InvalidReqOperExceedQtyItemValidationWarning : BaseValidationWarning
    {
        public InvalidReqOperExceedQtyItemValidationWarning(INVOICE_OUT_ITEM item)
        {
            StringBuilder sb = new StringBuilder();
            // Sums Q_TAKE over links that have a lot; for example, 3 and 2 give 5, and with
            // QUANTITY 7 the warning is raised.
            var rtTotal = item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT.Where(di => di.Value.REQUEST_OPERATIONAL_LOT != null).Sum(di => di.Value.REQUEST_OPERATIONAL_LOT.Q_TAKE);
            // A total of zero, for example when no link has a lot, produces no warning, even if
            // QUANTITY is positive.
            if (rtTotal != 0 && rtTotal < item.QUANTITY)
            {
                sb.AppendLine(string.Format("Превышено количество товара \"{0}\": в оперативных заявках доступно - {1}, в накладной - {2}", item.GOODS_NAME, rtTotal, item.QUANTITY));
                var operOrdered = item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT.Where(ro => ro.Value.REQUEST_OPERATIONAL != null).OrderBy(ro => ro.Value.REQUEST_OPERATIONAL.NUMBER);
                foreach (var rod in operOrdered)
                {
                    // Requests without a lot are skipped in the listing, although they take part
                    // in the ordering.
                    if (rod.Value.REQUEST_OPERATIONAL_LOT != null)
                    {
                        sb.AppendLine(string.Format("В оперативной заявке \"{0}\" доступно - {1}", rod.Value.REQUEST_OPERATIONAL.NUMBER, rod.Value.REQUEST_OPERATIONAL_LOT.Q_TAKE));
                    }
                }
            }

            if (sb.Length > 0)
            {
                _message = sb.ToString();
            }
        }
    }
}

/*
 * Checks that all operational requests linked to an outgoing invoice belong to one contractor,
 * covering both the newly chosen requests and those already attached to its items. The two lists
 * are merged, duplicates by global id are dropped, and every request is compared with the first.
 * On any mismatch, the message lists each request with its number and contractor name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Server;

namespace ralraRex.InvoiceOut.Validation
{
    public class InvalidReqOperNoEqualsContractorsValidationError : BaseValidationError
    {
        public InvalidReqOperNoEqualsContractorsValidationError(IEnumerable<REQUEST_OPERATIONAL> reqOperListNew, INVOICE_OUT invoiceOut)
        {
            //список оперативных заявок для проверки
            List<REQUEST_OPERATIONAL> reqOperList = new List<REQUEST_OPERATIONAL>();

            //список оперативных заявок уже включенных в документ
            List<REQUEST_OPERATIONAL> reqOperListIncluded = new List<REQUEST_OPERATIONAL>();

            // Flattens each item's request dictionary. Entries without a request object are
            // removed, and duplicates collapse to the first one per global id.
            var reqOperIncluded = invoiceOut.Items.SelectMany(io => io.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT);
            if (reqOperIncluded.Any())
            {
                reqOperListIncluded = reqOperIncluded.Select(di => di.Value.REQUEST_OPERATIONAL)
                    .Where(ro => ro != null)
                    .GroupBy(ro => ro.ID_REQUEST_OPERATIONAL_GLOBAL)
                    .Select(ro => ro.First()).ToList();
            }

            // New requests are added first, so when one appears in both lists, the later
            // deduplication keeps the new instance.
            reqOperList.AddRange(reqOperListNew);
            reqOperList.AddRange(reqOperListIncluded);

            if (reqOperList.Any())
            {
                //отсечение дубликатов заявок
                reqOperList = reqOperList.GroupBy(ro => ro.ID_REQUEST_OPERATIONAL_GLOBAL)
                            .Select(rog => rog.First()).ToList();
                
                // The first request after deduplication is the reference, so with a single request
                // the check always passes.
                var firstRow = reqOperList.First();

                //все ли заявки имеют одинакового контрагента
                var equals = reqOperList.All(ro=>ro.ID_CONTRACTOR_GLOBAL == firstRow.ID_CONTRACTOR_GLOBAL);

                if (!equals)
                {
                    string msg = String.Format("Найдены не совпадающие контрагенты для выбранных оперативных заявок{0}",
                                               Environment.NewLine);

                    // Lists all requests, not only the mismatched ones, one per line. Example:
                    // request 1 with contractor A and request 2 with contractor B give the header
                    // plus two lines.
                    msg += reqOperList.Aggregate(String.Empty, (s, req) => s +
                                                                           String.Format(
                                                                               "Оперативная заявка \"{1}\", контрагент \"{2}\"{0}",
                                                                               Environment.NewLine, req.NUMBER,
                                                                               req.CONTRACTOR_NAME));

                    if (!String.IsNullOrEmpty(msg))
                    {
                        _message = msg;
                    }
                }
            }

        }
    }
}

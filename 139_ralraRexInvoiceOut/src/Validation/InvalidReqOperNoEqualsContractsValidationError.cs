/*
 * Reports an error when the operational requests tied to an invoice do not all share one contract.
 * It merges the new request list with the requests already linked through the invoice items, keeps
 * one entry per request global id, and compares every contract id with the first entry's. On a
 * mismatch the message lists each distinct request's number and contract name. With no requests,
 * or with one shared contract, the message stays unset.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Request.BusinessObjects;

namespace ralraRex.InvoiceOut.Validation
{
  /// <summary>
  /// Ошибка: оперативная заявка из строки документа имеет договор отличный от договора в текущем документе
  /// </summary>
  public class InvalidReqOperNoEqualsContractsValidationError : BaseValidationError
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="reqOperListNew">Новый список оперативных заявок для документа</param>
    /// <param name="invoiceOut">Тукущий документ</param>
    public InvalidReqOperNoEqualsContractsValidationError(IEnumerable<REQUEST_OPERATIONAL> reqOperListNew, INVOICE_OUT invoiceOut)
    {
      var reqOperList = new List<REQUEST_OPERATIONAL>();
      var oldReqOperList = new List<REQUEST_OPERATIONAL>();

      var old = invoiceOut.Items.SelectMany(io => io.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT);

      if (old.Any())
      {
        // Null request references in the item links are skipped, and grouping keeps one request
        // per id.
        oldReqOperList = (from di in old.Select(di => di.Value.REQUEST_OPERATIONAL)
                          where di != null
                          group di by di.ID_REQUEST_OPERATIONAL_GLOBAL into ro
                          select ro.First()).ToList();
      }

      reqOperList.AddRange(reqOperListNew);
      reqOperList.AddRange(oldReqOperList);

      if (reqOperList.Any())
      {
        // New requests are added first, so for an id found in both lists the new entry is the one
        // kept.
        reqOperList = (from ro in reqOperList
                       group ro by ro.ID_REQUEST_OPERATIONAL_GLOBAL into rog
                       select rog.First()).ToList();


        var roFirst = reqOperList.First();

        var areEqual = reqOperList.All(ro => ro.ID_CONTRACTS_GLOBAL == roFirst.ID_CONTRACTS_GLOBAL);

        if (!areEqual)
        {
          var message = $@"Найдены не совпадающие договора для выбранных оперативных заявок{System.Environment.NewLine}";

          message += reqOperList.Aggregate(string.Empty, (s, req) => s + $@"Оперативная заявка ""{req.NUMBER}"", договор ""{req.CONTRACTS_NAME}""{System.Environment.NewLine}");

          if (!string.IsNullOrEmpty(message))
            _message = message;
        }
      }
    }
  }
}

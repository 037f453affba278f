/*
 * Looks up a document's header and lines in the document cache by number and date, and fills the
 * KizDocument from the first cached document of the notification factory's operation type that
 * matches both. A not-found error is written up front, so it remains whenever nothing matches or
 * the factory is not a notification factory. A match erases errors of the target state. Header
 * fields are then copied, ReceiveType is reset to 0, and every cached line is added as a new
 * KizItem. All of this runs inside a task started with Task.Factory.StartNew.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System;
    using System.Threading.Tasks;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.Traces;

    public class GTINInfoFromCacheService : GTINService
    {
        [GTINFriendlyFault("Не удалось получить входящие документы")]
        public override Task<KizDocument> Execute(KizDocument kd, IGTINFactory gf)
        {
            return Task<KizDocument>.Factory.StartNew(() =>
                                                      {
                                                          // The message embeds the document number and outer
                                                          // date being searched for.
                                                          kd.WriteError(-2, $"Не найден документ [{kd.DocNum} от {kd.DocDateOut}]", gf.CurrentState);
                                                          try
                                                          {
                                                              // Without a notification factory the document is
                                                              // returned with only the not-found error set.
                                                              if (!(gf is IGTINNotificationFactory n))
                                                                  return kd;

                                                              foreach (var doc in Kz.Cache.Document.GetAll(n.OperationTypeCode)) {
                                                                  // A cached document is taken only when both its
                                                                  // number and its date equal the ones on kd.
                                                                  if (doc.DocNum != kd.DocNum)
                                                                      continue;

                                                                  if (doc.DocDate != kd.DocDateOut)
                                                                      continue;

                                                                  kd.EraseErrors(gf.TargetState);

                                                                  kd.DocumentOutId     = doc.Id              ;
                                                                  kd.KizOperationCode  = doc.ActionId        ;
                                                                  kd.OperationDate     = doc.OperationDate   ;
                                                                  kd.TurnoverType      = doc.TurnoverType    ;
                                                                  kd.Source            = doc.Source          ;
                                                                  // ReceiveType is always set to 0, not taken from the
                                                                  // cached document.
                                                                  kd.ReceiveType       = 0                   ;
                                                                  kd.ContractType      = doc.ContractType    ;
                                                                  kd.ContractNum       = doc.ContractNum     ;
                                                                  kd.DocNum            = doc.DocNum          ;
                                                                  kd.DocDateOut        = doc.DocDate         ;
                                                                  kd.SubjectId         = doc.SubjectId       ;
                                                                  kd.ReceiverId        = doc.ReceiverId      ;

                                                                  // The new items reuse ID_DOCUMENT and
                                                                  // ID_DOCUMENT_ITEM of the first item already on kd;
                                                                  // with no items both stay Guid.Empty, so every added
                                                                  // line shares the same pair.
                                                                  var docId = Guid.Empty;
                                                                  var itemId = Guid.Empty;

                                                                  if (kd.Items.Length > 0) {
                                                                      var item = kd.Items[0];

                                                                      docId = item.ID_DOCUMENT;
                                                                      itemId = item.ID_DOCUMENT_ITEM;
                                                                   }

                                                                  // Each cached line becomes one KizItem carrying its
                                                                  // SGTIN, SSCC, cost and VAT.
                                                                  foreach (var itemEx in doc.Items) {
                                                                      kd.Add(new KizItem {
                                                                          GTIN_SGTIN = itemEx.Sgtin,
                                                                          SSCC = itemEx.Sscc,
                                                                          ID_DOCUMENT = docId,
                                                                          ID_DOCUMENT_ITEM = itemId,
                                                                          COST = itemEx.Cost,
                                                                          VAT_VALUE = itemEx.Vat
                                                                      });
                                                                  }

                                                                  // Only the first matching cached document is used;
                                                                  // later ones with the same number and date are
                                                                  // ignored.
                                                                  break;
                                                              }

                                                              // Reached with or without a match; only the
                                                              // not-found error written at the start shows that
                                                              // none was found.
                                                              return kd;
                                                          }
                                                          catch (Exception e) {
                                                              // A non-GTIN exception is wrapped so that a
                                                              // non-blank Description becomes ErrorOuterNote
                                                              // before the factory's fault is passed to
                                                              // Kz.Guard.Throw.
                                                              var ge = e as GTINException ?? new GTINException(e);

                                                              if (!string.IsNullOrWhiteSpace(ge.Description))
                                                                  kd.ErrorOuterNote = ge.Description;

                                                              Kz.Guard.Throw(gf.CreateFault());

                                                              return kd;
                                                          }
                                                      });
        }
    }
}

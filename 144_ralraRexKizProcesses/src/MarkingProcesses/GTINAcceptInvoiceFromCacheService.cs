/*
 * Confirms the KIZ items of a document from cached incoming documents of the notification
 * factory's operation type, running on a task started with Task.Factory.StartNew. An item moves to
 * the target state when its SGTIN matches a cached document line whose SGTIN and document id pair
 * the SGTIN cache does not report as set. That pair is then set, so the same line is not counted
 * again. Afterwards every item gets a note, either the not-confirmed message or empty. Unlike the
 * other cache services, ERROR_OUTER is not written here.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System;
    using System.Threading.Tasks;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.Traces;

    public class GTINAcceptInvoiceFromCacheService : GTINService
    {
        [GTINFriendlyFault("Не удалось получить входящие документы")]
        public override Task<KizDocument> Execute(KizDocument kd, IGTINFactory gf)
        {
            return Task<KizDocument>.Factory.StartNew(() =>
                                                      {
                                                          // Errors of the current state are erased before the
                                                          // scan, inside the task.
                                                          kd.EraseErrors(gf.CurrentState);

                                                          try
                                                          {
                                                              var n = gf as IGTINNotificationFactory;

                                                              if (n == null) {
                                                                  return kd;
                                                              }

                                                              var checkNeeded = 0;

                                                              // Every cached document of the operation type is
                                                              // scanned, not only those tied to this document's
                                                              // items.
                                                              foreach (var dx in Kz.Cache.Document.GetAll(n.OperationTypeCode)) {
                                                                  foreach (var ix in dx.Items) {
                                                                      if (string.IsNullOrWhiteSpace(ix.Sgtin))
                                                                          continue;

                                                                      foreach (var iy in kd.Items) {
                                                                          if (string.IsNullOrWhiteSpace(iy.GTIN_SGTIN))
                                                                              continue;

                                                                          // Skips an item when GetSgtin reports this operation
                                                                          // code, SGTIN and cached document id as already set
                                                                          // by SetSgtin below.
                                                                          if (Kz.Cache.Sgtin.GetSgtin(n.OperationTypeCode, iy.GTIN_SGTIN, dx.Id))
                                                                              continue;

                                                                          if (ix.Sgtin != iy.GTIN_SGTIN)
                                                                              continue;

                                                                          iy.StateOuter = gf.TargetState;
                                                                          Kz.Cache.Sgtin.SetSgtin(n.OperationTypeCode, iy.GTIN_SGTIN, dx.Id, true);

                                                                          // checkNeeded counts matches; when it reaches the
                                                                          // item count, for example at the third match for 3
                                                                          // items, the method returns at once, before the note
                                                                          // pass and the State.Save call below.
                                                                          if (++checkNeeded < kd.Items.Length)
                                                                              continue;

                                                                          return kd;

                                                                      }
                                                                  }
                                                              }

                                                              foreach (var iy in kd.Items) {
                                                                  iy.ERROR_OUTER_NOTE = iy.StateOuter != gf.TargetState 
                                                                      ? "Во входящих документах не обнаружено подтверждение КИЗ" 
                                                                      : string.Empty;
                                                              }

                                                              // The state cache saves only on this path; the early
                                                              // return above and the catch block do not save.
                                                              Kz.Cache.State.Save(kd);

                                                              return kd;

                                                          }
                                                          catch (Exception e) {
                                                              // A non-GTIN exception is wrapped so its
                                                              // Description, if any, becomes the document note
                                                              // before the factory's fault is passed to
                                                              // Kz.Guard.Throw; the return after it yields the
                                                              // document if that call returns.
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

/*
 * Confirms the KIZ items of a document against incoming documents held in the document cache.
 * Items whose identifier appears in cached documents of the notification factory's operation type
 * move to the target state. The rest get error -2 and a note, and are then checked against code
 * 605 documents from the same shipper, which replace that error with 605 and the document's
 * comment. A failure becomes the factory's fault, and the state cache saves the document on every
 * exit, early returns included.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System;
    using System.Threading.Tasks;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.Traces;

    public class GTINAcceptFromCacheService : GTINService
    {
        private static Task task = Task.Factory.StartNew(delegate { });

        private async Task Dummy()
        {
            await task;
        }

        [GTINFriendlyFault("Не удалось получить входящие документы")]
        public override async Task<KizDocument> Execute(KizDocument kd, IGTINFactory gf)
        {
            kd.EraseErrors(gf.CurrentState);

            try
            {
                // Without a notification factory the items stay as they are; the finally block
                // still saves them.
                if (!(gf is IGTINNotificationFactory n))
                    return kd;

                // Приемка КИЗ по подтверждениям из кеша документов

                int checkNeeded = 0;

                // s1 is decremented on each match and stops all three loops at zero, so with 3
                // items the scan ends after the third match.
                var s1 = kd.Items.Length;

                n.CreateFilter(kd);

                foreach (var docEx in Kz.Cache.Document.GetAll(kd.Items, n.OperationTypeCode)) {
                    if (s1 <= 0)
                        break;

                    foreach (var itemEx in docEx.Items) {
                        if (s1 <= 0)
                            break;

                        if (string.IsNullOrWhiteSpace(itemEx.GetIdentifier()))
                            continue;

                        foreach (var itemMy in kd.Items) {
                            if (s1 <= 0)
                                break;

                            if (itemMy.GetIdentifier() != itemEx.GetIdentifier())
                                continue;

                            itemMy.StateOuter = gf.TargetState;
                            s1--;
                        }
                    }
                }

                // s2 counts the unconfirmed items; confirmed ones have their error code and note
                // cleared.
                var s2 = 0;

                foreach (var item in kd.Items) {
                    if (item.StateOuter != gf.TargetState) {
                        s2++;

                        item.ERROR_OUTER = -2;
                        item.ERROR_OUTER_NOTE = "Во входящих документах не обнаружено подтверждение КИЗ";
                    }
                    else {
                        item.ERROR_OUTER = 0;
                        item.ERROR_OUTER_NOTE = string.Empty;
                    }
                }

                // Если есть документ-запрет, проставляем соответствующие ошибки

                checkNeeded = 0;

                foreach (var dx in Kz.Cache.Document.GetAll(605)) {
                    if (kd.ShipperId != dx.SubjectId)
                        continue;

                    foreach (var ix in dx.Items) {
                        if (string.IsNullOrWhiteSpace(ix.SgtinSscc))
                            continue;

                        foreach (var iy in kd.Items) {
                            if (iy.StateOuter == gf.TargetState)
                                continue;

                            if (string.IsNullOrWhiteSpace(iy.GTIN_SGTIN))
                                continue;

                            if (iy.GTIN_SGTIN != ix.SgtinSscc)
                                continue;

                            iy.ERROR_OUTER = 605;
                            iy.ERROR_OUTER_NOTE = dx.Comment;

                            // Once as many blocked items as s2 have been flagged, the method
                            // returns; with s2 = 2 that happens at the second match.
                            if (++checkNeeded < s2)
                                continue;

                            return kd;
                        }
                    }
                }

                await Dummy();
                return kd;

            }
            catch (Exception e) {
                // Non-GTIN exceptions are wrapped so their Description can be copied to the
                // document note before the fault goes to Kz.Guard.Throw.
                var ge = e as GTINException ?? new GTINException(e);

                if (!string.IsNullOrWhiteSpace(ge.Description))
                    kd.ErrorOuterNote = ge.Description;

                Kz.Guard.Throw(gf.CreateFault());

                return kd;
            }
            finally {
                Kz.Cache.State.Save(kd);
            }
        }
    }
}

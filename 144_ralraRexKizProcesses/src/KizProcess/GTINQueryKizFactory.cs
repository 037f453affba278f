/*
 * Builds a single KIZ info query from a document's items and merges the answer back into that
 * document. CreateRequest picks the first item that has an SSCC or SGTIN and sends only that code.
 * GetResult clears errors and copies series and expiry to the matching item. It records error -2
 * when nothing is found, and otherwise appends a new item for each node of the returned SSCC down
 * tree. CreateEfRequest stores the state pair as ints, which the GTINEfApiInfo constructor casts
 * back. ApplyEfResponse takes items, ids and error notes from a response document.
 */
using System;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINQueryKizFactory : GTINFactory<query_kiz_info_header, kiz_info_header>
    {
        /// <summary>
        /// StateFrom and StateTo are held as ints in GTINEfApiInfo (see CreateEfRequest), so they
        /// are cast back to EKizStateOuter here to rebuild the same factory.
        /// </summary>
        public GTINQueryKizFactory(GTINEfApiInfo info) : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
        }

        public GTINQueryKizFactory(EKizStateOuter currentState, EKizStateOuter targetState) : base(currentState, targetState)
        {
        }

        public override KizDocument GetResult(kiz_info_header header, KizDocument kizDocument)
        {
            // After errors are erased, any item whose ERROR_OUTER_NOTE is still non-blank is set
            // back to CurrentState instead of moving on.
            kizDocument.EraseErrors(TargetState);
            foreach (var item in kizDocument.Items)
            {
                if (!string.IsNullOrWhiteSpace(item.ERROR_OUTER_NOTE))
                {
                    item.StateOuter = base.CurrentState;
                }
            }
            // Only the first entry of kiz_infos is read. A null header, a null list or an empty
            // list all give null, which the not-found check below turns into error -2.
            var kiz_info = header != null && header.kiz_infos != null && header.kiz_infos.Count > 0 ? header.kiz_infos[0] : null;
            if (kiz_info != null && kiz_info.result != null && kiz_info.result.found && kiz_info.sgtin != null && kiz_info.sgtin.info_sgtin != null)
            {
                foreach (var item in kizDocument.Items)
                {
                    // Series and expiry go only to items whose non-blank GTIN_SGTIN equals
                    // result.sgtin; all other items are left unchanged.
                    if (!string.IsNullOrWhiteSpace(item.GTIN_SGTIN) && item.GTIN_SGTIN == kiz_info.result.sgtin)
                    {
                        item.SERIES_NUMBER = kiz_info.sgtin.info_sgtin.series_number;
                        item.EXPIRATION_DATE = kiz_info.sgtin.info_sgtin.expiration_date;
                    }
                }
            }
            // A not-found result is recorded as error -2, and so is a missing or empty SSCC tree
            // unless the result was found.
            if (kiz_info == null || (kiz_info.result != null && !kiz_info.result.found) || ((kiz_info.sscc_down == null || kiz_info.sscc_down.tree == null || kiz_info.sscc_down.tree.Count == 0) && (kiz_info.result == null || !kiz_info.result.found)))
            {
                // Example: result null with a tree of three nodes passes this check, while result
                // null with an empty tree fails it; either failure returns at once without adding
                // items.
                kizDocument.WriteError(-2, "Запись не найдена", base.CurrentState);
                return kizDocument;
            }
            // A found result with no tree ends here, after the series and expiry copy, with no new
            // items.
            if (kiz_info.sscc_down == null || kiz_info.sscc_down.tree == null || kiz_info.sscc_down.tree.Count == 0)
            {
                return kizDocument;
            }
            // Each tree node becomes a new item with its parent_sscc as KIZ_PACK. A node carrying
            // an SGTIN is added as an SGTIN item even if it also has an SSCC, nodes with neither
            // are skipped, and ID_KIZ_ITEM_GLOBAL is left as Guid.Empty.
            foreach (var item in kiz_info.sscc_down.tree)
            {
                if (item.sgtin != null && item.sgtin.info_sgtin != null && !string.IsNullOrWhiteSpace(item.sgtin.info_sgtin.sgtin))
                {
                    kizDocument.Add(new KizItem()
                    {
                        KIZ_PACK = item.parent_sscc,
                        KIZ_PACK_SGTIN = item.sgtin.info_sgtin.sgtin,
                        GTIN_SGTIN = item.sgtin.info_sgtin.sgtin,
                        ID_KIZ_ITEM_GLOBAL = Guid.Empty
                    });
                }
                else if (!string.IsNullOrWhiteSpace(item.sscc))
                {
                    kizDocument.Add(new KizItem()
                    {
                        KIZ_PACK = item.parent_sscc,
                        SSCC = item.sscc,
                        GTIN_SGTIN = item.sscc,
                        ID_KIZ_ITEM_GLOBAL = Guid.Empty
                    });
                }
            }
            return kizDocument;
        }

        /// <summary>
        /// The request holds either sscc_down or sgtin, never both. Within one item the SSCC is
        /// checked before the SGTIN, and the loop stops at the first item that has either.
        /// </summary>
        public override query_kiz_info_header CreateRequest(KizDocument kizDocument)
        {
            var result = new query_kiz_info_header();
            var request = new query_kiz_info()
            {
                subject_id = kizDocument.SubjectId
            };
            var has = false;
            foreach (var item in kizDocument.Items)
            {
                // REQUEST_ID is stamped only on items visited before the break; items after the
                // chosen one keep their old value.
                item.REQUEST_ID = kizDocument.RequestId;
                var sscc = item.SSCC;
                if (!string.IsNullOrWhiteSpace(sscc))
                {
                    request.sscc_down = sscc;
                    has = true;
                    break;
                }
                var sgtin = item.GTIN_SGTIN;
                // An empty or blank SGTIN does not end the search.
                if (!string.IsNullOrWhiteSpace(sgtin))
                {
                    request.sgtin = sgtin;
                    has = true;
                    break;
                }
            }
            if (!has)
            {
                // Null is returned when no item has a non-blank SSCC or SGTIN, including when
                // Items is empty.
                return null;
            }
            result.query_kiz_infos.Add(request);
            return result;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int)CurrentState; 
            result.StateTo = (int)TargetState;
            return result;
        }

        public override GTINFault CreateFault()
        {
            return new GTINQueryKizEventFault();
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }

        public override IGTINService GetService()
        {
            return new GTINSendServiceEx();
        }

        public override void ApplyEfResponse(KizDocument requestDoc, GTINEfApiInfo responseInfo)
        {
            // The item list is replaced by the response document's list. Each item's error note
            // keeps any existing text, else takes ErrorFriendly, else Error. Example: blank note,
            // blank ErrorFriendly and Error "x" give note "x", and the item returns to StateFrom.
            requestDoc.Items = responseInfo.Document.Items;
            requestDoc.DocumentOutId = responseInfo.Document.DocumentOutId;
            foreach (var item in requestDoc.Items)
            {
                var i = responseInfo.Document.Get(item);
                item.DOCUMENT_OUT_ID = i.DOCUMENT_OUT_ID;
                item.ERROR_OUTER_NOTE = !string.IsNullOrWhiteSpace(item.ERROR_OUTER_NOTE)
                    ? item.ERROR_OUTER_NOTE
                    : !string.IsNullOrWhiteSpace(responseInfo.ErrorFriendly)
                        ? responseInfo.ErrorFriendly
                        : responseInfo.Error;
                if (!string.IsNullOrWhiteSpace(item.ERROR_OUTER_NOTE))
                {
                    item.StateOuter = (EKizStateOuter)responseInfo.StateFrom;
                }
            }
        }
    }
}

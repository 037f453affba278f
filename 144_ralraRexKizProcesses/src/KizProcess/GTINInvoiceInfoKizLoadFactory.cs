/*
 * Loads marking-code details for a document's items in batches of up to 500 SGTINs. The
 * constructor sets the first item aside as a marker, drops items carrying an SSCC, and counts the
 * items already at the target state. CreateRequest walks the remaining items with a cursor,
 * skipping those already at the target state. GetResult matches returned entries by SGTIN and
 * records their expiry and batch. When no SGTIN is left to request, items short of the target
 * state get a not-found note and no request is built.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using KizDocument = ralraRex.Kiz.Extensions.Markings.KizDocument;

namespace ralraRex.Kiz.Processes.KizProcess
{
    public class GTINInvoiceInfoKizLoadFactory : GTINNotificationFactory<mark_sgtin_request, mark_sgtin_response>
    {
        /// <summary>
        /// Serves both as the page size given to the base and as the cap on SGTINs per request.
        /// </summary>
        private const int MaxRequestItems = 500;
        private readonly KizItem _acceptItem;
        private readonly KizItem[] _items;
        /// <summary>
        /// Cursor into _items, advanced by CreateRequest and reset by GetResult once it has passed
        /// the end.
        /// </summary>
        private int _itemsCounter;
        /// <summary>
        /// These items count towards completion without appearing in any response. For example,
        /// with 10 remaining items of which 3 are already at the target state, 7 accepted entries
        /// complete the load.
        /// </summary>
        private readonly int _alreadyAccepted;

        public GTINInvoiceInfoKizLoadFactory(GTINEfApiInfo info) : this(info.Document, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        { }

        public GTINInvoiceInfoKizLoadFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState) : base(kizDocument, kizDocument.KizOperation, MaxRequestItems, currentState, targetState)
        {
            var list = new List<KizItem>();
            list.AddRange(kizDocument.Items);
            // The document needs at least one item, because list[0] is read unconditionally.
            _acceptItem = list[0];
            list.RemoveAt(0);
            RemoveSscc(list);
            _items = list.ToArray();
            _alreadyAccepted = _items.Count(x => x.StateOuter >= targetState);
            _itemsCounter = 0;
        }

        /// <summary>
        /// Matches by reference, so only the exact SSCC-bearing objects are removed. ToArray takes
        /// a snapshot, so the list can shrink while the loop runs.
        /// </summary>
        private void RemoveSscc(List<KizItem> items)
        {
            foreach (var item in items.Where(x => !string.IsNullOrWhiteSpace(x.SSCC)).ToArray())
            {
                var index = IndexOf(items, item);
                if (index > -1)
                {
                    items.RemoveAt(index);
                }
            }
        }

        private int IndexOf(List<KizItem> items, KizItem item)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (ReferenceEquals(item, items[i])) return i;
            }
            return -1;
        }

        public override KizDocument GetResult(mark_sgtin_response resultDocument, KizDocument kizDocument)
        {
            // The loaded count is the successful entries plus the failed entries, and either array
            // may be null.
            SetTotalLoadedDocuments((resultDocument.entries != null ? resultDocument.entries.Length : 0) + (resultDocument.failed_entries != null ? resultDocument.failed_entries.Length : 0));
            // Once the cursor has passed the end, the load is marked done and the cursor rewinds
            // to zero.
            IsLoaded = _itemsCounter >= _items.Length;
            if (IsLoaded) _itemsCounter = 0;
            if (resultDocument.entries != null && resultDocument.entries.Length > 0)
            {
                KizItem kiz;
                foreach (var info in resultDocument.entries)
                {
                    if (info != null)
                    {
                        // Entries whose SGTIN matches no remaining item are ignored. If two items
                        // share an SGTIN, only the first is updated.
                        kiz = FindKiz(info.sgtin);
                        if (kiz != null)
                        {
                            kiz.StateOuter = TargetState;
                            kiz.EXPIRATION_DATE = info.expiration_date;
                            kiz.SERIES_NUMBER = info.batch;
                            AcceptedCounter += 1;
                            // Completion needs one accepted entry per remaining item not already at
                            // the target state, for example 1200 items over three requests of 500,
                            // 500 and 200. The marker item moves to the target state only then.
                            IsCompleted = AcceptedCounter + _alreadyAccepted >= _items.Length;
                            if (IsCompleted) _acceptItem.StateOuter = TargetState;
                        }
                    }
                }
            }
            return kizDocument;
        }

        private KizItem FindKiz(string gtinSgtin)
        {
            // A blank SGTIN never matches, even against items whose GTIN_SGTIN is blank.
            if (string.IsNullOrWhiteSpace(gtinSgtin)) return null;
            return _items.FirstOrDefault(kiz => kiz.GTIN_SGTIN == gtinSgtin);
        }

        public override mark_sgtin_request CreateRequest(KizDocument kizDocument)
        {
            var list = new List<string>();
            // Skipped items still advance the cursor. The loop stops after 500 SGTINs or at the
            // end of the items, where it also sets IsLoaded.
            while (true)
            {
                KizItem item;
                if (_itemsCounter >= _items.Length)
                {
                    IsLoaded = true;
                    item = null;
                }
                else
                {
                    item = _items[_itemsCounter++];
                    if (item.IsSscc())continue;
                    if (item.StateOuter >= TargetState) continue;
                }
                if(item == null) break;
                list.Add(item.GTIN_SGTIN);
                if(list.Count >= MaxRequestItems) break;
            }
            
            // Each item not exactly at the target state gets a not-found note, and the others have
            // their note cleared. A null request then signals that nothing is left to load.
            if (list.Count == 0)
            {
                foreach (var item in _items)
                {
                    item.ERROR_OUTER_NOTE = item.StateOuter != TargetState ? "КИЗ не найден" : string.Empty;
                }
                return null;
            }
            // count and start_from stay null; the batch is chosen only by the SGTIN list.
            return new mark_sgtin_request
            {
                count = null,
                start_from = null,
                filter = new mark_sgtin_filter
                {
                    sgtins = list.ToArray()
                }
            };
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int)CurrentState;
            result.StateTo = (int)TargetState;
            result.Operation = (int)OperationType;
            return result;
        }

        public override string Url => "/reestr/sgtin/sgtins-by-list";

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINAcceptLifeTimeManager(this);
        }

        public override Extensions.Traces.GTINFault CreateFault()
        {
            return new Extensions.Traces.GTINLoadKizFault();
        }

        public override IGTINService GetService()
        {
            return new GTINLoadService();
        }

        public override void ApplyEfResponse(KizDocument requestDoc, GTINEfApiInfo responseInfo)
        {
            requestDoc.OperationId = responseInfo.Document.OperationId;
            requestDoc.DocumentOutId = responseInfo.Document.DocumentOutId;
            requestDoc.OperationDate = responseInfo.Document.OperationDate;
            // The request's items are replaced by the response's items. Any item left with an
            // error note, its own or the response's, returns to StateFrom.
            requestDoc.Items = responseInfo.Document.Items;
            foreach (var item in requestDoc.Items)
            {
                item.ERROR_OUTER_NOTE = !string.IsNullOrWhiteSpace(item.ERROR_OUTER_NOTE) ? item.ERROR_OUTER_NOTE : !string.IsNullOrWhiteSpace(responseInfo.ErrorFriendly) ? responseInfo.ErrorFriendly : responseInfo.Error;
                if (!string.IsNullOrWhiteSpace(item.ERROR_OUTER_NOTE))
                {
                    item.StateOuter = (EKizStateOuter) responseInfo.StateFrom;
                }
            }
        }
    }
}

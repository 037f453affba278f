/*
 * Checks a document's items one at a time against the registry filter endpoint, asking each time
 * for one SGTIN at the receiver. The constructor snapshots the items into an array, and
 * _itemsCounter walks that array across CreateRequest calls. Items already at or past the target
 * state are skipped and counted as accepted. GetResult moves the returned item to the target state
 * and counts it. The IsLoaded and IsCompleted flags end the cycle. Commit marks every item still
 * off the target state with an error note and writes the array back to the document.
 */
using System.Collections.Generic;
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.MovingProcess
{
    public class GTINMovingKizLoadFactory : GTINNotificationFactory<mark_sgtin_request, mark_sgtin_response>
    {
        /// <summary>
        /// This is a copy of the document's items taken at construction. Commit assigns it back to
        /// Document.Items.
        /// </summary>
        readonly KizItem[] _items;
        /// <summary>
        /// Holds the index of the next item CreateRequest examines. GetResult rewinds it to zero
        /// once a full pass is loaded.
        /// </summary>
        int _itemsCounter;

        /// <summary>
        /// EfApi
        /// </summary>
        public GTINMovingKizLoadFactory(GTINEfApiInfo info)
            : this(info.Document, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
        }

        public GTINMovingKizLoadFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(kizDocument, kizDocument.KizOperation, 1, currentState, targetState)
        {
            var list = new List<KizItem>();
            list.AddRange(kizDocument.Items);
            _items = list.ToArray();
            _itemsCounter = 0;
        }

        public override KizDocument GetResult(mark_sgtin_response resultDocument, KizDocument kizDocument)
        {
            SetTotalLoadedDocuments(resultDocument.entries.Length);
            // When every item has been requested, the returned item is moved to the target state,
            // results are committed and the walk is rewound. The entry is still processed again
            // below.
            IsLoaded = _itemsCounter >= _items.Length;
            if (IsLoaded)
            {
                KizItem last = resultDocument.entries.Length > 0 && resultDocument.entries[0] != null
                    ? kizDocument.Get(resultDocument.entries[0].sgtin) : null;
                if (last != null)
                {
                    last.StateOuter = TargetState;
                }
                Commit();
                _itemsCounter = 0;
            }
            // An empty response, or an SGTIN that is not in the document, leaves the document
            // unchanged and nothing is counted.
            mark_sgtin entry = resultDocument.entries.Length > 0 ? resultDocument.entries[0] : null;
            if (entry == null)
            {
                return kizDocument;
            }
            KizItem kiz = kizDocument.Get(entry.sgtin);
            if (kiz == null)
            {
                return kizDocument;
            }            
            kiz.StateOuter = TargetState;
            ++AcceptedCounter;
            // Completion counts items skipped in CreateRequest plus items found here. For example,
            // with 3 items, 1 already accepted and 2 found, the count reaches 3.
            IsCompleted = AcceptedCounter >= _items.Length;
            if (IsCompleted)
            {
                Commit();
            }
            return kizDocument;
        }

        public override mark_sgtin_request CreateRequest(KizDocument kizDocument)
        {
            KizItem item;
            do
            {
                // Reaching the end of the array exits the loop with a null item.
                if (_itemsCounter >= _items.Length)
                {
                    IsLoaded = true;
                    item = null;
                    break;
                }
                item = _items[_itemsCounter++];
                // This relies on the EKizStateOuter ordering, where any state at or above the
                // target counts as done. The loop keeps going until it finds an item below the
                // target or runs out of items.
                if (item.StateOuter >= TargetState)
                {
                    ++AcceptedCounter;
                }
            } while (item.StateOuter >= TargetState);

            // With nothing left to ask about, completion is decided and results are committed.
            // Null tells the caller there is no request.
            if (item == null)
            {
                IsCompleted = AcceptedCounter >= _items.Length;
                Commit();
                return null;
            }

            // count 1 and start_from 0 ask for just the first match of this SGTIN at the receiver.
            var request = new mark_sgtin_request
            {
                count = 1,
                start_from = 0,
                filter =
                    new mark_sgtin_filter
                    {
                        sgtin = item.GTIN_SGTIN,
                        sys_id = kizDocument.ReceiverId
                    }
            };
            return request;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var info = base.CreateEfRequest(kizDocument);

            info.StateFrom = (int)CurrentState;
            info.StateTo = (int)TargetState;
            info.Operation = (int)OperationType;

            return info;
        }

        public override string Url
        {
            get { return "/reestr/sgtin/filter"; }
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINAcceptLifeTimeManager(this);
        }

        public override GTINFault CreateFault()
        {
            return new GTINLoadKizFault();
        }

        public override IGTINService GetService()
        {
            // When the SkipSGtinInfoStep setting is true, a dummy service replaces the real load
            // service.
            return Kz<AppConfig.SkipSGtinInfoStep>.As.As<bool>() 
                ? (IGTINService)new GTINDummyService()
                : new GTINMovingLoadService();
        }

        void Commit()
        {
            foreach (var kiz in _items)
            {
                // Items that reached the target state get an empty note. All others get the
                // not-found-or-wrong-status text.
                kiz.ERROR_OUTER_NOTE = kiz.StateOuter != TargetState
                    ? "КИЗ не найден или у него некорректный статус" : string.Empty;
            }
            Document.Items = _items;
        }
    }
}

/*
 * Loads the register status of a document's marking codes in batches of up to 500 SGTINs and
 * writes the results back onto the document's items. CreateRequest walks a shared cursor over a
 * private copy of the items. It skips SSCC items and items already at or past the target state,
 * and builds a filtered request. GetResult moves each matched item to the target state, or back to
 * the current state with error details. It also decides when loading and completion are reached.
 * CreateEfRequest stores the states, operation and status filter, so the info-based constructor
 * can rebuild an equivalent factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    public class GTINKizLoadFactory : GTINNotificationFactory<mark_sgtin_request, mark_sgtin_response>
    {
        /// <summary>
        /// Batch size; it is also passed to the base class.
        /// </summary>
        const int MaxRequestItems = 500;

        /// <summary>
        /// Lower-cased text form of the allowed statuses; GetResult matches response statuses
        /// against it by substring.
        /// </summary>
        private readonly string _sgtinStatuses;
        private readonly int _sgtinStatus;
        private readonly KizItem[] _items;
        /// <summary>
        /// Cursor into _items, shared by CreateRequest and GetResult.
        /// </summary>
        private int _itemsCounter;

        /// <summary>
        /// Reverses CreateEfRequest: the stored status integer and state integers are converted
        /// back into the constructor arguments.
        /// </summary>
        public GTINKizLoadFactory(GTINEfApiInfo info) : this(info.Document, mark_sgtin_status_enum_helper.to_enums(info.Status), (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo) { }
        public GTINKizLoadFactory(KizDocument kizDocument, mark_sgtin_status_enum[] sgtinStatuses, EKizStateOuter currentState, EKizStateOuter targetState) : base(kizDocument,  kizDocument.KizOperation, MaxRequestItems, currentState, targetState)
        {
            _sgtinStatuses = mark_sgtin_status_enum_helper.to_string(sgtinStatuses).ToLower();
            _sgtinStatus = mark_sgtin_status_enum_helper.to_int(sgtinStatuses);
            // The items are copied into a private array so the cursor indexes a fixed list, while
            // the KizItem objects themselves stay shared with the document.
            var tmp = new List<KizItem>();
            tmp.AddRange(kizDocument.Items);
            _items = tmp.ToArray();
            _itemsCounter = 0;
        }

        public override KizDocument GetResult(mark_sgtin_response resultDocument, KizDocument kizDocument)
        {
            SetTotalLoadedDocuments((resultDocument.entries?.Length ?? 0) + (resultDocument.failed_entries?.Length ?? 0));

            // The cursor is reset once every item has been requested, so a later CreateRequest
            // starts from the first item again.
            IsLoaded = _itemsCounter >= _items.Length;
            if (IsLoaded)
                _itemsCounter = 0;

            //good stuff
            if (resultDocument.entries != null && resultDocument.entries.Length > 0)
            {
                foreach (var structure in resultDocument.entries)
                {
                    if (structure == null)
                        continue;

                    // A blank filter accepts every status; otherwise an entry with no status, or
                    // one not found in the filter text, is ignored.
                    if (!string.IsNullOrWhiteSpace(_sgtinStatuses) && (structure.status == null || !_sgtinStatuses.Contains(structure.status.ToLower())))
                        continue;
                    
                    var kiz = FindKiz(structure.sgtin);
                    if (kiz == null)
                        continue;

                    kiz.StateOuter = TargetState;
                    AcceptedCounter++;

                    // AcceptedCounter counts accepted entries rather than distinct items.
                    // Completion is reached, and the full item array is published, once it equals
                    // the item count.
                    IsCompleted = AcceptedCounter >= _items.Length;
                    if (IsCompleted)
                        Document.Items = _items;
                }
            }

            //bad stuff
            if (resultDocument.failed_entries != null && resultDocument.failed_entries.Length > 0)
            {
                foreach (var failedEntry in resultDocument.failed_entries)
                {
                    if (failedEntry == null)
                        continue;

                    var kiz = FindKiz(failedEntry.sgtin);
                    if (kiz == null)
                        continue;

                    // Failed items fall back to the current state; the description is preferred
                    // over the code string for the note.
                    kiz.StateOuter = CurrentState;
                    kiz.ERROR_OUTER = failedEntry.error_code;
                    kiz.ERROR_OUTER_NOTE = !string.IsNullOrWhiteSpace(failedEntry.error_desc) ? 
                        failedEntry.error_desc : failedEntry.error_code_string;

                    System.Diagnostics.Trace.WriteLine(new KizDocument(kiz));
                }
            }
            
            return kizDocument;
        }

        private KizItem FindKiz(string gtinSgtin)
        {
            if (string.IsNullOrWhiteSpace(gtinSgtin))
                return null;

            // Exact, case-sensitive match on the first item with that code, found by a linear
            // scan.
            return _items.FirstOrDefault(kiz => kiz.GTIN_SGTIN == gtinSgtin);
        }

        public override mark_sgtin_request CreateRequest(KizDocument kizDocument)
        {
            var gtins = new List<string>();
            // For example, 1200 pending items give requests of 500, 500 and 200. During the third
            // call the cursor hits the end, so IsLoaded is set inside this loop.
            while (true)
            {
                KizItem kiz;
                if (_itemsCounter >= _items.Length)
                {
                    IsLoaded = true;
                    kiz = null;
                }
                else
                {
                    kiz = _items[_itemsCounter++];

                    if (kiz.IsSscc())
                        continue;
                    if (kiz.StateOuter >= TargetState) //already loaded
                        continue;
                }

                //if returned null after condition - end of cycle
                if (kiz == null)
                    break;

                gtins.Add(kiz.GTIN_SGTIN);
                if (gtins.Count >= MaxRequestItems)
                    break;
            }

            // No codes were collected. Every item not in the target state gets a fixed error note,
            // the others get an empty note, and a null request is returned.
            if (gtins.Count == 0)
            {
                foreach (var item in _items) //create error information
                    item.ERROR_OUTER_NOTE = item.StateOuter != TargetState ? "КИЗ не найден или у него некорректный статус" : string.Empty;

                Document.Items = _items;
                return null;
            }

            var request = new mark_sgtin_request
            {
                count = null,
                start_from = null,
                filter = new mark_sgtin_filter
                {
                    sgtins = gtins.ToArray(),
                    sys_id = kizDocument.SubjectId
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
            info.Status = _sgtinStatus;
            return info;
        }

        public override string Url { get { return "/reestr/sgtin/sgtins-by-list"; } }

        public override GTINLifeTimeManager GetLifeTimeManager() { return new GTINAcceptLifeTimeManager(this); }

        public override GTINFault CreateFault()
        {
            return new GTINLoadKizFault();
        }

        /// <summary>
        /// A configuration flag switches to a dummy service that skips the register lookup.
        /// </summary>
        public override IGTINService GetService()
        {
            return GTINUtils.As<bool>(Kz<SkipSGtinInfoStep>.As) ? new GTINDummyService() : new GTINLoadService();
        }

    }

    public class KizLoadFromRegisterFactory : GTINKizLoadFactory
    {
        public KizLoadFromRegisterFactory(GTINEfApiInfo info) : this(info.Document, mark_sgtin_status_enum_helper.to_enums(info.Status), (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo) { }
        public KizLoadFromRegisterFactory(KizDocument kizDocument, mark_sgtin_status_enum[] sgtinStatuses, EKizStateOuter currentState, EKizStateOuter targetState) : base(kizDocument, sgtinStatuses, currentState, targetState) { }
        /// <summary>
        /// Unlike the base class, this always uses the real load service, whatever that flag says.
        /// </summary>
        public override IGTINService GetService() { return new GTINLoadService(); }
    }

}

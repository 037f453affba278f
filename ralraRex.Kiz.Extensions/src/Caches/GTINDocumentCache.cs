/*
 * Holds incoming documents by their Guid. Load reads the USP_KIZ_DOC_EX_LOAD result, which may
 * hold a long timestamp, documents and codes. It attaches the codes to their documents and then
 * stores each document, replacing any cached one with the same Id. The stored Timestamp is sent as
 * @TS on the next Load and changes only after all documents are stored. GetAll filters by
 * ActionId, optionally keeping only documents that contain one of the given codes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Кеш входящих документов в памяти, загружаемый процедурой USP_KIZ_DOC_EX_LOAD
    /// (наборы: метка времени, документы <see cref="KizDocEx"/>, коды <see cref="KizItemEx"/> с ID_PARENT документа).
    /// </summary>
    public class GTINDocumentCache : IDocumentCache
    {
        readonly ConcurrentDictionary<Guid, KizDocEx> _documents = new ConcurrentDictionary<Guid, KizDocEx>();

        public long Timestamp { get; set; }

        public int Count
        {
            get { return _documents.Count; }
        }

        public KizDocEx Get(Guid id)
        {
            KizDocEx document;
            return _documents.TryGetValue(id, out document) ? document : null;
        }

        public void Set(Guid id, KizDocEx document)
        {
            // Passing null removes the entry, so Set(id, null) acts as a delete.
            if (document == null)
            {
                KizDocEx removed;
                _documents.TryRemove(id, out removed);
                return;
            }
            _documents[id] = document;
        }

        public IEnumerable<KizDocEx> GetAll(int actionId)
        {
            return _documents.Values.Where(x => x.ActionId == actionId).ToArray();
        }

        public IEnumerable<KizDocEx> GetAll(IEnumerable<KizItem> items, int actionId)
        {
            // Codes are compared exactly as given, case-sensitive and untrimmed, against
            // GetIdentifier of each code in a document. Null or blank codes are dropped, and a
            // null list yields no documents.
            var codes = new HashSet<string>((items ?? new KizItem[0]).Select(x => x.GTIN_SGTIN_SSCC).Where(x => !string.IsNullOrWhiteSpace(x)));
            return GetAll(actionId).Where(x => x.Items.Any(y => codes.Contains(y.GetIdentifier()))).ToArray();
        }

        public void Load()
        {
            var rows = Kz.DB.SP("USP_KIZ_DOC_EX_LOAD")
                .Param("@TS", Timestamp, SqlDbType.BigInt)
                .ReturnTypes(typeof(long), typeof(KizDocEx), typeof(KizItemEx))
                .Execute();

            var timestamp = Timestamp;
            var loaded = new Dictionary<string, KizDocEx>();
            foreach (var row in rows)
            {
                if (row.Entity is long)
                {
                    // If several long rows arrive, the last one wins.
                    timestamp = (long)row.Entity;
                    continue;
                }

                var document = row.Entity as KizDocEx;
                // Only the first document with a given row Id is kept; a repeat falls through to
                // the code check and is dropped.
                if (document != null && !string.IsNullOrWhiteSpace(row.Id) && !loaded.ContainsKey(row.Id))
                {
                    loaded.Add(row.Id, document);
                    continue;
                }

                var item = row.Entity as KizItemEx;
                KizDocEx parent;
                // A code is attached only when its parent document came earlier in the same
                // result. Codes for documents loaded by a previous call, or listed later, are
                // dropped.
                if (item != null && row.ParentId != null && loaded.TryGetValue(row.ParentId, out parent))
                    parent.Items.Add(item);
            }

            // Each loaded document replaces the cached one whole, so codes held by the old copy
            // are not merged in.
            foreach (var document in loaded.Values)
                Set(document.Id, document);
            Timestamp = timestamp;
        }
    }
}

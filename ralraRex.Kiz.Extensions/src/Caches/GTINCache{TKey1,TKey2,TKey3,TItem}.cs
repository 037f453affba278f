/*
 * Stores items in a ConcurrentDictionary keyed by a Tuple of the three key parts, so keys match
 * when all three parts are equal by their default equality. Timestamp is a separate value that no
 * method here changes; callers keep it in step with what they loaded.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Потокобезопасный кеш значений по составному ключу из трех частей с меткой времени последней загрузки.
    /// </summary>
    public class GTINCache<TKey1, TKey2, TKey3, TItem>
    {
        readonly ConcurrentDictionary<Tuple<TKey1, TKey2, TKey3>, TItem> _items = new ConcurrentDictionary<Tuple<TKey1, TKey2, TKey3>, TItem>();

        /// <summary>Метка времени (rowversion) последней загруженной записи.</summary>
        public long Timestamp { get; set; }

        /// <summary>Число записей.</summary>
        public int Count
        {
            get { return _items.Count; }
        }

        public bool TryGet(TKey1 key1, TKey2 key2, TKey3 key3, out TItem item)
        {
            return _items.TryGetValue(Tuple.Create(key1, key2, key3), out item);
        }

        public void Set(TKey1 key1, TKey2 key2, TKey3 key3, TItem item)
        {
            // Overwrites any item already stored under the same three parts; Remove returns false
            // when nothing was stored under them.
            _items[Tuple.Create(key1, key2, key3)] = item;
        }

        public bool Remove(TKey1 key1, TKey2 key2, TKey3 key3)
        {
            TItem item;
            return _items.TryRemove(Tuple.Create(key1, key2, key3), out item);
        }

        public IEnumerable<KeyValuePair<Tuple<TKey1, TKey2, TKey3>, TItem>> Items
        {
            // Returns the live dictionary rather than a copy, so an enumeration can see items
            // added or removed while it runs.
            get { return _items; }
        }

        public void Clear()
        {
            _items.Clear();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    /// <summary>
    /// Доступ к строкам таблицы сгенерированного BL с кэшем: при включённом кэше все строки
    /// читаются один раз и ответы берутся из него, вставка и удаление через BL его обновляют;
    /// при выключенном каждый запрос идёт в базу.
    /// </summary>
    public class CachedDao<T, TKey>
    {
        private readonly Func<TKey, T> _load;
        private readonly Func<List<T>> _loadAll;
        private readonly Func<T, TKey> _key;
        private Dictionary<TKey, T> _cache;
        private bool _isCasheEnabled;

        public CachedDao(Func<TKey, T> load, Func<List<T>> loadAll, Func<T, TKey> key)
        {
            _load = load;
            _loadAll = loadAll;
            _key = key;
        }

        public bool IsCasheEnabled
        {
            get { return _isCasheEnabled; }
            set
            {
                _isCasheEnabled = value;
                if (!value)
                    _cache = null;
            }
        }

        public T GetDataFromBD(TKey id)
        {
            return _load(id);
        }

        public T GetById(TKey id)
        {
            if (!IsCasheEnabled)
                return _load(id);
            T item;
            Cache().TryGetValue(id, out item);
            return item;
        }

        public List<T> GetAll()
        {
            return IsCasheEnabled ? Cache().Values.ToList() : _loadAll();
        }

        public void InsertCache(T item)
        {
            if (_cache != null)
                _cache[_key(item)] = item;
        }

        public void RemoveFromCache(TKey id)
        {
            if (_cache != null)
                _cache.Remove(id);
        }

        private Dictionary<TKey, T> Cache()
        {
            return _cache ?? (_cache = _loadAll().ToDictionary(_key));
        }
    }
}

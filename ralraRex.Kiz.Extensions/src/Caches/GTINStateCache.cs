using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Кеш внешних состояний КИЗ по операциям: операция (идентификатор запроса документа), код - состояние.
    /// Состояние в кеше только растет; КИЗ, уже достигшие состояния шага, повторно не отправляются.
    /// </summary>
    public class GTINStateCache : IDisposable
    {
        readonly ConcurrentDictionary<Tuple<string, string>, int> _states = new ConcurrentDictionary<Tuple<string, string>, int>();

        public int Count
        {
            get { return _states.Count; }
        }

        /// <summary>Состояние кода по операции; 0 - не известно.</summary>
        public int GetState(string operationId, string code)
        {
            int state;
            return _states.TryGetValue(Key(operationId, code), out state) ? state : 0;
        }

        /// <summary>Записать состояние кода по операции (меньшее известного не записывается).</summary>
        public void SetState(string operationId, string code, int state)
        {
            _states.AddOrUpdate(Key(operationId, code), state, (key, current) => state > current ? state : current);
        }

        /// <summary>
        /// КИЗ документа, которые еще не достигли состояния <paramref name="state"/> по кешу:
        /// те, что должны перейти в него на этом шаге.
        /// </summary>
        public IEnumerable<KizItem> GetAll(KizDocument document, EKizStateOuter state)
        {
            if (document == null)
                return new KizItem[0];

            var operationId = OperationId(document);
            return document.Items.Where(x => GetState(operationId, x.GTIN_SGTIN_SSCC) < (int)state).ToArray();
        }

        /// <summary>
        /// Перенести в КИЗ документа более поздние состояния из кеша. Документ без КИЗ - null.
        /// </summary>
        public KizDocument Clear(KizDocument document)
        {
            if (document == null)
                return null;

            var items = document.Items;
            if (items.Length == 0)
                return null;

            var operationId = OperationId(document);
            foreach (var item in items)
            {
                var cached = GetState(operationId, item.GTIN_SGTIN_SSCC);
                if (cached > item.STATE_OUTER)
                    item.STATE_OUTER = cached;
            }
            return document;
        }

        /// <summary>
        /// Запомнить состояния КИЗ документа.
        /// </summary>
        public void Save(KizDocument document)
        {
            if (document == null)
                return;

            var operationId = OperationId(document);
            foreach (var item in document.Items)
            {
                if (!string.IsNullOrWhiteSpace(item.GTIN_SGTIN_SSCC))
                    SetState(operationId, item.GTIN_SGTIN_SSCC, item.STATE_OUTER);
            }
        }

        /// <summary>Очистить кеш (при остановке службы).</summary>
        public void Dispose()
        {
            _states.Clear();
        }

        static string OperationId(KizDocument document)
        {
            return document.RequestId.ToString("D");
        }

        static Tuple<string, string> Key(string operationId, string code)
        {
            return Tuple.Create((operationId ?? string.Empty).ToLowerInvariant(), code ?? string.Empty);
        }
    }
}

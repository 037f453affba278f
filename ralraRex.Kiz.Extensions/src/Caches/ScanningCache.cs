using System.Collections.Concurrent;
using System.Text;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Parsers;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Разобранные отсканированные коды маркировки: повторное сканирование того же кода не разбирается заново.
    /// </summary>
    public class ScanningCache
    {
        readonly ConcurrentDictionary<string, KizItem> _items = new ConcurrentDictionary<string, KizItem>();

        /// <summary>
        /// КИЗ по отсканированному коду (байты сканера имеют приоритет над текстом); null - не код маркировки.
        /// </summary>
        public KizItem ResolveKiz(string code, byte[] bytes = null)
        {
            var text = bytes != null && bytes.Length > 0 ? Encoding.ASCII.GetString(bytes) : code;
            if (string.IsNullOrWhiteSpace(text))
                return null;

            KizItem item;
            if (_items.TryGetValue(text, out item))
                return item;

            if (!KizParser.IsKiz(text))
                return null;

            item = new KizItem();
            if (bytes != null && bytes.Length > 0)
                item.KIZ_BYTES = bytes;
            else
                item.KIZ = text;
            return _items.GetOrAdd(text, item);
        }

        /// <summary>
        /// SGTIN отсканированного кода маркировки; код другого вида возвращается как есть.
        /// </summary>
        public string ResolveKey(string code, byte[] bytes)
        {
            var item = ResolveKiz(code, bytes);
            return item == null ? code : item.GTIN_SGTIN;
        }
    }
}

using System;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Кеш учтенных кодов: номер схемы операции, код (SGTIN или SSCC), входящий документ - отметка.
    /// Повторная обработка того же кода по тому же документу пропускается.
    /// </summary>
    public class GTINSgtinCache : GTINCache<int, string, string, GTINSgtinCacheItem>, IDisposable
    {
        /// <summary>Код уже учтен по документу.</summary>
        public bool GetSgtin(int operationCode, string code, Guid documentId)
        {
            GTINSgtinCacheItem item;
            return !string.IsNullOrWhiteSpace(code) && TryGet(operationCode, code, Key(documentId), out item) && item.Value;
        }

        /// <summary>Отметить код как учтенный (или снять отметку).</summary>
        public void SetSgtin(int operationCode, string code, Guid documentId, bool value)
        {
            if (string.IsNullOrWhiteSpace(code))
                return;

            Set(operationCode, code, Key(documentId), new GTINSgtinCacheItem(value));
        }

        /// <summary>Очистить кеш (при остановке службы).</summary>
        public void Dispose()
        {
            Clear();
        }

        static string Key(Guid documentId)
        {
            return documentId.ToString("D");
        }
    }
}

using System;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Отметка о том, что код уже учтен по входящему документу операции.
    /// </summary>
    public class GTINSgtinCacheItem
    {
        public GTINSgtinCacheItem(bool value)
        {
            Value = value;
            Date = DateTime.UtcNow;
        }

        public bool Value { get; private set; }

        /// <summary>Время отметки (UTC).</summary>
        public DateTime Date { get; private set; }
    }
}

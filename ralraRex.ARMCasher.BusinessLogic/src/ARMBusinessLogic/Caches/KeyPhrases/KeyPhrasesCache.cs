/*
 * Defines the key phrase row and a cache that maps each good's global id to its non-deleted key
 * phrase, loaded from the local database through LocalCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCacheManager.Interfaces;

namespace ralraRex.ARMBusinessLogic.Caches.KeyPhrases
{
    /// <summary>Ключевая фраза товара: текст для чека и количество упаковок на курс.</summary>
    public class KEY_PHRASE
    {
        public Guid ID_GOODS_GLOBAL { get; set; }

        public string NAME { get; set; }

        public int COURSE_QUANTITY { get; set; }
    }

    /// <summary>Ключевые фразы товаров (таблица KEY_PHRASE) по товару.</summary>
    public class KeyPhrasesCache : LocalCache<Dictionary<Guid, KEY_PHRASE>>
    {
        public KeyPhrasesCache(ICacheManager cacheManager)
            : base(cacheManager)
        {
        }

        protected override string CacheKey => "KeyPhrasesCache";

        protected override Dictionary<Guid, KEY_PHRASE> Load()
        {
            return LocalDb.Query<KEY_PHRASE>("SELECT ID_GOODS_GLOBAL, NAME, COURSE_QUANTITY FROM KEY_PHRASE WHERE DATE_DELETED IS NULL")
                .GroupBy(k => k.ID_GOODS_GLOBAL)
                .ToDictionary(g => g.Key, g => g.First());
        }

        /// <summary>Ключевая фраза товара (null — нет).</summary>
        public KEY_PHRASE GetKeyPhraseByGood(Guid idGoodsGlobal)
        {
            KEY_PHRASE phrase;
            // This loads the cache on first use; a good without a phrase gives null, not an
            // exception.
            return GetCache().TryGetValue(idGoodsGlobal, out phrase) ? phrase : null;
        }
    }
}

using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.CommonEx;
using ralraRex.ARMCacheManager.Interfaces;

namespace ralraRex.ARMBusinessLogic.Caches.MarketEventProduct
{
    /// <summary>Фотография товара мероприятия ФД, по товару аптеки.</summary>
    public class MARKET_EVENT_PRODUCT
    {
        public long ID_GOODS { get; set; }

        public byte[] PHOTO { get; set; }
    }

    /// <summary>
    /// Фотографии товаров мероприятий ФД (GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO БД сервера аптеки;
    /// товар ЕС связан с товаром аптеки через план мероприятия). Загружается при первом обращении.
    /// </summary>
    public class MarketEventProductCache : LocalCache<List<MARKET_EVENT_PRODUCT>>
    {
        private const string Sql = @"
SELECT G.ID_GOODS, P.FILE_DATA AS PHOTO
FROM dbo.GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO P
INNER JOIN dbo.GOODS G ON EXISTS (SELECT 1 FROM dbo.GARRONEX_MARKETING_EVENT_GOODS_PLAN GP
                                  WHERE GP.GUID_ES = P.ID_GOODS_ES_GLOBAL AND GP.ID_GOODS_GLOBAL = G.ID_GOODS_GLOBAL)
WHERE P.FILE_DATA IS NOT NULL";

        public MarketEventProductCache(ICacheManager cacheManager)
            : base(cacheManager)
        {
        }

        protected override string CacheKey => "MarketEventProductCache";

        protected override List<MARKET_EVENT_PRODUCT> Load()
        {
            using (SqlConnection connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                return connection.Query<MARKET_EVENT_PRODUCT>(Sql).ToList();
        }
    }
}

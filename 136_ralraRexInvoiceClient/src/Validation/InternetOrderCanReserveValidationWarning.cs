/*
 * Warns about an invoice item whose goods already appear in existing internet orders. Each
 * instance looks up the goods id in a shared static MemoryCache. On a miss, it loads texts for all
 * distinct goods of the invoice in one batch: it reuses non-empty cached texts, queries a stored
 * procedure for the rest and caches those results for one minute. A non-empty text becomes the
 * warning message.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Caching;
using System.Xml;
using Dapper;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InternetOrderCanReserveValidationWarning : BaseValidationWarning
    {
        // Предупреждение о существующем интернет заказе с данной товарной позицией.

        private readonly DataService_BL _dataService = new DataService_BL();

        /// <summary>
        /// Names the shared cache; its entries are keyed by the goods id's ToString(), for example
        /// "12345".
        /// </summary>
        private const string CacheKey = "IORDER_CAN_RESERVE";
        private const int RefreshIntervalInMinutes = 1; /*minutes*/

        /// <summary>
        /// The static readonly initializer creates one instance per application domain, so every
        /// warning instance shares the same cache.
        /// </summary>
        private sealed class Singleton
        {
            private Singleton()
            {
                Cache = new MemoryCache(CacheKey);

                var dataService = new DataService_BL();

                ConnectionString = dataService.ConnectionString;
            }

            public ObjectCache Cache { get; private set; }

            public string ConnectionString { get; private set; }

            public static Singleton GetInstance()
            {
                return Instance;
            }

            // lock free singleton
            // это безопасно, т.к. поле может быть readonly
            private static readonly Singleton Instance = new Singleton();
        }

        public InternetOrderCanReserveValidationWarning(INVOICE invoice, INVOICE_ITEM item)
        {
            // Получаем кэшированные данные.
            string orderInfo;

            try
            {
                // MemoryCache.Get returns null for an absent or expired key, so ToString throws
                // and control moves to the catch block. A cached empty string means no orders and
                // raises no warning.
                orderInfo = Singleton.GetInstance().Cache.Get(item.ID_GOODS.ToString()).ToString();
            }
            catch
            {
                // Ошибка означает что в кэше еще нет данных на данный товар.
                // Проверяем следуют ли данные на все еще не обработанные товары.
                // Обновляем инфомацию по всем товарам в накладной (одним запросом для ускорения обработки) и возвращаем данные по данному товару.

                var items = invoice.Items.Select(s => s.ID_GOODS).Distinct().ToList();
                // Loads every distinct goods id of the invoice at once, so later items of the same
                // invoice usually hit the cache.
                var result = InternetOrderWithThisPositionExists(items);
                orderInfo = result.First(f => Convert.ToInt64(f.Key) == item.ID_GOODS).Value;
            }

            if (!string.IsNullOrEmpty(orderInfo))
            {
                _message = orderInfo;
            }
        }

        /// <summary>
        /// Returns message text per goods id. Cached non-empty texts are reused, and the other ids
        /// are read from the stored procedure and cached, with an empty string for goods that have
        /// no order.
        /// </summary>
        private Dictionary<long, string> InternetOrderWithThisPositionExists(List<long> idGoodsList)
        {
            var result = new Dictionary<long, string>();

            // Получаем данные по нужным нам товарам
            var messages = Singleton.GetInstance().Cache.ToList()
                .Where(w => idGoodsList.Contains(Convert.ToInt64(w.Key)))
                .ToDictionary(k => Convert.ToInt64(k.Key), v => v.Value.ToString());

            var fromCache = messages.Any();

            if (fromCache)
            {
                // Получаем список товаров, по которым еще не получали данные из базы
                var goodsWithCachedMessages = idGoodsList.AsQueryable().LeftOuterJoin(messages.AsQueryable(), x => x, x => x.Key, (x, y) => new Tuple<long, string>(x, y.Value)).ToList();

                result = goodsWithCachedMessages.Where(w => !string.IsNullOrEmpty(w.Item2)).ToDictionary(g => g.Item1, g => g.Item2);

                // Ids without a non-empty cached text, whether missing or cached as empty, stay in
                // the list for the database query.
                idGoodsList = goodsWithCachedMessages.Where(w => string.IsNullOrEmpty(w.Item2)).Select(s => s.Item1).ToList();
            }

            if (idGoodsList.Any())
            {
                // Получаем xml со словарем id_goods
                var xmlDoc = new XmlDocument();
                var d = xmlDoc.AddNode("XML");

                foreach (var id in idGoodsList)
                {
                    d.AddNode("I", id);
                }

                // Получаем данные из базы для тех товаров по которым еще не получали данные из базы
                using (var conn = new SqlConnection(_dataService.ConnectionString))
                {
                    var orderNumberPattern = SysMessage.GetLocalValue("INVOICE_INTERNET_ORDER_CAN_RESERVE_VALIDATION_FORMAT");

                    // Each returned order row becomes one line formatted with its number and
                    // creation date, and rows of the same goods are joined with newlines.
                    var orderInfoList = conn.Query<EXISTING_INTERNET_ORDER>("INTERNET_ORDER_WITH_THIS_POSITION_EXISTS",
                        new { ID_GOODS_LIST = xmlDoc.InnerXml }, commandType: System.Data.CommandType.StoredProcedure)
                        .GroupBy(u => u.ID_GOODS)
                        .ToDictionary(g => g.Key, g => string.Join(Environment.NewLine,
                            g.Select(i => string.Format(orderNumberPattern, i.NUMBER_DOC, i.DATE_CREATE))))
                        .ToList();

                    var messagePattern = SysMessage.GetMessage("INVOICE_INTERNET_ORDER_CAN_RESERVE_VALIDATION");

                    // Goods with order lines get the message header prepended, while goods without
                    // them map to an empty string.
                    var goodsWithOrderMessages = idGoodsList.AsQueryable().LeftOuterJoin(orderInfoList.AsQueryable(), x => x, x => x.Key,
                        (x, y) => new Tuple<long, string>(x, string.IsNullOrEmpty(y.Value) ? string.Empty : string.Concat(messagePattern, y.Value)))
                        .ToList();

                    // Данные из базы помещаетм в кэш.

                    var cacheItemPolicy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(RefreshIntervalInMinutes) };

                    var cache = Singleton.GetInstance().Cache;

                    foreach (var item in goodsWithOrderMessages)
                    {
                        // Empty strings are cached too, so a later Get for such goods returns text
                        // instead of null until the entry expires.
                        cache.Add(item.Item1.ToString(), item.Item2, cacheItemPolicy);

                        result.Add(item.Item1, item.Item2);
                    }
                }
            }

            return result;
        }

        internal class EXISTING_INTERNET_ORDER
        {
            public long ID_GOODS { get; set; }
            public string NUMBER_DOC { get; set; }
            public DateTime DATE_CREATE { get; set; }
        }
    }
}

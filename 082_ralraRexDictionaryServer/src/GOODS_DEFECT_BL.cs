/*
 * Answers whether an item, identified by a global GUID together with a goods id and series number,
 * may belong to defective goods, using SQL Server stored procedures and an in-process MemoryCache
 * of per-item results. A lazily created singleton holds the connection string, the cache and a
 * snapshot of the GOODS_DEFECT table's row count and latest modification date. Each cache entry
 * expires after two minutes. On expiry the snapshot is compared with the database no more often
 * than every ten seconds: a change starts a background re-query of every cached item, and
 * otherwise the expired entry is put back. The public methods fill and update entries as they
 * query, and also build an invoice defect report and a display table.
 */
using System;
using ralraRex.MetaData.Client;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Data;
using Dapper;
using ralraRex.MetaData.Extensions;
using ralraRex.Common.Exceptions;
using System.Threading.Tasks;
using System.Runtime.Caching;
using ralraRex.EntityFramework;
using System.Xml;
using Microsoft.VisualBasic;
using ralraRex.MetaData.Core;
using System.Globalization;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// серийный номер или дата годности, при указании которых должно выдаваться предупреждение о том, что этот внутренний идентификатор может относиться к товару с браком
    /// </summary>
    public class GOODS_DEFECT_BL : ServerComponent
    {
        #region Singleton
        /// <summary>
        /// Shared state for all GOODS_DEFECT_BL instances: the cache, keyed by the item's global
        /// GUID as a string, plus the database snapshot used to decide when cached results are
        /// stale.
        /// </summary>
        private sealed class Singleton
        {

            const string cacheKey = "GOODS_DEFECT_BL";
            /// <summary>
            /// Under PublicationOnly, concurrent first callers may each run the constructor,
            /// including its database query, but only one instance is kept and returned afterwards.
            /// </summary>
            static readonly Lazy<Singleton> lazy = new Lazy<Singleton>(() => new Singleton(), System.Threading.LazyThreadSafetyMode.PublicationOnly);
            public static Singleton Instance { get { return lazy.Value; } }
            /// <summary>
            /// Lifetime of every cache entry, applied as an absolute expiration from the moment it
            /// is added.
            /// </summary>
            int refreshIntervalInMinutes = 2;
            /// <summary>
            /// Minimum gap between database staleness checks; expirations inside this window just
            /// re-add their entry.
            /// </summary>
            int checkLastModifiedDateIntervalInSeconds = 10;
            ObjectCache cache;
            public string ConnectionString { get; private set; }
            /// <summary>
            /// Together with countInDb, the last seen state of GOODS_DEFECT; a change in either
            /// value marks every cached result as stale.
            /// </summary>
            DateTime lastModifiedDate;
            int countInDb;
            /// <summary>
            /// Starts at construction time, so expirations within the first ten seconds never query
            /// the database.
            /// </summary>
            DateTime lastCheckModifiedDate = DateTime.Now;

            Singleton()
            {
                var s = new DataService_BL();
                cache = new MemoryCache(cacheKey);
                ConnectionString = s.ConnectionString;
                // Takes the initial snapshot so the first expiry check has something to compare
                // against.
                var x = GetLastModifiedDateAndCount();
                lastModifiedDate = x.Item1;
                countInDb = x.Item2;                                
            }

            void RefreshCache()
            {
                // Snapshots the goods, series and GUID of every current entry before the
                // background work starts, so later cache changes do not alter what gets
                // re-queried.
                var items = cache.ToList().AsParallel()
                    .Select(s => (GoodDefectTuple)s.Value)
                    .Select(s => new Tuple<Int64, string, Guid>(s.ID_GOODS, s.SERIES_NUMBER, s.ID_ITEM_GLOBAL)).ToList();

                Task.Factory.StartNew(() =>
                {
                    var list = GetFromDb(items);
                    foreach (var goodDefectTuple in items)
                    {
                        // Removing with reason Removed does not trigger a refresh, because
                        // OnCacheExpired returns early for anything but Expired; old entries are
                        // cleared before the fresh results are added.
                        cache.Remove(goodDefectTuple.Item3.ToString());
                    }
                    foreach (var goodDefect in list)
                    {
                        AddToCache(goodDefect);
                    }
                });
            }

            CacheItemPolicy GetPolicy()
            {
                // Each entry gets its own policy: it expires two minutes after being added and
                // then calls OnCacheExpired, which keeps the entry alive by re-adding it.
                var policy = new CacheItemPolicy
                {
                    AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(refreshIntervalInMinutes),
                    RemovedCallback = OnCacheExpired
                };
                return policy;
            }

            public void AddToCache(GoodDefectTuple r)
            {
                // ObjectCache.Add does not replace an existing key, so callers that already hold a
                // cached entry change it in place instead of adding it again.
                cache.Add(r.ID_ITEM_GLOBAL.ToString(), r, GetPolicy());
            }

            public GoodDefectTuple GetCached(string key)
            {
                if (cache.Contains(key))
                {
                    var x = (GoodDefectTuple)cache.Get(key);
                    return x;
                }
                return null;
            }

            public List<GoodDefectTuple> GetCachedValues()
            {
                // Casts every value, so only GoodDefectTuple objects may be stored in this cache.
                var items = cache.ToList().Select(s => (GoodDefectTuple)s.Value).ToList();
                return items;
            }

            void OnCacheExpired(CacheEntryRemovedArguments arguments)
            {
                if (arguments.RemovedReason != CacheEntryRemovedReason.Expired)
                    return;

                // Example: last check 15 seconds ago gives 15 > 10, so the database is queried;
                // exactly 10 seconds does not pass the test.
                var datediff = DateAndTime.DateDiff(DateInterval.Second, lastCheckModifiedDate, DateTime.Now);
                if (datediff > checkLastModifiedDateIntervalInSeconds)
                {
                    // Set before the task runs, so other expirations arriving meanwhile take the
                    // cheap re-add branch.
                    lastCheckModifiedDate = DateTime.Now;
                    Task.Factory.StartNew(() =>
                    {
                        var xyz = GetLastModifiedDateAndCount();
                        if (lastModifiedDate != xyz.Item1 || countInDb != xyz.Item2)
                        {
                            lastModifiedDate = xyz.Item1;
                            countInDb = xyz.Item2;
                            // The entry that just expired is already gone from the cache, so it is
                            // not part of the snapshot RefreshCache takes and is not re-added on
                            // this path.
                            RefreshCache();
                        }
                        else
                        {
                            var old = (GoodDefectTuple)arguments.CacheItem.Value;
                            AddToCache(old);
                        }
                    });
                }
                else
                {
                    var old = (GoodDefectTuple)arguments.CacheItem.Value;
                    AddToCache(old);
                }
            }

            private Tuple<DateTime, int> GetLastModifiedDateAndCount()
            {
                using (var ctx = new Model(ConnectionString))
                {
                    var x = ctx.GOODS_DEFECT;
                    var count = x.Count();
                    // Max is asked only when rows exist; an empty table yields DateTime.MinValue
                    // with count 0.
                    var max = count != 0 ? x.Max(g => g.DATE_MODIFIED) : DateTime.MinValue;
                    return Tuple.Create(max, count);
                }
            }

            public List<GoodDefectTuple> GetFromDb(List<Tuple<Int64, string, Guid>> itemsToFind)
            {
                var xml = new XmlDocument();
                var node = Utils.AddNode(xml, "XML");

                // Each item is sent as an ITEM entry with its goods id; the series is left out
                // when blank.
                foreach (var t in itemsToFind)
                {                 
                    var item = Utils.AddNode(node, "ITEM");
                    Utils.AddNode(item, "ID_GOODS", t.Item1);
                    if (!String.IsNullOrWhiteSpace(t.Item2))
                        Utils.AddNode(item, "SERIES", t.Item2);                                        
                }

                using (var connection = new SqlConnection(ConnectionString))
                {
                    var result = connection.Query<GoodDefectTuple>("USP_DEFECT_DETECT_ITEMS", new { XML = xml.InnerXml },
                        commandType: CommandType.StoredProcedure);
                        
                    // Pairs every requested item with procedure rows on goods id plus series
                    // number; items without a matching row come back with IS_DEFECT false, so
                    // not-defective results are cached too.
                    var list = itemsToFind.AsQueryable().LeftOuterJoin(result.AsQueryable(), x => new { x1 = x.Item1, x2 = x.Item2 },
                        x => new { x1 = x.ID_GOODS, x2 = x.SERIES_NUMBER }, (x, y) => new GoodDefectTuple
                        {
                            ID_GOODS = x.Item1,
                            ID_ITEM_GLOBAL = x.Item3,
                            SERIES_NUMBER = x.Item2,
                            IS_DEFECT = (y != null),
                        }).ToList();

                    return list;
                }
            }
        }
        #endregion

        public GOODS_DEFECT_BL()
        {

        }

        /// <summary>
        /// кэширующий метод для поиска признака брака в клиентской части для быстродействия. Кэширует каждую запись на 2 минуты.
        /// </summary>
        /// <param name="ID_ITEM_GLOBAL"></param>
        /// <param name="ID_GOODS">внутренний идентификатор препарата</param>
        /// <param name="SERIES_NUMBER">серийный номер</param>
        /// <returns></returns>
        public bool? FindInCache(Guid ID_ITEM_GLOBAL, Int64 ID_GOODS, string SERIES_NUMBER)
        {
            // null means the GUID is not in the cache, or is cached for other goods or another
            // series, which is different from false meaning cached and not defective.
            bool? result = null;
            // Cached objects are the live instances, so updates made elsewhere through GetCached
            // are visible here.
            var item = Singleton.Instance.GetCached(ID_ITEM_GLOBAL.ToString());
            // Goods and series must match exactly as strings; a null series matches only a cached
            // null series.
            if (item != null && item.ID_GOODS == ID_GOODS && item.SERIES_NUMBER == SERIES_NUMBER)
            {
                result = item.IS_DEFECT;
            }
            return result;
        }

        /// <summary>
        ///     Проверяет является ли товар с серийным номером и датой годности браком. Если товара по переданными реквизитам
        ///     нет в базе, возвращает false. Метод используется для предупреждения аптеки при регистрации накладной о том,
        ///     что кто-то может захотеть провести накладную с браком. На уровне клиентской части должно быть задано настройкой
        ///     пользователя.
        /// </summary>
        /// <param name="ID_GOODS">внутренний идентификатор препарата</param>
        /// <param name="SERIES_NUMBER">серийный номер</param>
        /// <param name="BEST_BEFORE">дата годности</param>
        /// <returns></returns>
        public bool AlarmGoodsDefect(Int64 ID_GOODS, string SERIES_NUMBER, DateTime? BEST_BEFORE, Guid ID_ITEM_GLOBAL)
        {

            // мы не ищем препараты с просроченным сроком годности
            if (BEST_BEFORE != null)
            {
                // Returns at once for an expired best-before date, without the database query and
                // without touching the cache.
                if (ExpiredByDate(BEST_BEFORE.Value))
                    return true;
            }

            List<Guid> guids;
            using (var connection = new SqlConnection(Singleton.Instance.ConnectionString))
            {
                var p = new DynamicParameters();
                p.Add("@NAME", null);
                p.Add("@ID_GOODS", ID_GOODS);
                // A null series is sent as an empty string, while the cache entry below keeps the
                // original null.
                p.Add("@SERIES_NUMBER", SERIES_NUMBER ?? String.Empty);
                  
                // Any returned GUID means the goods and series pair is marked defective; only the
                // count of rows matters here.
                guids = connection.Query<Guid>("dbo.USP_ALARM_GOODS_DEFECT",p , commandType: CommandType.StoredProcedure).ToList();

            }
            var key = ID_ITEM_GLOBAL.ToString();
            var item = Singleton.Instance.GetCached(key);
            if (guids.Any())
            {

                if (item == null)
                {
                    var newItem = new GoodDefectTuple() { ID_GOODS = ID_GOODS, IS_DEFECT = true, ID_ITEM_GLOBAL = ID_ITEM_GLOBAL, SERIES_NUMBER = SERIES_NUMBER };
                    Singleton.Instance.AddToCache(newItem);
                }
                else
                {
                    // The cached object is changed in place, because AddToCache would not replace
                    // an existing key; its expiration is not reset.
                    item.IS_DEFECT = true;
                    item.ID_GOODS = ID_GOODS;
                    item.SERIES_NUMBER = SERIES_NUMBER;
                }
                return true;
            }

            // A clean result is cached as well, so FindInCache can answer false instead of null.
            if (item == null)
            {
                var newItem = new GoodDefectTuple() { ID_GOODS = ID_GOODS, IS_DEFECT = false, ID_ITEM_GLOBAL = ID_ITEM_GLOBAL, SERIES_NUMBER = SERIES_NUMBER };
                Singleton.Instance.AddToCache(newItem);
            }
            else
            {
                item.IS_DEFECT = false;
                item.ID_GOODS = ID_GOODS;
                item.SERIES_NUMBER = SERIES_NUMBER;
            }

            return false;
        }

        public bool ExpiredByDate(DateTime? bestBefore)
        {
            // A null date is never counted as expired.
            if (bestBefore != null)
                return ExpiredByDate(bestBefore.Value);
            return false;
        }

        private bool ExpiredByDate(DateTime BEST_BEFORE)
        {
            // или min value или max value
            var d = BEST_BEFORE;
            // MinValue and MaxValue mean no real date; a date parsed from a fixed string in the
            // year 2100 is used so they do not count as expired.
            if (d == DateTime.MinValue || d == DateTime.MaxValue)
                d = DateTime.Parse("01.01.2100");

            // Example: a best-before date of yesterday is earlier than now and returns true; one
            // in the future returns false.
            if (d < DateTime.Now)
                return true;
            return false;
        }

        /// <summary>
        ///  метод позволяет получить информацию из накладной о дефектных препаратах (под которыми может подразумеваться
        /// как препарат, так и больше не имеющий значения срок годности)
        /// </summary>
        /// <param name="ID_INVOICE"> идентификатор накладной</param>
        /// <param name="includeExpiredByDate">включать ли в выборку препарат с истекшим сроком годности</param>
        /// <returns>NAME не только препарата, но и срок годности, серийный номер и __id_invoice_item</returns>
        public DataTable GetDefectItemsForInvoice(Int64 ID_INVOICE, bool includeExpiredByDate = true)
        {
            var dt = new DataTable();
            using (var con = new SqlConnection(Singleton.Instance.ConnectionString))
            using (var command = new SqlCommand("USP_DEFECT_DETECT_INVOICE", con))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@ID_INVOICE", SqlDbType.BigInt).Value = ID_INVOICE;
                // The flag is sent as 0 or 1 for the bit parameter.
                command.Parameters.Add("@INCLUDE_EXPIRED", SqlDbType.Bit).Value = Convert.ToInt16(includeExpiredByDate);
                // The procedure also receives the current user's GUID from the security context.
                command.Parameters.Add("@ID_USER", SqlDbType.UniqueIdentifier).Value = SecurityContextEx.USER_GUID;

                con.Open();
                var da = new SqlDataAdapter();
                da.SelectCommand = command;
                // Invariant culture keeps locale-sensitive DataTable operations the same on every
                // server.
                dt.Locale = CultureInfo.InvariantCulture;
                da.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// находит препараты с признаком "брак" среди переданных данных
        /// </summary>
        /// <param name="docItems"> проверяемые данные</param>
        /// <returns> список препаратов с признаком брак.. элемент списка состоит из ID_GOODS и SERIES_NUMBER</returns>
        public IEnumerable<Tuple<Int64, string>> GetDefectItems(List<Tuple<Int64, string, Guid>> docItems)
        {
            // An empty input returns null rather than an empty sequence, so callers must check for
            // null.
            if (docItems.Count == 0)
                return null;

            IEnumerable<Tuple<Int64, string>> items = null;
            var guids = docItems.Select(s => s.Item3).ToList();
            // Only cached entries for the document's own GUIDs with the same goods and series are
            // used; the rest of the document goes to the database.
            var cached = Singleton.Instance.GetCachedValues().Where(w => guids.Contains(w.ID_ITEM_GLOBAL)
                && docItems.Any(d => d.Item3 == w.ID_ITEM_GLOBAL && d.Item1 == w.ID_GOODS && d.Item2 == w.SERIES_NUMBER)).ToList();
            if (cached.Any())
            {
                var x1 = docItems.AsQueryable();
                var x2 = cached.AsQueryable();

                // Cached already holds only entries whose GUID, goods and series match a document
                // item, so a GUID join is enough; items without a cached entry get a null partner.
                var joined = x1.LeftOuterJoin(x2, x => x.Item3, x => x.ID_ITEM_GLOBAL, (x, y) => new Tuple<Tuple<Int64, string, Guid>, GoodDefectTuple>(x, y)).ToList();
                items = joined.Where(w => w.Item2 != null).Select(s => s.Item2).Where(w => w.IS_DEFECT).Select(s => new Tuple<Int64, string>(s.ID_GOODS, s.SERIES_NUMBER));

                // Only items the cache could not answer are left for the database query.
                docItems = joined.Where(w => w.Item2 == null).Select(s => s.Item1).ToList();
            }

            if (docItems.Any())
            {
                var fromDb = Singleton.Instance.GetFromDb(docItems);
                foreach (var goodDefectTuple in fromDb)
                {
                    // Database results update an existing entry in place or add a new one, so
                    // later calls for the same GUID are served from the cache.
                    var existing = Singleton.Instance.GetCached(goodDefectTuple.ID_ITEM_GLOBAL.ToString());
                    if (existing != null)
                    {
                        existing.ID_GOODS = goodDefectTuple.ID_GOODS;
                        existing.SERIES_NUMBER = goodDefectTuple.SERIES_NUMBER;
                        existing.IS_DEFECT = goodDefectTuple.IS_DEFECT;
                    }
                    else
                        Singleton.Instance.AddToCache(goodDefectTuple);
                }
                // Union drops duplicate goods and series pairs, since tuples compare by value;
                // example: two cached items, one defective, plus one defective database item give
                // two pairs.
                if (items != null)
                    items = items.Union(fromDb.Where(w => w.IS_DEFECT).Select(s => new Tuple<Int64, string>(s.ID_GOODS, s.SERIES_NUMBER)));
                else
                    items = fromDb.Where(w => w.IS_DEFECT).Select(s => new Tuple<Int64, string>(s.ID_GOODS, s.SERIES_NUMBER));
            }
            return items;
        }

        /// <summary>
        /// Each input tuple is name, series and best-before date, turned into one display row each.
        /// </summary>
        public DataTable GetGoodsDefectDataTable(List<Tuple<string, string, DateTime>> goodsInfo)
        {

            var dt = new DataTable();
            dt.Columns.Add("NAME");
            dt.Columns.Add("SERIES_NUMBER");
            dt.Columns.Add("BEST_BEFORE");
            DataRow row;
            foreach (var g in goodsInfo)
            {
                row = dt.NewRow();
                row["NAME"] = g.Item1;
                // A blank series and a MinValue or MaxValue date are left as DBNull, so the table
                // shows no value for them.
                if (!string.IsNullOrWhiteSpace(g.Item2))
                    row["SERIES_NUMBER"] = g.Item2;
                if (g.Item3 != DateTime.MinValue && g.Item3 != DateTime.MaxValue)
                    row["BEST_BEFORE"] = g.Item3;
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// Mutable on purpose: cached instances are updated through their properties rather than
        /// replaced, and ID_ITEM_GLOBAL is the cache key.
        /// </summary>
        private class GoodDefectTuple
        {
            public Int64 ID_GOODS { get; set; }
            public string SERIES_NUMBER { get; set; }
            public bool IS_DEFECT { get; set; }
            public Guid ID_ITEM_GLOBAL { get; set; }
        }
    }
}

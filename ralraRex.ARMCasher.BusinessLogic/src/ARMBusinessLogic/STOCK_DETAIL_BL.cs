/*
 * Builds and runs the SQL behind the stock selection windows, lot reserves and related lookups;
 * every method goes through LocalDb, so each query uses its own short-lived connection. Lot
 * searches collect WHERE conditions in a StockQuery, which joins them with AND and sorts by name
 * and expiry; List, ListAP and the replacement searches differ in which conditions they add.
 * Reserve and GetAccessible work as a pair: Reserve replaces a document's reserve row for a lot,
 * then reports what remains for that document after other documents' reserves. The stock cache is
 * one static instance shared by every STOCK_DETAIL_BL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Text;
using System.Threading;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using ralraRex.ARMBusinessLogic.RetailRecipe;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMUtils;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Остатки кассы: поиск партий для окон подбора, резервы партий под документы (чек, рецепт),
    /// аналоги и замены, сопутствующие товары. Работает с локальной БД кассы: представление
    /// STOCK_DETAIL (остатки партий), таблица STOCK_RESERVE (резервы по документам),
    /// GOODS_ANALOG (аналоги "A" и синонимы "S"), AP_CO_GROUP/AP_CO_GROUP_GOODS (сопутствующие
    /// товары), CATEGORICAL_GROUPS/CATEGORICAL_GROUP_GOODS (категорийные группы),
    /// SYTETOR_LOT_PRICE (цены партии в аптеках сети).
    /// </summary>
    public class STOCK_DETAIL_BL
    {
        /// <summary>Поиск замен не уложился в отведённое время.</summary>
        public class ListReplacementStockAPTimeoutException : Exception
        {
            public ListReplacementStockAPTimeoutException(string message, Exception innerException)
                : base(message, innerException)
            {
            }
        }

        /// <summary>
        /// Every stock query starts from this text and names the view sd, so all condition strings
        /// in this class must refer to its columns through sd.
        /// </summary>
        private const string StockSelect = "SELECT sd.* FROM STOCK_DETAIL sd";

        /// <summary>Время ожидания поиска замен, секунды.</summary>
        public const int ReplacementTimeout = 30;

        /// <summary>
        /// Created once when the class is first used and kept for the life of the process.
        /// </summary>
        private static readonly StocksCache Cache = new StocksCache(MemoryCacheManager.Create());

        /// <summary>
        /// Кэш остатков кассы по партиям (общий для всех экземпляров; изменяющий его код
        /// блокирует словарь).
        /// </summary>
        public Dictionary<Guid, STOCK_DETAIL> GetStockCache()
        {
            return Cache.GetCache();
        }

        /// <summary>
        /// Партия по глобальному идентификатору. seriaNumber — серия льготного рецепта: партия
        /// должна быть доступна по его программе; withoutRemains — партия возвращается и при
        /// нулевом остатке.
        /// </summary>
        public STOCK_DETAIL Load(Guid idLotGlobal, string seriaNumber, bool withoutRemains)
        {
            // The lot id is always required, and the remaining filters are appended only when
            // asked for.
            StringBuilder sql = new StringBuilder(StockSelect + " WHERE sd.ID_LOT_GLOBAL = @idLotGlobal");
            if (!withoutRemains)
                sql.Append(" AND sd.ACCESSIBLE > 0");
            // With a series given, a lot passes if it has no program name or its program name
            // equals the series; without a series, program names are not checked.
            if (!string.IsNullOrEmpty(seriaNumber))
                sql.Append(" AND (sd.PROGRAM_NAME IS NULL OR sd.PROGRAM_NAME = '' OR sd.PROGRAM_NAME = @seriaNumber)");
            // Returns null when no lot matches the combined conditions.
            return LocalDb.Query<STOCK_DETAIL>(sql.ToString(), new { idLotGlobal, seriaNumber }).FirstOrDefault();
        }

        /// <summary>
        /// Поиск партий по маскам названия/штрихкода/артикула и цене (пустые условия не
        /// применяются; в масках допускаются % и _).
        /// </summary>
        public IEnumerable<STOCK_DETAIL> List(string goodsName = null, decimal price = 0, string barcode = null,
            string article = null, string lgotaRecipeSeriaNumber = null, DateTime? lgotaRecipeSaleDate = null,
            RetailRecipeSelectLotInfo retailRecipeSelectLotInfo = null, bool showAllRemains = false,
            string xmlParams = null, long idStore = 0, bool showRemainingOnly = false)
        {
            // Delegates with top 0, so all matches come back, with no lot id restriction and with
            // masked barcode matching.
            return List(goodsName, price, barcode, article, lgotaRecipeSeriaNumber, lgotaRecipeSaleDate,
                retailRecipeSelectLotInfo, 0, showAllRemains, Guid.Empty, xmlParams, idStore, showRemainingOnly);
        }

        /// <summary>
        /// Поиск партий строго по штрихкоду (коду маркировки, GTIN): top — не больше стольких
        /// партий (0 — все); idLotGlobal — только эта партия (Guid.Empty — любая);
        /// exactBarcode — штрихкод партии совпадает с barcode целиком, а не по маске.
        /// </summary>
        public IEnumerable<STOCK_DETAIL> List(string goodsName, decimal price, string barcode, string article,
            string lgotaRecipeSeriaNumber, DateTime? lgotaRecipeSaleDate, RetailRecipeSelectLotInfo retailRecipeSelectLotInfo,
            int top, bool showAllRemains = false, Guid idLotGlobal = default(Guid), string xmlParams = null,
            long idStore = 0, bool showRemainingOnly = false, bool exactBarcode = false)
        {
            StockQuery query = new StockQuery();
            // With exactBarcode set, the barcode is withheld from Filter so that the masked and
            // marking-code condition is not added, and the equality test below is used instead.
            query.Filter(goodsName, price, exactBarcode ? null : barcode, article);
            if (exactBarcode && !string.IsNullOrEmpty(barcode))
                query.Where("(sd.BARCODE = @barcode OR sd.INTERNAL_BARCODE = @barcode)");
            if (idLotGlobal != Guid.Empty)
                query.Where("sd.ID_LOT_GLOBAL = @idLotGlobal");
            // Only lots with stock are kept unless showAllRemains is true and showRemainingOnly is
            // false, so showRemainingOnly overrides showAllRemains.
            if (!showAllRemains || showRemainingOnly)
                query.Where("sd.ACCESSIBLE > 0");
            if (idStore > 0)
                query.Where("sd.ID_STORE = @idStore");
            if (!string.IsNullOrEmpty(lgotaRecipeSeriaNumber))
                query.Where("(sd.PROGRAM_NAME IS NULL OR sd.PROGRAM_NAME = '' OR sd.PROGRAM_NAME = @seriaNumber)");
            // DateTime.MinValue counts as no date, and lots without an expiry date always pass.
            if (lgotaRecipeSaleDate.HasValue && lgotaRecipeSaleDate.Value > DateTime.MinValue)
                query.Where("(sd.BEST_BEFORE IS NULL OR sd.BEST_BEFORE >= @saleDate)");
            // Only the presence of the retail recipe info matters here: it limits the search to
            // prescription lots.
            if (retailRecipeSelectLotInfo != null)
                query.Where("sd.IS_PRESCRIPTION = 1");
            // Property names of this object must match the @ names in the conditions, which is why
            // seriaNumber and saleDate are renamed.
            List<STOCK_DETAIL> result = query.Run(new
            {
                goodsName, price, barcode, article, idStore, idLotGlobal,
                seriaNumber = lgotaRecipeSeriaNumber,
                saleDate = lgotaRecipeSaleDate
            });
            // Marking codes are attached only after a masked barcode search, because only that
            // search can match through KIZ_LOT.
            if (!exactBarcode && !string.IsNullOrEmpty(barcode))
                AttachMarkingCode(result, barcode);
            // top is applied in memory after the full query; for example, top 1 over five matches
            // returns the first by name and expiry.
            return top > 0 ? result.Take(top).ToList() : result;
        }

        /// <summary>
        /// Партии, найденные по коду маркировки (GTIN_SGTIN), несут этот код (Kiz, ID_KIZ_GLOBAL):
        /// из него строится КИЗ строки чека.
        /// </summary>
        private static void AttachMarkingCode(List<STOCK_DETAIL> lots, string gtinSgtin)
        {
            // No lots means no query.
            if (lots.Count == 0)
                return;
            List<Guid> idLots = lots.Select(s => s.ID_LOT_GLOBAL).ToList();
            // One query fetches the codes of all found lots that carry exactly this GTIN_SGTIN.
            List<KizLot> codes = LocalDb.Query<KizLot>(
                "SELECT ID_KIZ_GLOBAL, ID_LOT_GLOBAL, ID_KIZ_PARENT, BARCODE, GTIN_SGTIN, NUMERATOR, DENOMINATOR, IS_READY " +
                "FROM KIZ_LOT WHERE GTIN_SGTIN = @gtinSgtin AND ID_LOT_GLOBAL IN @idLots", new { gtinSgtin, idLots });
            foreach (STOCK_DETAIL lot in lots)
            {
                // If a lot has several matching codes, only the first one returned is used.
                KizLot code = codes.FirstOrDefault(k => k.ID_LOT_GLOBAL == lot.ID_LOT_GLOBAL);
                // Lots without a matching code keep their fields unchanged; otherwise the code
                // text is BARCODE, or GTIN_SGTIN when BARCODE is null.
                if (code == null)
                    continue;
                // Код в KIZ_LOT.BARCODE с префиксом "MDE" хранится в Base64 (как его читает FrmKizLot).
                string barcode = code.BARCODE ?? code.GTIN_SGTIN;
                if (barcode.StartsWith("MDE"))
                    barcode = Encoding.UTF8.GetString(Convert.FromBase64String(barcode));
                lot.ID_KIZ_GLOBAL = code.ID_KIZ_GLOBAL;
                // Any earlier Kiz list of the lot is replaced by a single item of quantity 1
                // carrying the code's ids, fraction and ready flag.
                lot.Kiz = new List<KizItem>
                {
                    new KizItem(barcode)
                    {
                        QUANTITY = 1M,
                        IS_READY = code.IS_READY,
                        NUMERATOR = code.NUMERATOR,
                        DENOMINATOR = code.DENOMINATOR,
                        ID_LOT_GLOBAL = code.ID_LOT_GLOBAL,
                        ID_KIZ_GLOBAL = code.ID_KIZ_GLOBAL,
                        ID_PARENT = code.ID_KIZ_PARENT
                    }
                };
            }
        }

        /// <summary>
        /// Поиск партий окна подбора аптечной сети; searchType — значение StringTypeAp (чем
        /// является введённая строка), isLs/isPf — только лекарства/только парафармацевтика.
        /// </summary>
        public IEnumerable<STOCK_DETAIL> ListAP(string goodsName, decimal price, string barcode, string article,
            int searchType, bool isLs, bool isPf, bool showAllRemains, bool isOrdinarySearch,
            SelectLotInfo selectLotInfo, RetailRecipeSelectLotInfo retailRecipeSelectLotInfo)
        {
            StockQuery query = new StockQuery();
            // The named search types add a single condition on one column and ignore price and the
            // other inputs; patterns are used exactly as the caller passed them, with no wildcards
            // added.
            switch ((StringTypeAp)searchType)
            {
                case StringTypeAp.TradeName:
                    query.Where("sd.TRADE_NAME LIKE @goodsName");
                    break;
                case StringTypeAp.ActSubstance:
                    query.Where("(sd.SUBSTANCE LIKE @goodsName OR sd.SUBSTANCE_LAT LIKE @goodsName)");
                    break;
                case StringTypeAp.Manufacturer:
                    query.Where("sd.PRODUCER_NAME LIKE @goodsName");
                    break;
                // GTIN search compares the internal barcode for equality only.
                case StringTypeAp.Gtin:
                    query.Where("sd.INTERNAL_BARCODE = @barcode");
                    break;
                case StringTypeAp.ArticleForSearch:
                    // Article search is a prefix match on the goods code.
                    query.Where("sd.CODE LIKE @article + '%'");
                    break;
                default:
                    // Any other search type falls back to the generic name, price, barcode and
                    // article filters.
                    query.Filter(isOrdinarySearch || string.IsNullOrEmpty(goodsName) ? goodsName : "%" + goodsName,
                        price, barcode, article);
                    break;
            }
            // The medicine and parapharmacy flags act only when exactly one is set: a non-empty
            // FTG marks a medicine, and an empty or null FTG marks parapharmacy; when both or
            // neither are set, no condition is added.
            if (isLs && !isPf)
                query.Where("sd.FTG IS NOT NULL AND sd.FTG <> ''");
            if (isPf && !isLs)
                query.Where("(sd.FTG IS NULL OR sd.FTG = '')");
            if (!showAllRemains)
                query.Where("sd.ACCESSIBLE > 0");
            if (retailRecipeSelectLotInfo != null)
                query.Where("sd.IS_PRESCRIPTION = 1");
            List<STOCK_DETAIL> result = query.Run(new { goodsName, price, barcode, article });
            // Lots reserved for the current selection move to the top; the sort is stable, so each
            // part keeps the name and expiry order from SQL.
            if (selectLotInfo != null && selectLotInfo.ReservedLots.Count > 0)
                result = result.OrderByDescending(s => selectLotInfo.ReservedLots.Contains(s.ID_LOT_GLOBAL)).ToList();
            return result;
        }

        /// <summary>
        /// Замены (аналоги с остатком) товаров, найденных по строке поиска.
        /// </summary>
        public IEnumerable<STOCK_DETAIL> ListReplacementStockAP(string goodsName, string barcode, string article,
            int searchType, bool recipeExistance, bool isLs, bool isPf)
        {
            // The source goods are found with all remains shown, ordinary search, and no recipe or
            // reservation context, so goods without stock still yield replacements; each goods id
            // is kept once.
            IEnumerable<long> goods = ListAP(goodsName, 0, barcode, article, searchType, isLs, isPf, true, true, null, null)
                .Select(s => s.ID_GOODS).Distinct().ToList();
            return Replacements(goods, recipeExistance);
        }

        /// <summary>Замены (аналоги с остатком) товара idGoods.</summary>
        public IEnumerable<STOCK_DETAIL> ListReplacementStockAP(long idGoods, bool recipeExistance, bool isLs, bool isPf)
        {
            // Here the FTG restriction is applied in memory after the query, using the same rule
            // as ListAP.
            IEnumerable<STOCK_DETAIL> result = Replacements(new[] { idGoods }, recipeExistance);
            if (isLs && !isPf)
                result = result.Where(s => !string.IsNullOrEmpty(s.FTG));
            if (isPf && !isLs)
                result = result.Where(s => string.IsNullOrEmpty(s.FTG));
            return result.ToList();
        }

        private static List<STOCK_DETAIL> Replacements(IEnumerable<long> goods, bool recipeExistance)
        {
            List<long> ids = goods.ToList();
            // An empty goods list returns an empty result without a query.
            if (ids.Count == 0)
                return new List<STOCK_DETAIL>();
            try
            {
                // Only analog links of type A count; the source goods themselves are excluded,
                // lots must have stock, prescription lots are dropped unless recipeExistance is
                // true, and the highest MARGIN_BONUS comes first.
                return LocalDb.Query<STOCK_DETAIL>(
                    StockSelect + " JOIN GOODS_ANALOG a ON a.ID_GOODS_ANALOG = sd.ID_GOODS " +
                    "WHERE a.ID_GOODS IN @ids AND a.REC_TYPE = 'A' AND sd.ACCESSIBLE > 0 AND sd.ID_GOODS NOT IN @ids" +
                    (recipeExistance ? "" : " AND sd.IS_PRESCRIPTION = 0") +
                    " ORDER BY sd.MARGIN_BONUS DESC, sd.GOODS_NAME", new { ids });
            }
            catch (System.Data.SqlClient.SqlException ex) when (ex.Number == -2)
            {
                // A SqlException with number -2 is rethrown as
                // ListReplacementStockAPTimeoutException, with the original as the inner
                // exception; any other exception passes through unchanged.
                throw new ListReplacementStockAPTimeoutException("Поиск замен прерван по времени", ex);
            }
        }

        /// <summary>
        /// Аналоги и синонимы товара goodsId (или товаров, найденных по маске названия).
        /// </summary>
        public List<STOCK_DETAIL> ListAnalogSynonym(long goodsId, string mask, bool showAnalog, bool showSynonym,
            string seriaNumber, CancellationToken token)
        {
            // The codes follow GOODS_ANALOG.REC_TYPE: A for analogs and S for synonyms.
            List<string> types = new List<string>();
            if (showAnalog) types.Add("A");
            if (showSynonym) types.Add("S");
            // With neither type requested, or with cancellation already requested, no query runs.
            if (types.Count == 0 || token.IsCancellationRequested)
                return new List<STOCK_DETAIL>();
            // A positive goodsId selects that goods alone; otherwise the source goods are those
            // whose stock names match mask, in which * acts as %, so asp* becomes asp%.
            string goodsFilter = goodsId > 0
                ? "a.ID_GOODS = @goodsId"
                : "a.ID_GOODS IN (SELECT ID_GOODS FROM STOCK_DETAIL WHERE GOODS_NAME LIKE @mask)";
            List<STOCK_DETAIL> result = LocalDb.Query<STOCK_DETAIL>(
                StockSelect + " JOIN GOODS_ANALOG a ON a.ID_GOODS_ANALOG = sd.ID_GOODS " +
                "WHERE " + goodsFilter + " AND a.REC_TYPE IN @types AND sd.ACCESSIBLE > 0" +
                (string.IsNullOrEmpty(seriaNumber) ? "" : " AND (sd.PROGRAM_NAME IS NULL OR sd.PROGRAM_NAME = '' OR sd.PROGRAM_NAME = @seriaNumber)") +
                " ORDER BY sd.GOODS_NAME",
                new { goodsId, mask = (mask ?? "").Replace('*', '%'), types, seriaNumber });
            // Every returned lot, synonym or analog, gets IS_ANALOG set to true.
            foreach (STOCK_DETAIL stock in result)
                stock.IS_ANALOG = true;
            // The token is not passed to the query, so if cancellation arrives while the query
            // runs, its finished result is discarded.
            return token.IsCancellationRequested ? new List<STOCK_DETAIL>() : result;
        }

        /// <summary>
        /// Партии с остатком аналогов и синонимов товаров, описанных записью idBroadenedDirectoryGlobal
        /// справочника расширенного ассортимента (IMPORT_EXPANDED_GOODS).
        /// </summary>
        public void FindSynAnalog(Guid idBroadenedDirectoryGlobal, out List<STOCK_DETAIL> analogList, out List<STOCK_DETAIL> synList)
        {
            // Two separate queries are run, one per link type, so a lot linked both ways appears
            // in both lists.
            analogList = ExpandedGoodsAnalogs(idBroadenedDirectoryGlobal, "A");
            synList = ExpandedGoodsAnalogs(idBroadenedDirectoryGlobal, "S");
        }

        private static List<STOCK_DETAIL> ExpandedGoodsAnalogs(Guid idBroadenedDirectoryGlobal, string recType)
        {
            // The source goods are all IMPORT_EXPANDED_GOODS rows of the directory record; only
            // linked lots with stock are returned, sorted by name.
            List<STOCK_DETAIL> result = LocalDb.Query<STOCK_DETAIL>(
                StockSelect + " JOIN GOODS_ANALOG a ON a.ID_GOODS_ANALOG = sd.ID_GOODS " +
                "WHERE a.ID_GOODS IN (SELECT ID_GOODS FROM IMPORT_EXPANDED_GOODS WHERE ID_BROADENED_DIRECTORY_GLOBAL = @idBroadenedDirectoryGlobal) " +
                "AND a.REC_TYPE = @recType AND sd.ACCESSIBLE > 0 ORDER BY sd.GOODS_NAME",
                new { idBroadenedDirectoryGlobal, recType });
            foreach (STOCK_DETAIL stock in result)
                stock.IS_ANALOG = true;
            return result;
        }

        /// <summary>
        /// Доступный для документа idDocumentGlobal остаток партии: остаток за вычетом резервов
        /// других документов.
        /// </summary>
        public decimal GetAccessible(Guid idLotGlobal, Guid idDocumentGlobal)
        {
            // The first term is the lot's stock, or 0 when the lot is missing, and the second sums
            // the reserves of all other documents. For example, stock 10, other reserves of 3 and
            // 2, and this document's own reserve of 4 give 5, since the own reserve is not
            // subtracted. The result goes negative when others reserved more than the stock, and
            // the aggregate always yields one row.
            return LocalDb.Query<decimal>(
                "SELECT ISNULL(MAX(sd.ACCESSIBLE), 0) - ISNULL((SELECT SUM(r.QUANTITY) FROM STOCK_RESERVE r " +
                "WHERE r.ID_LOT_GLOBAL = @idLotGlobal AND r.ID_DOCUMENT_GLOBAL <> @idDocumentGlobal), 0) " +
                "FROM STOCK_DETAIL sd WHERE sd.ID_LOT_GLOBAL = @idLotGlobal",
                new { idLotGlobal, idDocumentGlobal }).FirstOrDefault();
        }

        /// <summary>
        /// Резервирует quantity партии за документом (0 снимает резерв) и возвращает остаток,
        /// доступный документу.
        /// </summary>
        public decimal Reserve(Guid idLotGlobal, decimal quantity, Guid idDocumentGlobal)
        {
            // The document's reserve for the lot is deleted first, so calling again replaces the
            // quantity rather than adding to it.
            LocalDb.Execute("DELETE FROM STOCK_RESERVE WHERE ID_LOT_GLOBAL = @idLotGlobal AND ID_DOCUMENT_GLOBAL = @idDocumentGlobal",
                new { idLotGlobal, idDocumentGlobal });
            // A quantity of zero or less leaves no reserve row.
            if (quantity > 0)
                LocalDb.Execute("INSERT INTO STOCK_RESERVE (ID_LOT_GLOBAL, ID_DOCUMENT_GLOBAL, QUANTITY, DATE_RESERVE) " +
                    "VALUES (@idLotGlobal, @idDocumentGlobal, @quantity, GETDATE())",
                    new { idLotGlobal, idDocumentGlobal, quantity });
            // The result excludes this document's own reserve, so stock 10, other reserves of 3
            // and a reserve of 4 return 7.
            return GetAccessible(idLotGlobal, idDocumentGlobal);
        }

        /// <summary>
        /// Снимает резервы документа idDocumentGlobal: все (lots null) или только партий, что
        /// перечислены в lots (элементы или атрибуты ID_LOT_GLOBAL).
        /// </summary>
        public static void ReserveClear(Guid idDocumentGlobal, XDocument lots)
        {
            // Null lots clear every reserve of the document in one statement.
            if (lots == null)
            {
                LocalDb.Execute("DELETE FROM STOCK_RESERVE WHERE ID_DOCUMENT_GLOBAL = @idDocumentGlobal", new { idDocumentGlobal });
                return;
            }
            // Lot ids are gathered from elements and attributes named ID_LOT_GLOBAL at any depth
            // and deduplicated; the sequence is lazy, so a value that is not a GUID throws
            // FormatException inside the loop after earlier lots were already cleared.
            IEnumerable<Guid> idLots = lots.Descendants().Elements("ID_LOT_GLOBAL").Select(e => e.Value)
                .Concat(lots.Descendants().Attributes("ID_LOT_GLOBAL").Select(a => a.Value))
                .Select(Guid.Parse).Distinct();
            // Each lot's reserve is deleted in its own statement on its own connection.
            foreach (Guid idLotGlobal in idLots)
                LocalDb.Execute("DELETE FROM STOCK_RESERVE WHERE ID_LOT_GLOBAL = @idLotGlobal AND ID_DOCUMENT_GLOBAL = @idDocumentGlobal",
                    new { idLotGlobal, idDocumentGlobal });
        }

        /// <summary>
        /// В аптеке поиск только по внутреннему штрихкоду, если партия на складе, где товар
        /// маркируется внутренними штрихкодами.
        /// </summary>
        public bool IfStoreSearchInternalBarcodeOnly(STOCK_DETAIL stockDetail)
        {
            // A null lot is treated as not subject to the internal-barcode-only rule.
            if (stockDetail == null)
                return false;
            // True when the lot's store row has the flag set.
            return LocalDb.Query<int>("SELECT COUNT(*) FROM STORE WHERE ID_STORE = @idStore AND SEARCH_INTERNAL_BARCODE_ONLY = 1",
                new { idStore = stockDetail.ID_STORE }).FirstOrDefault() > 0;
        }

        /// <summary>
        /// Группы сопутствующих товаров для товара idGoods с их остатками; goodsName — название
        /// товара.
        /// </summary>
        public IEnumerable<AP_CO_GROUP> ListCardLOTOAP(long idGoods, out string goodsName)
        {
            // goodsName is null when the goods is missing from GOODS.
            goodsName = LocalDb.Query<string>("SELECT TOP 1 NAME FROM GOODS WHERE ID_GOODS = @idGoods", new { idGoods }).FirstOrDefault();
            // Groups come back with the best rating first.
            List<AP_CO_GROUP> groups = LocalDb.Query<AP_CO_GROUP>(
                "SELECT g.ID_AP_CO_GROUP, g.APCODE_NAME, g.RATING FROM AP_CO_GROUP g " +
                "WHERE g.ID_GOODS = @idGoods ORDER BY g.RATING DESC", new { idGoods });
            // Each group costs one more query, which loads the lots with stock of its goods, best
            // rated first.
            foreach (AP_CO_GROUP group in groups)
                group.StockDetailList = LocalDb.Query<STOCK_DETAIL>(
                    StockSelect + " JOIN AP_CO_GROUP_GOODS gg ON gg.ID_GOODS = sd.ID_GOODS " +
                    "WHERE gg.ID_AP_CO_GROUP = @id AND sd.ACCESSIBLE > 0 ORDER BY sd.RATING DESC, sd.GOODS_NAME",
                    new { id = group.ID_AP_CO_GROUP });
            return groups;
        }

        /// <summary>
        /// Для каждой группы сопутствующих товаров товаров чека — сколько её товаров есть на
        /// остатках (для напоминания кассиру).
        /// </summary>
        public List<CARD_LOTO_CHECK_RESULT> CardLOTOChequeCheck(long[] goods)
        {
            // Null or empty input returns an empty list without a query.
            if (goods == null || goods.Length == 0)
                return new List<CARD_LOTO_CHECK_RESULT>();
            // One row is returned per group linked to a cheque goods; CoCount counts the distinct
            // goods of the group that have stock, so a group of three goods of which two have lots
            // in stock yields 2.
            return LocalDb.Query<CARD_LOTO_CHECK_RESULT>(
                "SELECT g.APCODE_NAME AS Name, g.RATING AS Rating, " +
                "(SELECT COUNT(DISTINCT sd.ID_GOODS) FROM AP_CO_GROUP_GOODS gg JOIN STOCK_DETAIL sd ON sd.ID_GOODS = gg.ID_GOODS " +
                " WHERE gg.ID_AP_CO_GROUP = g.ID_AP_CO_GROUP AND sd.ACCESSIBLE > 0) AS CoCount " +
                "FROM AP_CO_GROUP g WHERE g.ID_GOODS IN @goods ORDER BY g.RATING DESC", new { goods });
        }

        /// <summary>Цены партии в аптеках сети (СайтеТор).</summary>
        public IEnumerable<SYTETOR_LOT_PRICE> GetSyteTorPriceForLot(Guid idLotGlobal)
        {
            // Cheapest price first, and an empty list when no prices are stored for the lot.
            return LocalDb.Query<SYTETOR_LOT_PRICE>(
                "SELECT ID_LOT_GLOBAL, PHARMACY_NAME, PRICE, QUANTITY FROM SYTETOR_LOT_PRICE WHERE ID_LOT_GLOBAL = @idLotGlobal ORDER BY PRICE",
                new { idLotGlobal });
        }

        /// <summary>
        /// Остатки по категорийным группам: группы (отбираются по товару idGoods или по части
        /// названия groupNameFilter) и партии товаров каждой группы.
        /// </summary>
        public Dictionary<Guid, List<STOCK_DETAIL>> GetStockDetailByCategoricalGroups(out List<CATEGORICAL_GROUP_LINK> categoricalGroups,
            long? idGoods = null, string groupNameFilter = null)
        {
            StringBuilder sql = new StringBuilder(
                "SELECT cg.ID_CATEGORICAL_GROUPS_GLOBAL, cg.ID_LINKED_CATEGORICAL_GROUPS_GLOBAL, cg.NAME, cg.DESCRIPTION, cg.RATING " +
                "FROM CATEGORICAL_GROUPS cg WHERE cg.DATE_DELETED IS NULL");
            // The goods filter and the name filter combine with AND, and deleted groups are always
            // left out.
            if (idGoods.HasValue)
                sql.Append(" AND cg.ID_CATEGORICAL_GROUPS_GLOBAL IN (SELECT ID_CATEGORICAL_GROUPS_GLOBAL FROM CATEGORICAL_GROUP_GOODS WHERE ID_GOODS = @idGoods)");
            if (!string.IsNullOrEmpty(groupNameFilter))
                sql.Append(" AND cg.NAME LIKE '%' + @groupNameFilter + '%'");
            sql.Append(" ORDER BY cg.RATING DESC, cg.NAME");
            // The group list is returned through the out parameter and also drives the lot queries
            // below.
            categoricalGroups = LocalDb.Query<CATEGORICAL_GROUP_LINK>(sql.ToString(), new { idGoods, groupNameFilter });

            Dictionary<Guid, List<STOCK_DETAIL>> result = new Dictionary<Guid, List<STOCK_DETAIL>>();
            // One query runs per group, keyed by the group's global id; a repeated id overwrites
            // its earlier entry rather than throwing.
            foreach (CATEGORICAL_GROUP_LINK group in categoricalGroups)
                result[group.ID_CATEGORICAL_GROUPS_GLOBAL] = LocalDb.Query<STOCK_DETAIL>(
                    StockSelect + " JOIN CATEGORICAL_GROUP_GOODS cgg ON cgg.ID_GOODS = sd.ID_GOODS " +
                    "WHERE cgg.ID_CATEGORICAL_GROUPS_GLOBAL = @id AND sd.ACCESSIBLE > 0 ORDER BY sd.MARGIN_BONUS DESC, sd.GOODS_NAME",
                    new { id = group.ID_CATEGORICAL_GROUPS_GLOBAL });
            return result;
        }

        /// <summary>
        /// Замены товара idGoods из его категорийных групп: товары с бонусом провизору больше
        /// marginBonus, по убыванию бонуса.
        /// </summary>
        public IEnumerable<STOCK_DETAIL> CategoricalGroupReplacements(long idGoods, decimal marginBonus)
        {
            // The source goods is excluded and the bonus must be strictly greater; a lot whose
            // goods shares several groups with idGoods comes back once per shared group.
            return LocalDb.Query<STOCK_DETAIL>(
                StockSelect + " JOIN CATEGORICAL_GROUP_GOODS cgg ON cgg.ID_GOODS = sd.ID_GOODS " +
                "WHERE cgg.ID_CATEGORICAL_GROUPS_GLOBAL IN (SELECT ID_CATEGORICAL_GROUPS_GLOBAL FROM CATEGORICAL_GROUP_GOODS WHERE ID_GOODS = @idGoods) " +
                "AND sd.ID_GOODS <> @idGoods AND sd.ACCESSIBLE > 0 AND sd.MARGIN_BONUS > @marginBonus " +
                "ORDER BY sd.MARGIN_BONUS DESC, sd.GOODS_NAME", new { idGoods, marginBonus });
        }

        /// <summary>
        /// Партии из таблицы (один столбец ID_LOT_GLOBAL) на складах кассы idCashRegister, в том
        /// числе с нулевым остатком.
        /// </summary>
        public IEnumerable<STOCK_DETAIL> GetStockDetailByIdLotGlobal(long idCashRegister, DataTable idLotGlobalTable)
        {
            // A null table gives no ids; otherwise the first column of each row is cast to Guid
            // and duplicates are dropped.
            List<Guid> ids = idLotGlobalTable == null
                ? new List<Guid>()
                : idLotGlobalTable.Rows.Cast<DataRow>().Select(r => (Guid)r[0]).Distinct().ToList();
            // No ids means no query.
            if (ids.Count == 0)
                return new List<STOCK_DETAIL>();
            // Lots with zero stock are kept, and the store limit comes from the cash register's
            // store links.
            return LocalDb.Query<STOCK_DETAIL>(
                StockSelect + " WHERE sd.ID_LOT_GLOBAL IN @ids AND sd.ID_STORE IN " +
                "(SELECT ID_STORE FROM CASH_REGISTER_2_STORE WHERE ID_CASH_REGISTER = @idCashRegister)",
                new { ids, idCashRegister });
        }

        /// <summary>
        /// Партия товара idGoods по цене price с остатком не меньше quantity (самая ранняя по
        /// сроку годности).
        /// </summary>
        public LOT GetStockDetailByIdGoods(long idGoods, decimal price, int quantity)
        {
            // The price must match exactly and the stock must cover quantity: with lots holding 2
            // and 5 and quantity 3, only the second qualifies. The earliest expiry wins, and null
            // is returned when no lot fits.
            return LocalDb.Query<LOT>(
                "SELECT sd.ID_LOT_GLOBAL, sd.ID_GOODS, sd.GOODS_NAME, sd.LOT_PRICE_VAT AS PRICE_SAL FROM STOCK_DETAIL sd" +
                " WHERE sd.ID_GOODS = @idGoods AND sd.LOT_PRICE_VAT = @price AND sd.ACCESSIBLE >= @quantity " +
                "ORDER BY sd.BEST_BEFORE", new { idGoods, price, quantity }).FirstOrDefault();
        }

        /// <summary>Описание товара idGoods (аннотация из карточки товара; null — нет).</summary>
        public string GetGoodsDescription(long idGoods)
        {
            // TOP 1 has no ORDER BY, so when lots carry different descriptions any one of them may
            // come back.
            return LocalDb.Query<string>(
                "SELECT TOP 1 DESCRIPTION FROM STOCK_DETAIL WHERE ID_GOODS = @idGoods AND DESCRIPTION IS NOT NULL AND DESCRIPTION <> ''",
                new { idGoods }).FirstOrDefault();
        }

        /// <summary>Построитель запроса к STOCK_DETAIL.</summary>
        private class StockQuery
        {
            /// <summary>
            /// Conditions are inserted into the SQL verbatim, so values must reach them only
            /// through @ parameters.
            /// </summary>
            private readonly List<string> _conditions = new List<string>();

            public void Where(string condition)
            {
                _conditions.Add(condition);
            }

            /// <summary>
            /// Empty arguments and a zero price add nothing, and the name condition is a prefix
            /// match.
            /// </summary>
            public void Filter(string goodsName, decimal price, string barcode, string article)
            {
                if (!string.IsNullOrEmpty(goodsName))
                    Where("sd.GOODS_NAME LIKE @goodsName + '%'");
                if (price != 0)
                    Where("sd.LOT_PRICE_VAT = @price");
                // The barcode is compared with LIKE and no added wildcards, so it matches exactly
                // unless it contains % or _; a lot also matches when one of its marking codes
                // equals the barcode.
                if (!string.IsNullOrEmpty(barcode))
                    Where("(sd.BARCODE LIKE @barcode OR sd.INTERNAL_BARCODE LIKE @barcode " +
                        "OR sd.ID_LOT_GLOBAL IN (SELECT k.ID_LOT_GLOBAL FROM KIZ_LOT k WHERE k.GTIN_SGTIN = @barcode))");
                if (!string.IsNullOrEmpty(article))
                    Where("sd.CODE = @article");
            }

            public List<STOCK_DETAIL> Run(object param)
            {
                // With no conditions every lot is returned, and the order is always by name, then
                // earliest expiry.
                string sql = StockSelect +
                    (_conditions.Count > 0 ? " WHERE " + string.Join(" AND ", _conditions) : "") +
                    " ORDER BY sd.GOODS_NAME, sd.BEST_BEFORE";
                return LocalDb.Query<STOCK_DETAIL>(sql, param);
            }
        }
    }
}

/*
 * Builds, for one cheque item, substitute and addition offers from the GOODS_PROMOTION rules of
 * its goods, and keeps only goods with positive accessible stock in the stocks cache.
 * CreatePromotion loads the rules into _rules first and then calls Fill, which binds each rule to
 * a stock lot. GetPromotion, the key phrases and GetPromotionAddition read the same loaded rules.
 * Personal addition codes live in a static list that all instances share under one lock. So
 * RefreshAdditionsByPersonal on one instance changes what every later Fill adds, until
 * ClearPersonalAdditions empties the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Рекомендации к позиции чека: замены (аналоги) и дополнения товара позиции из правил
    /// рекомендаций (таблица GOODS_PROMOTION локальной БД), только из товаров в наличии.
    /// Персональные дополнения (от программы лояльности покупателя) добавляются к
    /// дополнениям для всех.
    /// </summary>
    public class Promotion
    {
        /// <summary>Вид рекомендации (имена, которыми его называют вызывающие).</summary>
        public enum EType
        {
            /// <summary>
            /// The upper-case and mixed-case names are aliases with equal values, so either name
            /// compares equal in switches and checks.
            /// </summary>
            SUBSTITUTE = 0,
            Substitute = SUBSTITUTE,
            ADDITION = 1,
            Addition = ADDITION,
            /// <summary>Дополнение, заданное для всех покупателей.</summary>
            AdditionGlobal = 2
        }

        public const string PROMOTION_SUBSTITUTE_NAME = "Замена";

        public const string PROMOTION_ADDITION_NAME = "Дополнение";

        private const string RulesSql =
            "SELECT ID_GOODS_GLOBAL, ID_GOODS_GLOBAL_PROMO, PROMOTION_TYPE, KEY_PHRASE_SUBSTITUTE, KEY_PHRASE_ADDITION " +
            "FROM GOODS_PROMOTION WHERE ID_GOODS_GLOBAL = @idGoodsGlobal";

        private static readonly object PersonalSync = new object();
        /// <summary>
        /// Static, so every Promotion shares it; the code only replaces it whole under PersonalSync
        /// and reads it only through a copy.
        /// </summary>
        private static List<string> _personalAdditions = new List<string>();

        private List<PROMOTION_ITEM> _rules = new List<PROMOTION_ITEM>();

        public Promotion()
        {
            Substitutes = new List<PROMOTION_ITEM>();
            Additions = new List<PROMOTION_ITEM>();
        }

        /// <summary>Позиция чека, к которой даны рекомендации.</summary>
        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }

        /// <summary>Товар позиции.</summary>
        public Guid ID_GOODS_GLOBAL { get; set; }

        public List<PROMOTION_ITEM> Substitutes { get; private set; }

        public List<PROMOTION_ITEM> Additions { get; private set; }

        /// <summary>Все рекомендации: дополнения, затем замены.</summary>
        public List<PROMOTION_ITEM> Promotions
        {
            // Builds a new list on each read, with additions first; changing that list does not
            // touch Substitutes or Additions.
            get { return Additions.Concat(Substitutes).ToList(); }
        }

        /// <summary>Есть что предложить.</summary>
        public bool Exists
        {
            get { return Substitutes.Count > 0 || Additions.Count > 0; }
        }

        public string KeyPhraseSubstitute
        {
            // Takes the first non-empty phrase in rule order, so the result is null when no rule
            // carries a phrase.
            get { return _rules.Select(r => r.KEY_PHRASE_SUBSTITUTE).FirstOrDefault(p => !string.IsNullOrEmpty(p)); }
        }

        public string KeyPhraseAddition
        {
            get { return _rules.Select(r => r.KEY_PHRASE_ADDITION).FirstOrDefault(p => !string.IsNullOrEmpty(p)); }
        }

        /// <summary>
        /// Рекомендации к позиции chequeItem по правилам её товара и остаткам кассы.
        /// </summary>
        public static Promotion CreatePromotion(CHEQUE_ITEM chequeItem)
        {
            Promotion promotion = new Promotion
            {
                ID_CHEQUE_ITEM_GLOBAL = chequeItem.ID_CHEQUE_ITEM_GLOBAL,
                ID_GOODS_GLOBAL = chequeItem.ID_GOODS_GLOBAL
            };
            // The rules must be set before Fill, because Fill reads _rules; filling first would
            // leave both lists empty.
            promotion._rules = LocalDb.Query<PROMOTION_ITEM>(RulesSql, new { idGoodsGlobal = chequeItem.ID_GOODS_GLOBAL });
            promotion.Fill(new StocksCache(MemoryCacheManager.Create()).GetCache().Values);
            return promotion;
        }

        /// <summary>
        /// Правило рекомендации товара idGoodsGlobal вида type для товара idGoodsGlobalPromo (null — нет).
        /// </summary>
        public PROMOTION_ITEM GetPromotion(Guid idGoodsGlobal, EType type, Guid idGoodsGlobalPromo)
        {
            // Every type other than SUBSTITUTE, AdditionGlobal included, maps to the addition code
            // "A".
            string code = type == EType.SUBSTITUTE ? "S" : "A";
            // Reuses the loaded rules only for this promotion's own goods and only when some were
            // found; otherwise it queries the local DB again.
            List<PROMOTION_ITEM> rules = idGoodsGlobal == ID_GOODS_GLOBAL && _rules.Count > 0
                ? _rules
                : LocalDb.Query<PROMOTION_ITEM>(RulesSql, new { idGoodsGlobal });
            return rules.FirstOrDefault(r => r.PROMOTION_TYPE == code && r.ID_GOODS_GLOBAL_PROMO == idGoodsGlobalPromo);
        }

        /// <summary>
        /// Правило дополнения для всех покупателей к товару idGoodsGlobal (null — нет).
        /// </summary>
        public PROMOTION_ITEM GetPromotionAddition(Guid idGoodsGlobal)
        {
            return _rules.FirstOrDefault(r => r.ID_GOODS_GLOBAL == idGoodsGlobal && r.PROMOTION_TYPE == "A");
        }

        /// <summary>
        /// Заменяет персональные дополнения (коды товаров от программы лояльности покупателя) и
        /// пересобирает дополнения.
        /// </summary>
        public void RefreshAdditionsByPersonal(List<string> personalAdditions)
        {
            lock (PersonalSync)
                _personalAdditions = personalAdditions != null ? new List<string>(personalAdditions) : new List<string>();
            Fill(new StocksCache(MemoryCacheManager.Create()).GetCache().Values);
        }

        /// <summary>Забывает персональные дополнения (покупатель обслужен).</summary>
        public static void ClearPersonalAdditions()
        {
            lock (PersonalSync)
                _personalAdditions = new List<string>();
        }

        private void Fill(IEnumerable<STOCK_DETAIL> stocks)
        {
            // Lots with zero or negative ACCESSIBLE never become offers.
            List<STOCK_DETAIL> available = stocks.Where(s => s.ACCESSIBLE > 0).ToList();
            Substitutes.Clear();
            Additions.Clear();
            foreach (PROMOTION_ITEM rule in _rules)
            {
                // Picks the lot with the most accessible stock: lots with 2 and 5 give the one
                // with 5, while promo goods with no available lot drop their rule.
                STOCK_DETAIL stock = available.Where(s => s.ID_GOODS_GLOBAL == rule.ID_GOODS_GLOBAL_PROMO)
                    .OrderByDescending(s => s.ACCESSIBLE).FirstOrDefault();
                if (stock == null)
                    continue;
                // Any PROMOTION_TYPE other than "S", null included, lands in Additions.
                if (rule.PROMOTION_TYPE == "S")
                    Substitutes.Add(new PROMOTION_ITEM(stock, PROMOTION_ITEM.EType1.SUBSTITUTE) { KEY_PHRASE_SUBSTITUTE = rule.KEY_PHRASE_SUBSTITUTE });
                else
                    Additions.Add(new PROMOTION_ITEM(stock, PROMOTION_ITEM.EType1.ADDITION) { KEY_PHRASE_ADDITION = rule.KEY_PHRASE_ADDITION });
            }
            List<string> personal;
            // Copies under the lock, so the loop runs on a snapshot even if another thread
            // replaces the list meanwhile.
            lock (PersonalSync)
                personal = new List<string>(_personalAdditions);
            foreach (string code in personal)
            {
                STOCK_DETAIL stock = available.FirstOrDefault(s => s.CODE == code);
                // Skips a personal code whose goods is already an addition, so a rule addition
                // keeps its All source and a repeated code adds only once.
                if (stock != null && !Additions.Exists(a => a.StockDetail.ID_GOODS_GLOBAL == stock.ID_GOODS_GLOBAL))
                    Additions.Add(new PROMOTION_ITEM(stock, PROMOTION_ITEM.EType1.ADDITION, PROMOTION_ITEM.EType2.Personally));
            }
        }
    }
}

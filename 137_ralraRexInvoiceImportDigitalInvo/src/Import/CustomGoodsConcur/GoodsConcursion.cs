/*
 * Finds catalog goods that match invoice item names and gives each a similarity percent. GetGoods
 * turns each incoming word into a Synonim through two lookup caches. Then, for each selected
 * source, ConcurGoods works out the highest score the words could reach, asks
 * InvoiceConcursion.ConcurByKeywords for per-goods scores over the matching KeywordsDictionary,
 * loads those goods through ConcurGoodsLoader and sets SimPercent as score over that maximum. The
 * keyword dictionaries are built lazily once and shared, and UpdateKeys merges fresh links into
 * them; one lock object guards them and the synonym caches. An AsyncState is polled between
 * stages, so a superseded request returns whatever it has gathered so far.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    public class GoodsConcursion : IDigitalInvoiceImportSecurity
    {
        #region GoodsSource enum

        /// <summary>
        /// Flag values, so Goods | Es (3) makes GetGoods search both keyword sets, with the Es
        /// results appended after the Goods results.
        /// </summary>
        [Flags]
        public enum GoodsSource
        {
            Goods = 1,
            Es = 2
        }

        #endregion

        #region KeysContainer type

        /// <summary>
        /// Pairs the keyword dictionaries for the two selectors; both start from the same keyword
        /// list but fetch links per selector the first time each keyword is read.
        /// </summary>
        private class KeysContainer
        {
            private readonly KeywordsLoader _loader;
            private readonly KeywordsDictionary _goodsKeys;
            private readonly KeywordsDictionary _esKeys;

            /// <summary>
            /// Only Goods and EsGoods map to a dictionary; any other selector throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public KeywordsDictionary this[KeywordsSelector selector]
            {
                get
                {
                    switch (selector)
                    {
                        case KeywordsSelector.Goods:
                            return _goodsKeys;
                        case KeywordsSelector.EsGoods:
                            return _esKeys;
                        default:
                            throw new ArgumentOutOfRangeException("selector");
                    }
                }
            }

            public KeysContainer(KeywordsLoader loader)
            {
                _loader = loader;
                // One database query for the full keyword list; link lists stay unloaded until the
                // KeywordsDictionary indexer asks for them through the delegates below.
                var words = _loader.LoadKeywords();
                _goodsKeys = new KeywordsDictionary(words, LoadGoodsLinks);
                _esKeys = new KeywordsDictionary(words, LoadEsLinks);
            }

            private List<long> LoadGoodsLinks(string key)
            {
                return _loader.Load(KeywordsSelector.Goods, key);
            }

            private List<long> LoadEsLinks(string key)
            {
                return _loader.Load(KeywordsSelector.EsGoods, key);
            }
        }

        #endregion

        private readonly KeywordsLoader _keywordsLoader;
        private readonly ConcurGoodsLoader _concurGoodsLoader;

        /// <summary>
        /// Guards lazy creation of _keys, the merges in UpdateKeys, and reads and writes of both
        /// synonym caches.
        /// </summary>
        private readonly object _lockObj;
        private KeysContainer _keys;

        /// <summary>
        /// Synonym group key to the words of that group, filled on demand by CreateSynonim.
        /// </summary>
        private readonly Dictionary<Guid, string[]> _synonims = new  Dictionary<Guid, string[]>();
        /// <summary>
        /// Raw incoming word to its synonym group key, cached so each distinct word is looked up in
        /// the database once until ResetSynonims.
        /// </summary>
        private readonly Dictionary<string, Guid> _synonimKeys = new Dictionary<string, Guid>();

        public GoodsConcursion()
        {
            _keywordsLoader = new KeywordsLoader();
            _concurGoodsLoader = new ConcurGoodsLoader();
            _lockObj = new object();
        }



        #region IDigitalInvoiceImportSecurity Members

        public bool ForceUseSupplierGoodsInfo
        {
            get { return false; }
        }

        public bool UseSupplierGoodsInfo
        {
            get { return false; }
        }

        public bool CanCreateGoods
        {
            get { return true; }
        }

        public bool CanConcurByCode
        {
            get { return true; }
        }

        public bool CanConcurByBarcode
        {
            get { return true; }
        }

        public bool CanConcurManual
        {
            get { return true; }
        }

        public bool CanConcurByPercent
        {
            get { return true; }
        }

        public bool CanConcurByName
        {
            get { return true; }
        }

        public bool CanModifySupplierCode
        {
            get { return true; }
        }

        public GetGoodsDelegate GetGoodsByCode
        {
            get { return _concurGoodsLoader.GetGoodsByCode; }
        }

        /// <summary>
        /// C# overload resolution picks the GetGoods overload whose signature matches
        /// RefreshVariantsDelegate.
        /// </summary>
        public RefreshVariantsDelegate RefreshVariants
        {
            get { return GetGoods; }
        }

        #endregion

        /// <summary>
        /// Refreshes the stored links for one goods in the database only; the in-memory
        /// dictionaries change only when UpdateKeys is called.
        /// </summary>
        public void UpdateGoodsKeywordsLinks(long idGoods)
        {
            _keywordsLoader.KeywordsLinksUpdateConcrete(idGoods, KeywordsSelector.Goods);
        }

        public void UpdateKeys(long idGoods)
        {
            // Keyword rows for this goods id; each returned keyword's full link list then replaces
            // the cached one.
            var keywords = _keywordsLoader.Load(KeywordsSelector.Goods, idGoods);
            UpdateKeys(KeywordsSelector.Goods, keywords);
        }

        public void UpdateKeys(string goods)
        {
            // Each keyword from the name costs one database query in KeywordsLoader.Load.
            var words = ralraRex.CommonEx.GoodsConcurrence.Concurence.SplitIntoKeywords(goods);
            var keywords = _keywordsLoader.Load(KeywordsSelector.Goods, words);
            UpdateKeys(KeywordsSelector.Goods, keywords);
        }

        private void UpdateKeys(KeywordsSelector selector, Dictionary<string, List<long>> keywords)
        {
            KeywordsDictionary dictionary;
            // Keys takes this same lock inside; Monitor locks are reentrant, so the nesting does
            // not block.
            lock (_lockObj)
            {
                dictionary = Keys[selector];

                foreach (var keyword in keywords)
                {
                    dictionary.Update(keyword.Key, keyword.Value);
                }
            }
        }

        #region private KeysContainer Keys { get; }
        /// <summary>
        /// Built on first access with the lock held, so concurrent first callers wait and exactly
        /// one container, with one keyword-list query, is created.
        /// </summary>
        private KeysContainer Keys
        {
            get
            {
                lock (_lockObj)
                {
                    if (_keys == null)
                    {
                        _keys = new KeysContainer(_keywordsLoader);
                    }
                    return _keys;
                }
            }
        }
        #endregion
        

        /// <summary>
        /// Sums, over each synonym group, the best self-match rating times factor among its words.
        /// This is the score a goods would get by matching every group exactly. Example: group
        /// {milk} rates 15 with factor 4, giving 60; group {fresh} rates 15 with factor 5, giving
        /// 75; the maximum is 135. Returns false only for a null array, and then ConcurGoods
        /// returns no results.
        /// </summary>
        private bool GetMaxRating(Synonim[] keywords, out int maxRating)
        {
            maxRating = 0;
            if (keywords == null)
            {
                return false;
            }

            foreach (var keyword in keywords)
            {
                int wordRating = 0;
                foreach (var word in keyword.Words)
                {
                    int factor;
                    int rating = InvoiceConcursion.GetWordRating(word, word, out factor) * factor;
                    if (rating > wordRating)
                    {
                        wordRating = rating;
                    }
                }
                maxRating += wordRating;
            }

            return true;
        }

        /// <summary>
        /// Expects words already split from one item name; a null or empty array gives an empty
        /// list. The state is checked after each stage, and on a change the list is returned as it
        /// stands, so callers may get Goods results without the Es ones, or nothing.
        /// </summary>
        public List<ConcurGoods> GetGoods(string[] goods, long idSupplier, DateTime invoiceDate, GoodsSource source, AsyncState state)
        {
            var result = new List<ConcurGoods>();
            if (goods == null || goods.Length == 0)
            {
                return result;
            }

            var synonims = new Synonim[goods.Length];
            for (int index = 0; index < goods.Length; index++)
            {
                var item = goods[index];
                if (state.IsModified())
                {
                    return result;
                }

                synonims[index] = CreateSynonim(item);
            }

            if (state.IsModified())
            {
                return result;
            }

            if ((source & GoodsSource.Goods) == GoodsSource.Goods)
            {
                result.AddRange(ConcurGoods(synonims, state, idSupplier, invoiceDate, KeywordsSelector.Goods));
                if (state.IsModified())
                {
                    return result;
                }
            }

            if ((source & GoodsSource.Es) == GoodsSource.Es)
            {
                result.AddRange(ConcurGoods(synonims, state, idSupplier, invoiceDate, KeywordsSelector.EsGoods));
                if (state.IsModified())
                {
                    return result;
                }
            }

            return result;
        }

        private Synonim CreateSynonim(string goods)
        {
            // Check and read under the lock, so the database is queried once per word and the
            // caches are never read while being written.
            Guid key;
            lock (_lockObj)
            {
                if (!_synonimKeys.ContainsKey(goods))
                {
                    _synonimKeys.Add(goods, _keywordsLoader.GetSynonimKey(goods));
                }
                key = _synonimKeys[goods];
            }

            // No synonym group: the word alone forms the Synonim.
            if (key == Guid.Empty)
            {
                return new Synonim(new string[]{goods});
            }

            // The group's words come from its rows in keywords_synonims, so they include the word
            // the key was found by.
            string[] words;
            lock (_lockObj)
            {
                if (!_synonims.ContainsKey(key))
                {
                    _synonims.Add(key, _keywordsLoader.LoadSynonims(key));
                }
                words = _synonims[key];
            }

            return new Synonim(words);
        }

        /// <summary>
        /// Drops both caches so later lookups read synonym changes, such as those stored by
        /// KeywordsLoader.SaveSynonims, from the database.
        /// </summary>
        public void ResetSynonims()
        {
            _synonims.Clear();
            _synonimKeys.Clear();
        }

        /// <summary>
        /// Splits a whole name on the spaces and punctuation in badChars and searches the Goods
        /// source only. The state wraps a fresh AsyncShared that nothing else can Set, so this path
        /// is never cut short by it.
        /// </summary>
        private List<ConcurGoods> GetGoods(string goodsName, long idSupplier, DateTime invoiceDate)
        {
            var result = new List<ConcurGoods>();
            AsyncState state = new AsyncState(new AsyncShared());
            const string badChars = " !?(){}[]\"*/%.,\\#№''_=&^$@`~|<>;:";

            var keywords = ralraRex.CommonEx.GoodsConcurrence.Concurence.SplitIntoKeywords(goodsName, badChars);
            if (state.IsModified())
            {
                return result;
            }

            return GetGoods(keywords, idSupplier, invoiceDate, GoodsSource.Goods, state);
        }

        /// <summary>
        /// Items that already carry matched goods get no variants; the others are searched by the
        /// text "Name (Producer)".
        /// </summary>
        private List<ConcurGoods> GetGoods(DigitalInvoiceItemGoodsLink item, long idSupplier, DateTime invoiceDate)
        {
            if (!ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur.ConcurGoods.IsNullOrEmpty(item.ConcuredGoods))
            {
                return new List<ConcurGoods>();
            }
            
            return GetGoods(string.Format("{0} ({1})", item.InvoiceItemGoodsName, item.InvoiceItemGoodsProducer)
                            , idSupplier, invoiceDate);
        }

        private Dictionary<long, int> GetIds(KeywordsSelector selector, Synonim[] keywords, AsyncState state)
        {
            // Ratings keyed by goods id, limited by ConcurByKeywords to the highest band of
            // scores.
            return InvoiceConcursion.ConcurByKeywords(Keys[selector], keywords, state);
        }

        /// <summary>
        /// Turns raw ratings into percents as rating * 100 / maxRating. With the 135 maximum above,
        /// a goods rated 135 gets 100 and one rated 60 gets about 44.44.
        /// </summary>
        private List<ConcurGoods> ConcurGoods(Synonim[] keywords, AsyncState state, long idSupplier, DateTime invoiceDate, KeywordsSelector selector)
        {
            var result = new List<ConcurGoods>();
            int maxRating;
            if (!GetMaxRating(keywords, out maxRating))
            {
                return result;
            }

            var ids = GetIds(selector, keywords, state);
            if (state.IsModified())
            {
                return result;
            }

            // The loader is called only when some goods scored.
            if (ids.Count != 0)
            {
                result.AddRange(_concurGoodsLoader.LoadGoods(selector, ids, idSupplier, invoiceDate));
            }

            foreach (var item in result)
            {
                // Rows whose id is not among the scored ids keep their SimPercent unchanged.
                if (ids.ContainsKey(item.ID_GOODS))
                {
                    item.SimPercent = ids[item.ID_GOODS]*100.00M/maxRating;
                    var goodWordsCount = ralraRex.CommonEx.GoodsConcurrence.Concurence.SplitIntoKeywords(string.Format("{0} ({1})", item.NAME ?? string.Empty, item.PRODUCER ?? string.Empty)).Length;
                    // A full score drops to 99.99 when the goods name plus producer splits into a
                    // different number of keywords than the invoice line has, so 100 appears only
                    // when the word counts also agree.
                    if (item.SimPercent >= 100 && keywords.Length != goodWordsCount)
                    {
                        item.SimPercent = 99.99M;
                    }
                }
            }

            return result;
        }

        #region IDigitalInvoiceImportSecurity Members

        public bool UseSelectedSupplier
        {
            get { return true; }
        }

        public GetSupplierDelegate GetSupplierDelegate 
        { 
            get { return null; } 
        }

        #endregion
    }
}

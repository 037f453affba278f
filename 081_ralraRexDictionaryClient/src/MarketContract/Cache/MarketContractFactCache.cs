/*
 * Keeps a lazily filled grid of nullable decimal facts, with goods as rows and contract members as
 * columns. AddGoods and AddMembers give each new Guid the next free index and mark the grid stale.
 * On the first read after that, the indexer grows the jagged list to the new size and collects the
 * goods and members that still have empty cells. It then asks the CalcFact delegate for their
 * facts and stores the returned values. Indexes never change once assigned, so cached cells stay
 * in place as the grid grows; CalcFact must be set before such a read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Dictionary.Client.MarketContract.Plan;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using ralraRex.Dictionary.Client.MarketContract.TableEditorItems;

namespace ralraRex.Dictionary.Client.MarketContract.Cache
{
    class MarketContractFactCache
    {
        /// <summary>
        /// Goods id to row index in _cache; each index is the dictionary count at insertion time,
        /// so rows run 0..n-1 without gaps.
        /// </summary>
        private readonly Dictionary<Guid, int> _goods = new Dictionary<Guid, int>();
        /// <summary>
        /// Contractor id to column index in every _cache row, numbered the same dense way as
        /// _goods.
        /// </summary>
        private readonly Dictionary<Guid, int> _members = new Dictionary<Guid, int>();
        /// <summary>
        /// _cache[goodsIndex][memberIndex]; null means not fetched yet, and the lists can be
        /// shorter than the dictionaries until UpdateCache pads them.
        /// </summary>
        private readonly List<List<decimal?>> _cache = new List<List<decimal?>>();

        /// <summary>
        /// Receives the goods and member ids that have missing cells; any returned fact naming an
        /// unregistered id makes SetUncached throw.
        /// </summary>
        public Func<Guid[], Guid[], MarketContractPlanParameterFact[]> CalcFact;

        public void AddGoods(IList<MarketContractGoods> goods)
        {
            var hasUnCached = false;
            for (var i = 0; i < goods.Count; i++)
            {
                var idGoodsGlobal = goods[i].IdGoodsGlobal;
                if ( ! _goods.ContainsKey(idGoodsGlobal))
                {
                    // The new index is the current count, so the third distinct goods gets index
                    // 2.
                    int max = _goods.Count;
                    _goods.Add(idGoodsGlobal, max);

                    hasUnCached = true;
                }
            }

            if (hasUnCached)
            {
                // Marks the grid stale only when at least one id was new; repeated ids leave the
                // cache as it is.
                _hasUnCached = true;
            }
        }

        public void AddMembers(IList<MarketContractMember> members)
        {
            var hasUnCached = false;
            for (var i = 0; i < members.Count; i++)
            {
                var idContractorGlobal = members[i].IdContractorGlobal;
                if ( ! _members.ContainsKey(idContractorGlobal))
                {
                    var max = _members.Count;
                    _members.Add(idContractorGlobal, max);

                    hasUnCached = true;
                }
            }

            if (hasUnCached)
            {
                _hasUnCached = true;
            }
        }

        /// <summary>
        /// Raised by AddGoods or AddMembers when a new id appears, and cleared by the indexer after
        /// one refill.
        /// </summary>
        private bool _hasUnCached = false;

        public decimal this[Guid idGoodsGlobal, Guid idContractorGlobal]
        {
            get
            {
                int goodsIndex;
                // Reading an id that was never added throws, even if CalcFact could supply it.
                if (!_goods.TryGetValue(idGoodsGlobal, out goodsIndex))
                {
                    throw new Exception();
                }

                int membersIndex;
                if (!_members.TryGetValue(idContractorGlobal, out membersIndex))
                {
                    throw new Exception();
                }

                if (_hasUnCached)
                {
                    // One refill handles every addition made since the last read.
                    EnsureInitialized();
                    _hasUnCached = false;
                }

                var planParameterFact = _cache[goodsIndex][membersIndex];

                // A cell still null after the refill, because CalcFact returned no fact for the
                // pair or a null value, reads as 0.
                return (planParameterFact != null)
                    ? planParameterFact.Value
                    : 0;
            }
        }

        private void EnsureInitialized()
        {
            UpdateCache();

            Guid[] goods, members;
            GetUncached(out goods, out members);

            // The request covers every goods id and every member id in the two sets, so it can
            // include pairs already cached; those cells are simply overwritten.
            MarketContractPlanParameterFact[] factArray = CalcFact(goods, members);

            SetUncached(factArray);
        }

        private void UpdateCache()
        {
            // Appends null rows for goods added since the last sync; with 3 goods and 2 rows, one
            // null row is added.
            _cache.AddRange(new List<decimal?>[_goods.Count - _cache.Count]);

            for (var r = 0; r < _cache.Count; r++)
            {
                if (_cache[r] == null)
                {
                    _cache[r] = new List<decimal?>();
                }

                // Pads each row, new ones included, with nulls up to the member count, so new
                // columns start empty.
                _cache[r].AddRange(new decimal?[_members.Count - _cache[r].Count]);
            }
        }

        private void GetUncached(out Guid[] goods, out Guid[] members)
        {
            var goodsIds = new HashSet<Guid>();
            var memersIds = new HashSet<Guid>();

            foreach (var goodsPair in _goods)
            {
                foreach (var memberPair in _members)
                {
                    // A goods id and a member id are both requested if they meet in at least one
                    // empty cell.
                    if (_cache[goodsPair.Value][memberPair.Value] == null)
                    {
                        goodsIds.Add(goodsPair.Key);
                        memersIds.Add(memberPair.Key);
                    }
                }
            }

            goods = goodsIds.ToArray();
            members = memersIds.ToArray();
        }

        private void SetUncached(MarketContractPlanParameterFact[] facts)
        {
            foreach (var fact in facts)
            {
                // Every returned fact must refer to an id already registered, otherwise the refill
                // aborts with an exception.
                if ( ! _goods.ContainsKey(fact.IdGoodsGlobal))
                {
                    throw new Exception();
                }

                if ( ! _members.ContainsKey(fact.IdContractorGlobal))
                {
                    throw new Exception();
                }

                var goodsIndex = _goods[fact.IdGoodsGlobal];
                var memberIndex = _members[fact.IdContractorGlobal];


                _cache[goodsIndex][memberIndex] = fact.Fact;
            }
        }
    }
}

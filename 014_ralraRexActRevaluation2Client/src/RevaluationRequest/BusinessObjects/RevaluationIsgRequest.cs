/*
 * ISG revaluation request header whose items are indexed by a composite key made of goods id,
 * series, best-before date and global lot id.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects
{
    public class RevaluationIsgRequest
    {
        [DataProperty("ID_REVALUATION_ISG_REQUEST")]
        public int IdRevaluationIsgRequest { get; set; }

        [DataProperty("ID_CONTRACTOR")]
        public long IdContractor { get; set; }

        private readonly Dictionary<string, RevaluationIsgRequestItem> _items = new Dictionary<string, RevaluationIsgRequestItem>();

        private string GetKey(long idGoods, string series, DateTime bestBefore, Guid idLotGlobal)
        {
            // Series is null-safe, trimmed and lower-cased, and only the date part of bestBefore
            // is used. So " AB1 " at 10:00 and "ab1" at 18:00 on the same day map to one key.
            return idGoods+"|"+(series??string.Empty).Trim().ToLower()+"|"+bestBefore.Date+"|"+idLotGlobal;
        }

        public RevaluationIsgRequestItem GetItem(long idGoods, string series, DateTime bestBefore, Guid idLotGlobal)
        {
            var key = GetKey(idGoods, series, bestBefore, idLotGlobal);
            return _items.ContainsKey(key) ? _items[key] : null;
        }

        public void AddItems(List<RevaluationIsgRequestItem> items)
        {
            foreach (var item in items)
            {
                string key = GetKey(item.IdGoods, item.Series, item.BestBefore, item.IdLotGlobal);
                // Dictionary.Add throws on a duplicate key, so two items that differ only in
                // series case, spacing or time of day make AddItems fail partway through.
                _items.Add(key, item);
            }
        }
    }

    /// <summary>
    /// Row filled from the columns named in its DataProperty attributes.
    /// </summary>
    public class RevaluationIsgRequestItem
    {
        [DataProperty("ID_GOODS")]
        public long IdGoods { get; set; }

        [DataProperty("SERIES")]
        public string Series { get; set; }

        [DataProperty("BEST_BEFORE")]
        public DateTime BestBefore { get; set; }

        [DataProperty("ISG")]
        public decimal Isg { get; set; }

        [DataProperty("ID_LOT_GLOBAL")]
        public Guid IdLotGlobal { get; set; }
    }
}

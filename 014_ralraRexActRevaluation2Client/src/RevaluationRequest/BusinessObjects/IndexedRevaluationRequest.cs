/*
 * Wraps a loaded revaluation request with two lookup tables built once in the constructor, one by
 * goods id and one by global lot id. Callers can then find the item that applies to a goods or lot
 * without scanning Items.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects
{
    public class IndexedRevaluationRequest
    {
        private readonly RevaluationRequest _request;

        public IndexedRevaluationRequest(RevaluationRequest request)
        {
            _request = request;
            foreach (RevaluationRequestItem item in request.Items)
            {
                // When several items share a goods id or a lot id, the first one in Items wins and
                // later duplicates are ignored.
                if (!_goods.ContainsKey(item.IdGoods))
                    _goods.Add(item.IdGoods, item);
                if (item.LotId != Guid.Empty && !_lots.ContainsKey(item.LotId))
                    _lots.Add(item.LotId, item);
            }
        }

        private readonly Dictionary<Int64, RevaluationRequestItem> _goods = new Dictionary<Int64, RevaluationRequestItem>();
        private readonly Dictionary<Guid, RevaluationRequestItem> _lots = new Dictionary<Guid, RevaluationRequestItem>();

        public RevaluationRequest Request
        {
            get { return _request; }
        }

        public RevaluationRequestItem GetItem(long idGoods)
        {
            return _goods.ContainsKey(idGoods) ? _goods[idGoods] : null;
        }

        public RevaluationRequestItem GetItem(Int64 idGoods, Guid idLotGlobal)
        {
            // A non-empty lot id found in the lot table takes precedence; otherwise the goods
            // match is returned, or null if there is none.
            if (idLotGlobal != Guid.Empty && _lots.ContainsKey(idLotGlobal))
                return _lots[idLotGlobal];
            return _goods.ContainsKey(idGoods) ? _goods[idGoods] : null;
        }
    }
}

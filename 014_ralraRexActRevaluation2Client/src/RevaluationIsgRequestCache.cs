/*
 * Per-instance lazy cache of ISG revaluation requests keyed by id, loaded through
 * RevaluationIsgRequestBl on the first Get and reused afterwards.
 */
using System.Collections.Generic;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.Server;

namespace ralraRex.ActRevaluation2.Client
{
    public class RevaluationIsgRequestCache
    {
        private readonly RevaluationIsgRequestBl _bl = new RevaluationIsgRequestBl();
        private readonly Dictionary<int, RevaluationIsgRequest> _dict = new Dictionary<int, RevaluationIsgRequest>();

        public RevaluationIsgRequest Get(int id)
        {
            // Id 0 is never loaded or cached.
            if (id == 0)
                return null;
            if (!_dict.ContainsKey(id))
            {
                var request = _bl.Load(id);
                // Whatever Load returns, null included, is stored, so the same id is not loaded
                // again.
                _dict.Add(id, request);
            }
            return _dict[id];
        }
    }
}

/*
 * Per-instance lazy cache of revaluation requests wrapped in IndexedRevaluationRequest, loaded by
 * id through RevaluationRequestBl on the first Get.
 */
using System.Collections.Generic;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.Server;

namespace ralraRex.ActRevaluation2.Client
{
    public class RevaluationRequestCache
    {
        private readonly RevaluationRequestBl _bl = new RevaluationRequestBl();
        private readonly Dictionary<int, IndexedRevaluationRequest> _dict = new Dictionary<int, IndexedRevaluationRequest>();

        public IndexedRevaluationRequest Get(int id)
        {
            if (id == 0)
                return null;
            if (!_dict.ContainsKey(id))
            {
                var request = _bl.Load(id, false);
                IndexedRevaluationRequest index = null;
                // A null load is cached as null, so later Gets for that id return null without
                // reloading, and id 0 is never loaded.
                if (request != null)
                    index = new IndexedRevaluationRequest(request);
                _dict.Add(id, index);
            }
            return _dict[id];
        }
    }
}

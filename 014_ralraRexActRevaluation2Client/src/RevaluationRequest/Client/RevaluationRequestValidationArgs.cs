/*
 * Holds the indexed request, the act and one act item for RevaluationRequestValidator to check.
 * All three are set once in the constructor and exposed read-only. A null request makes the
 * validator return NotApplied for every rule.
 */
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
    public class RevaluationRequestValidationArgs
    {
        private readonly IActRevaluation _act;
        private readonly IActRevaluationItem _item;
        private readonly IndexedRevaluationRequest _request;

        public RevaluationRequestValidationArgs(IndexedRevaluationRequest request, IActRevaluation act, IActRevaluationItem item)
        {
            _request = request;
            _act = act;
            _item = item;
        }

        public IndexedRevaluationRequest Request { get { return _request; } }
        public IActRevaluation Act { get { return _act; } }
        public IActRevaluationItem Item { get { return _item; } }

    }
}

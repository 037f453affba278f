/*
 * Recipient row of a revaluation request: a contractor id and name linked to the request id,
 * filled from the same-named data columns.
 */
using ralraRex.MetaData.Server;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects
{
    public class RevaluationRequestRecipient
    {
        [DataProperty("ID_CONTRACTOR")]
        public long ID_CONTRACTOR { get; set; }
        [DataProperty("CONTRACTOR_NAME")]
        public string CONTRACTOR_NAME { get; set; }
        [DataProperty("ID_REVALUATION_REQUEST")]
        public int ID_REVALUATION_REQUEST { get; set; }
    }
}
